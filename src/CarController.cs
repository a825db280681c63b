/*
 * Drives the car selection screen, where the player flips through three cars and buys the locked
 * ones with saved points. Right and Left move the private index i, and Update reads i and the
 * saved Score, C2 and C3 values every frame. From these it shows the matching car model, price
 * text and lock, buy and next buttons, and it copies i into the static CarSelected, which
 * GamePlay.Awake later reads to spawn the car. Buy spends points and marks a car as owned. AD
 * plays a rewarded video and adds 500 points through grantreward.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.Advertisements;
using admob;

public class CarController : MonoBehaviour
{
    public GameObject P_1;
    public GameObject P_2;
    public GameObject P_3;
    public GameObject adBtn;

    /// <summary>
    /// Index of the car on show, kept between 0 and 2 by Right and Left. Slot 0 is the free car,
    /// and slots 1 and 2 use the C2 and C3 ownership keys.
    /// </summary>
    int i;

    public Text score;

    public Text pricetxt;

    public GameObject Lock;

    public GameObject buy;

    public GameObject next;

    /// <summary>
    /// Static, so it survives scene loads. Update writes i here every frame whether or not that car
    /// is owned; only the hidden next button keeps a locked car out of play.
    /// </summary>
    public static int CarSelected=0;

    /// <summary>
    /// Set to 1 by grantreward; once it is above 0, Update hides adBtn. Start resets it to 0 each
    /// time this scene loads.
    /// </summary>
    public static int adcounter;
   
    // Use this for initialization
    void Start()
    {
       
        print("hye");
        ADManager.ShowBannerStandard(8);
        adcounter = 0;
    }
    void HandleShowResult(ShowResult result)
    {
        // Only a fully watched Unity Ads video earns the reward; a skipped or failed result
        // returns without changing anything.
        if (result != ShowResult.Finished)
            return;
        else
            grantreward();
    }
    void grantreward()
    {
        adcounter = 1;
        // Reads and then writes the same key, so two grants add 1000 in total. A key that does not
        // exist yet reads as 0, so the first grant gives exactly 500.
        PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + 500);
    }

    public void AD()
    {
        // Providers are tried in a fixed order: Unity Ads, then AdMob, then the third one. Only
        // the first ready provider is shown, and nothing happens if none is ready.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions
            {
                resultCallback = HandleShowResult
            };
            Advertisement.Show("rewardedVideo", options);
        }
        else if (Admob.Instance().isRewardedVideoReady())
        {
            Admob.Instance().showRewardedVideo();
            // Unlike the Unity Ads path, this grants the reward right after the show call rather
            // than from a result callback.
            grantreward();
        }
        else
        {
            if (Heyzap.HZVideoAd.IsAvailable())
            {
                Heyzap.HZVideoAd.Show(); //Displays a video if one is loaded.
                grantreward();
            }

        }
    }
    /// <summary>
    /// Buy does not check the score itself. Update shows the buy button only when the score is
    /// at least the price. For example, 4500 points on slot 1 leaves 500 and sets C2 to 1.
    /// </summary>
    public void Buy()
    {
        
        if(i== 1)
        {
             
                PlayerPrefs.SetInt("C2", 1);
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") - 4000);
        }
        if (i == 2)
        {
           
                PlayerPrefs.SetInt("C3", 1);
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") - 10000);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame, so the button disappears on the frame after a reward. Nothing here
        // turns it back on.
        if (adcounter > 0)
            adBtn.gameObject.SetActive(false);

        score.text = PlayerPrefs.GetInt("Score").ToString();

        if (i == 0)
        {
            pricetxt.text = "Free";

            P_1.gameObject.SetActive(true);
            P_2.gameObject.SetActive(false);
            P_3.gameObject.SetActive(false);
            Lock.gameObject.SetActive(false);

            buy.gameObject.SetActive(false);
            next.gameObject.SetActive(true);

            CarSelected = 0;

        }

        if (i == 1)
        {
            pricetxt.text = "4000";
            // There are three states. An unowned car the player can afford shows Buy, an owned car
            // shows Next, and any other case shows the lock with neither button. For example, 3500
            // points with C2 at 0 falls through to the last branch.
            if (PlayerPrefs.GetInt("C2") != 1 && PlayerPrefs.GetInt("Score") >= 4000)
            {
                Lock.gameObject.SetActive(true);
                next.gameObject.SetActive(false);
                buy.gameObject.SetActive(true);
            }
            else if (PlayerPrefs.GetInt("C2") == 1)
            {
                Lock.gameObject.SetActive(false);
                next.gameObject.SetActive(true);
                buy.gameObject.SetActive(false);
            }
            else
            {
                Lock.gameObject.SetActive(true);
                buy.gameObject.SetActive(false);
                next.gameObject.SetActive(false);
            }
            P_2.gameObject.SetActive(true);
            P_1.gameObject.SetActive(false);
            P_3.gameObject.SetActive(false);
            CarSelected = 1;
        }

        if (i == 2)
        {
            pricetxt.text = "10000";
            // Same three-state rule as slot 1, using a price of 10000 and the key C3.
            if (PlayerPrefs.GetInt("C3") != 1 && PlayerPrefs.GetInt("Score") >= 10000)
            {
                Lock.gameObject.SetActive(true);
                next.gameObject.SetActive(false);
                buy.gameObject.SetActive(true);
            }
            else if (PlayerPrefs.GetInt("C3") == 1)
            {
                Lock.gameObject.SetActive(false);
                next.gameObject.SetActive(true);
                buy.gameObject.SetActive(false);
            }
            else
            {
                Lock.gameObject.SetActive(true);
                buy.gameObject.SetActive(false);
                next.gameObject.SetActive(false);
            }
            P_3.gameObject.SetActive(true);
            P_1.gameObject.SetActive(false);
            P_2.gameObject.SetActive(false);
            CarSelected = 2;
        }
    }
    public void Right()
    {
        // Allowing the increment only while i <= 1 caps i at 2, the last slot. Left mirrors this
        // so i never drops below 0.
        if (i <= 1)
            i++;
    }
    public void Left()
    {
        if (i >= 1)
            i--;
    }
    public void btnNext()
    {
        ADManager.ShowBannerStandard(3);
        Application.LoadLevel("Levels");


    }
    public void btnBack()
    {
        ADManager.ShowBannerStandard(2);
        ADManager.BackPress();
        Application.LoadLevel("Home");
    }
}
