/*
 * Sets up the level scene for the chosen level and car, and runs the in-level pause, resume and
 * navigation buttons. Awake switches on the level object and car picked by
 * LevelController.levelLoaded and CarController.CarSelected and places the car at that level's
 * start pose. Start decides whether the instruction panel waits for LetsStart. Start, LetsStart,
 * btnPause and btnResume all write the static LevelFailed.timeflag, and pause and resume also
 * switch the player's Rigidbody between kinematic and physics-driven.
 */
using UnityEngine;
using UnityEngine.UI;



// Runs after the car's scripts, so that Start here holds the countdown that LevelFailed.Start released.
[DefaultExecutionOrder(100)]
public class GamePlay : MonoBehaviour
{

    public GameObject[] Levels;
    public GameObject[] Cars;
   

    public Vector3[] PlayerPosition;
    public Quaternion[] PlayerRotation;

    public Transform Player;


    

    public GameObject PPanel;
    public GameObject inst;


    public bool timeflag;

    public Text score;

    void Start()
    {
       
        ADManager.ShowBannerStandard(3);

        // Replaces the car transform that Awake stored with the object named Player. The pause and
        // resume buttons use this object's Rigidbody.
        Player = GameObject.Find("Player").transform;


        // Level indexes above 2 skip the instruction panel and start the flag at once, while
        // levels 0 to 2 wait for LetsStart.
        if (LevelController.levelLoaded > 2)
        {
            inst.gameObject.SetActive(false);
            LevelFailed.timeflag = true;
        }
        else
        {
            inst.gameObject.SetActive(true);
            LevelFailed.timeflag = false;
        }
    }
    public void LetsStart()
    {
        LevelFailed.timeflag = true;
        inst.gameObject.SetActive(false);
    }



    void Update()
    {
        score.text = PlayerPrefs.GetInt("Score").ToString();
     }

    void Awake()
    {
           // Every array is indexed by level or car index. Levels, PlayerPosition and
           // PlayerRotation therefore need an entry for each level index that can be loaded, and
           // Cars needs one for each car slot.
           Levels[LevelController.levelLoaded].gameObject.SetActive(true);
        Cars[CarController.CarSelected].SetActive(true);
        Cars[CarController.CarSelected].transform.position = PlayerPosition[LevelController.levelLoaded];
        // Only x, y and z of the stored Quaternion are read, and they are used as Euler angles in
        // degrees; w is ignored.
        Cars[CarController.CarSelected].transform.rotation =  Quaternion.Euler(PlayerRotation[LevelController.levelLoaded].x, PlayerRotation[LevelController.levelLoaded].y, PlayerRotation[LevelController.levelLoaded].z) ;
        Player = Cars[CarController.CarSelected].transform;
    }
   


    public void btnPause()
    {
        ADManager.Paused();
        ADManager.ShowBannerNative(9);
         // Making the body kinematic freezes it against physics while the game is paused;
         // btnResume clears the flag again.
         Player.GetComponent<Rigidbody>().isKinematic = true;
        PPanel.gameObject.SetActive(true);
        LevelFailed.timeflag = false;
    }


      public void btnResume()
    {
        ADManager.HideBannerNative();
        Player.GetComponent<Rigidbody>().isKinematic = false;
        PPanel.gameObject.SetActive(false);
        LevelFailed.timeflag = true;
    }
    public void btnRetry()
    {
        
        // Reloads the current scene without changing levelLoaded, so the same level starts again.
        Application.LoadLevel(Application.loadedLevel);
    }

    public void btnHome()
    {
        ADManager.HideBannerNative();
        ADManager.showInterstitial = true;
        ADManager.ShowBannerStandard(2);
        Application.LoadLevel(0);
    }

    public void btnLevels()
    {
        ADManager.ShowBannerStandard(3);
        Application.LoadLevel("Levels");

        
    }

}
