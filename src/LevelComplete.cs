/*
 * Handles finishing a level when the player's collider enters a trigger tagged Complete. At that
 * point it freezes the player, shows the particle object, clears LevelFailed.timeflag and plays a
 * sound. Two seconds later it shows the completion panel, and on the first completion it raises
 * UnlockLevel and advances LevelController.levelLoaded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class LevelComplete : MonoBehaviour
{

    GameObject ActvePrtcle;
    public GameObject Player;

    public GameObject LCPanell;

    int counter;

    public AudioClip soundToPlay;
     private AudioSource source;



    // Use this for initialization
    void Start()
    {
        ADManager.HideBannerNative();
        ADManager.ShowBannerStandard(3);
        // Found by name and hidden at start, then shown again by OnTriggerEnter. The object must
        // be active in the scene when Start runs, or the SetActive call here throws.
        ActvePrtcle= GameObject.Find("Particless");
        ActvePrtcle.SetActive(false);


        source = GetComponent<AudioSource>();
       
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider objCmplt)
    {

        if (objCmplt.gameObject.tag == "Complete")
        {

            Player.GetComponent<Rigidbody>().isKinematic = true;

            ActvePrtcle.gameObject.SetActive(true);
          
            LevelFailed.timeflag = false;

            source.PlayOneShot(soundToPlay);

            StartCoroutine(waitForParticle());
        }

       

      
    }

    IEnumerator waitForParticle()
    {
        yield return new WaitForSeconds(2.0f);
        LCPanell.gameObject.SetActive(true);
        // The counter limits the unlock and level advance to one run per instance, even if the
        // trigger fires again and starts another coroutine; the panel is still shown again each
        // time.
        if (counter < 1)
        {
            ADManager.Cleared();
            ADManager.ShowBannerNative(9);

            // Only finishing the newest unlocked level raises UnlockLevel. Replaying an earlier
            // level, for example level 3 when UnlockLevel is 7, leaves it at 7.
            if (LevelController.levelLoaded == PlayerPrefs.GetInt("UnlockLevel"))
            {
                PlayerPrefs.SetInt("UnlockLevel", LevelController.levelLoaded + 1);
            }



            // Level 25 is the last one: finishing it leaves levelLoaded there, so Retry replays it.
            if (LevelController.levelLoaded < 25)
            {
                LevelController.levelLoaded++;
            }

            counter++;
        }
    }


}
