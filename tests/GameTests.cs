/*
 * Plays the game end to end through Program.Run, as a player at the console would, and checks the
 * printed lines, PlayerPrefs, static fields and which named objects are active. Game.Launch resets
 * saved values and static state before Program.Start, and Game.Do captures only what its own
 * commands print. The engine, PlayerPrefs and the scripts' statics are shared static state, so
 * parallel runs are turned off and each test launches afresh. GameTests follows the normal flows;
 * RuleTests checks refusals, limits and repeats.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the host's own scenes through its commands, from a fresh launch.</summary>
static class Game
{
    /// <summary>
    /// Reaches the Levels screen: Home appears seven seconds after launch, btnPlay opens the
    /// Garage, and btnNext opens Levels.
    /// </summary>
    public static readonly string[] ToLevels = { "wait 7", "click btnPlay", "click btnNext" };

    /// <summary>
    /// Saved values are set before Program.Start so the first scene already sees them; the statics
    /// are reset because they outlive a test. Launch output goes to a null writer and is not
    /// captured.
    /// </summary>
    public static void Launch(params (string key, int value)[] prefs)
    {
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in prefs)
            PlayerPrefs.SetInt(key, value);
        CarController.CarSelected = 0;
        LevelController.levelLoaded = 0;
        ADManager.showInterstitial = false;
        Console.SetOut(TextWriter.Null);
        Program.Start();
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    public static string Do(params string[] commands)
    {
        // Uses a fresh writer on each call, so the returned text holds only these commands'
        // output.
        var output = new StringWriter();
        Console.SetOut(output);
        foreach (var command in commands)
            Program.Run(command);
        return output.ToString();
    }

    /// <summary>
    /// Counts whole lines, trimmed, so a trailing carriage return or the indent that Show adds does
    /// not matter.
    /// </summary>
    public static int Count(string output, string line) => output.Split('\n').Count(l => l.Trim() == line);
    /// <summary>
    /// Find skips inactive and destroyed objects, so an object under an inactive parent reads as
    /// not active.
    /// </summary>
    public static bool Active(string name) => GameObject.Find(name) != null;
    /// <summary>
    /// Throws when the object is not active or has no Text.
    /// </summary>
    public static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
    /// <summary>
    /// Reads the car that is active, found by its name Player.
    /// </summary>
    public static bool Frozen => GameObject.Find("Player").GetComponent<Rigidbody>().isKinematic;
}

public class GameTests
{
    [Fact]
    public void Start_WaitsSevenSecondsThenHome_AndReturningFromALevelShowsOneInterstitial()
    {
        Game.Launch();
        // 6.9 s is 345 frames and leaves Home unloaded; 5 more frames reach 350 frames, or 7 s,
        // and load it.
        Assert.DoesNotContain("scene Home", Game.Do("wait 6.9"));
        Assert.Contains("scene Home", Game.Do("wait 0.1"));
        Game.Do("click btnPlay", "click btnNext", "click btnLevel 0");
        // btnHome from a level goes through the Loading scene, which shows exactly one
        // interstitial and after 7 s moves on to Home.
        var back = Game.Do("click btnHome", "wait 7");
        Assert.Contains("scene Loading", back);
        Assert.Equal(1, Game.Count(back, "AdMob interstitial"));
        Assert.Contains("scene Home", back);
    }

    [Fact]
    public void Home_OpensPages_ExitAsksWithABanner_NoHidesBoth_YesQuits()
    {
        Game.Launch();
        var pages = Game.Do("wait 7", "click btnMore", "click btnRate", "click btnFb");
        Assert.Contains("open MORE_GAMES_URL", pages);
        Assert.Contains("open STORE_PAGE_URL", pages);
        Assert.Contains("open FACEBOOK_PAGE_URL", pages);
        // btnExit asks with a native banner at position 9 and shows EPanel; btnNo then removes
        // both.
        Assert.Contains("AdMob native banner at position 9", Game.Do("click btnExit"));
        Assert.True(Game.Active("EPanel"));
        Assert.Contains("AdMob native banner hidden", Game.Do("click btnNo"));
        Assert.False(Game.Active("EPanel"));
        Assert.Contains("scene Garage", Game.Do("click btnPlay"));
        // Goes back to Home and opens the exit question again before btnYes quits.
        Game.Do("click btnBack", "click btnExit");
        Assert.Contains("quit", Game.Do("click btnYes"));
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void Garage_BrowsesCars_PriceLockAndNextFollowOwnedCars()
    {
        // C3 = 1 owns the third car, the first car shows as Free, and Score starts at 0.
        Game.Launch(("C3", 1));
        Game.Do("wait 7", "click btnPlay");
        Assert.Equal("Free", Game.Text("pricetxt"));
        Assert.True(Game.Active("next"));
        // Car 2 is unowned, and a Score of 0 cannot pay its 4000, so it shows locked with neither
        // next nor buy.
        Game.Do("click Right");
        Assert.Equal("4000", Game.Text("pricetxt"));
        Assert.True(Game.Active("P_2") && Game.Active("Lock"));
        Assert.False(Game.Active("next") || Game.Active("buy") || Game.Active("P_1"));
        // The two Right clicks stop at car 3 and CarSelected stays 2, so Right does not wrap at
        // the last car; likewise, three Left clicks end on car 1.
        Game.Do("click Right", "click Right");
        Assert.Equal("10000", Game.Text("pricetxt"));
        Assert.True(Game.Active("P_3") && Game.Active("next"));
        Assert.False(Game.Active("Lock"));
        Assert.Equal(2, CarController.CarSelected);
        Game.Do("click Left", "click Left", "click Left");
        Assert.Equal("Free", Game.Text("pricetxt"));
        Assert.Equal(0, CarController.CarSelected);
    }

    [Fact]
    public void Garage_BuyTakesThePriceAndOwnsTheCar()
    {
        // 14500 - 4000 for car 2 leaves 10500; then 10500 - 10000 for car 3 leaves 500.
        Game.Launch(("Score", 14500));
        Game.Do("wait 7", "click btnPlay", "click Right", "click Buy");
        Assert.Equal(10500, PlayerPrefs.GetInt("Score"));
        Assert.Equal(1, PlayerPrefs.GetInt("C2"));
        Assert.True(Game.Active("next"));
        Game.Do("click Right", "click Buy");
        Assert.Equal(500, PlayerPrefs.GetInt("Score"));
        Assert.Equal(1, PlayerPrefs.GetInt("C3"));
    }

    [Fact]
    public void Garage_FinishedRewardedVideoGivesFiveHundredPoints()
    {
        Game.Launch();
        Game.Do("wait 7", "click btnPlay");
        // Unity Ads here is always ready and reports Finished, so the reward is paid at once and
        // adBtn is hidden.
        Assert.Contains("Unity Ads video rewardedVideo", Game.Do("click AD"));
        Assert.Equal(500, PlayerPrefs.GetInt("Score"));
        Assert.Equal("500", Game.Text("score"));
        Assert.False(Game.Active("adBtn"));
    }

    [Fact]
    public void Garage_NextGoesToLevels_BackGoesHome()
    {
        Game.Launch();
        Game.Do("wait 7", "click btnPlay");
        Assert.Contains("scene Home", Game.Do("click btnBack"));
        Game.Do("click btnPlay");
        Assert.Contains("scene Levels", Game.Do("click btnNext"));
    }

    [Fact]
    public void Levels_AnUnlockedLevelPlays()
    {
        // A level equal to UnlockLevel counts as unlocked.
        Game.Launch(("UnlockLevel", 2));
        Game.Do(Game.ToLevels);
        Assert.Contains("scene GamePlay", Game.Do("click btnLevel 2"));
        Assert.Equal(2, LevelController.levelLoaded);
        Assert.True(Game.Active("Level 2"));
    }

    [Fact]
    public void LevelStart_ChosenLevelAndCarInPlace_InstructionsHoldTheCountdown()
    {
        // C2 is owned, so one Right selects car index 1; UnlockLevel 1 allows level 1.
        Game.Launch(("C2", 1), ("UnlockLevel", 1), ("Score", 30));
        Game.Do("wait 7", "click btnPlay", "click Right", "click btnNext", "click btnLevel 1");
        var play = Engine.Objects.Single(o => o.name == "GamePlay").GetComponent<GamePlay>();
        Assert.Equal(new[] { false, true, false }, play.Cars.Select(c => c.activeSelf));
        Assert.Same(play.Cars[1], GameObject.Find("Player"));
        // Level 1's start is (10, 0.5, 0), as set by the GamePlay builder.
        Assert.Equal(play.PlayerPosition[1], play.Cars[1].transform.position);
        Assert.Equal(15, play.Cars[1].transform.eulerAngles.y, 3);
        Assert.True(Game.Active("Level 1") && !Game.Active("Level 0"));
        Assert.Equal("30", Game.Text("score"));
        Assert.True(Game.Active("inst"));
        // While the instructions are up, the timer text stays empty; one second after LetsStart it
        // reads 99, one down from 100.
        Game.Do("wait 1");
        Assert.Equal("", Game.Text("timer"));
        Game.Do("click LetsStart", "wait 1");
        Assert.False(Game.Active("inst"));
        Assert.Equal("99", Game.Text("timer"));
    }

    [Fact]
    public void Level_PauseResumeRetryHomeLevels()
    {
        // Level 3 is played without LetsStart, and its countdown runs, as the changing timer
        // shows.
        Game.Launch(("UnlockLevel", 3));
        Game.Do(Game.ToLevels);
        Game.Do("click btnLevel 3", "wait 1");
        Game.Do("click btnPause");
        Assert.True(Game.Active("PPanel") && Game.Frozen);
        var timer = Game.Text("timer");
        // While paused, two seconds change neither the timer nor the frozen car.
        Game.Do("wait 2");
        Assert.Equal(timer, Game.Text("timer"));
        Game.Do("click btnResume", "wait 1");
        Assert.False(Game.Active("PPanel") || Game.Frozen);
        Assert.NotEqual(timer, Game.Text("timer"));
        // Retry reloads GamePlay on the same level with a full 100 on the timer; btnLevels leaves
        // for Levels, and btnHome from a level leaves for Loading.
        Assert.Contains("scene GamePlay", Game.Do("click btnRetry"));
        Assert.True(Game.Active("Level 3"));
        Assert.Equal("100", Game.Text("timer"));
        Assert.Contains("scene Levels", Game.Do("click btnLevels"));
        Game.Do("click btnLevel 3");
        Assert.Contains("scene Loading", Game.Do("click btnHome"));
    }

    [Fact]
    public void Countdown_AtZeroFailsTheLevelOnce()
    {
        Game.Launch(("UnlockLevel", 3));
        Game.Do(Game.ToLevels);
        // 99 s of countdown is not yet a failure; by 100.1 s the fail panel shows and the car is
        // frozen. A single interstitial over that and the following second shows the failure was
        // handled once.
        Game.Do("click btnLevel 3", "wait 99");
        Assert.False(Game.Active("FPanel"));
        var end = Game.Do("wait 1.1");
        Assert.True(Game.Active("FPanel") && Game.Frozen);
        Assert.Equal(1, Game.Count(end + Game.Do("wait 1"), "AdMob interstitial"));
    }

    [Fact]
    public void DeathZone_StopsTheCountdown_FailsAfterHalfASecond()
    {
        Game.Launch(("UnlockLevel", 3));
        Game.Do(Game.ToLevels);
        // After DeathZone is touched, the timer stops; the fail panel shows between 0.4 and 0.6 s
        // later, with one interstitial.
        Game.Do("click btnLevel 3", "wait 1", "touch DeathZone");
        var timer = Game.Text("timer");
        var fail = Game.Do("wait 0.4");
        Assert.False(Game.Active("FPanel") || Game.Frozen);
        fail += Game.Do("wait 0.2");
        Assert.True(Game.Active("FPanel") && Game.Frozen);
        Assert.Equal(timer, Game.Text("timer"));
        Assert.Equal(1, Game.Count(fail, "AdMob interstitial"));
    }

    [Fact]
    public void Finish_FreezesCar_ShowsPanelAfterTwoSeconds_UnlocksTheNextLevel()
    {
        Game.Launch();
        Game.Do(Game.ToLevels);
        // Finishing level 0 plays the sound, freezes the car and shows Particless; the panel and
        // the interstitial come between 1.9 and 2.1 s. UnlockLevel rises from 0 to 1, and retry
        // then starts level 1.
        Game.Do("click btnLevel 0", "click LetsStart");
        Assert.Contains("sound level complete", Game.Do("touch Finish"));
        Assert.True(Game.Frozen && Game.Active("Particless"));
        Game.Do("wait 1.9");
        Assert.False(Game.Active("LCPanell"));
        Assert.Contains("AdMob interstitial", Game.Do("wait 0.2"));
        Assert.True(Game.Active("LCPanell"));
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockLevel"));
        Game.Do("click btnRetry");
        Assert.True(Game.Active("Level 1"));
    }

    [Fact]
    public void Coin_AddsFifteenPointsOnce()
    {
        Game.Launch(("UnlockLevel", 3));
        Game.Do(Game.ToLevels);
        Game.Do("click btnLevel 3");
        // The coin pays 15 only once: afterwards its renderer is off, and Touch refuses the
        // still-active Star, so its collider is off too.
        Assert.Contains("sound coin", Game.Do("touch Star"));
        Assert.Equal(15, PlayerPrefs.GetInt("Score"));
        Assert.True(Game.Active("CoinParticles"));
        Assert.False(GameObject.Find("Star").GetComponent<MeshRenderer>().enabled);
        Assert.Contains("no trigger Star", Game.Do("touch Star"));
        Assert.Equal(15, PlayerPrefs.GetInt("Score"));
    }

    [Fact]
    public void ChaseCamera_FollowsTheCar()
    {
        Game.Launch(("UnlockLevel", 3));
        Game.Do(Game.ToLevels);
        Game.Do("click btnLevel 3");
        var car = GameObject.Find("Player").transform;
        // With the car at (40, 2, 30) facing yaw 90, 4 s of following leaves the camera at (30, 7,
        // 30), 10 units behind along x and 5 above, with the same yaw.
        car.position = new Vector3(40, 2, 30);
        car.rotation = Quaternion.Euler(0, 90, 0);
        Game.Do("wait 4");
        var camera = GameObject.Find("Camera").transform;
        Assert.Equal(30, camera.position.x, 1);
        Assert.Equal(7, camera.position.y, 1);
        Assert.Equal(30, camera.position.z, 1);
        Assert.Equal(90, camera.eulerAngles.y, 1);
    }

    [Fact]
    public void TimedUtilities_ActOnTheirDelays()
    {
        // These objects join the Loading scene, which does not move on before 7 s, so every delay
        // plays out inside it.
        Game.Launch();
        var target = new GameObject("Target");
        target.SetActive(false);
        var doomed = new GameObject("Doomed");
        new GameObject("Timers").AddComponent<TimedObjectActivator>().entries.entries = new[]
        {
            new TimedObjectActivator.Entry { target = target, action = TimedObjectActivator.Action.Activate, delay = 1 },
            new TimedObjectActivator.Entry { target = doomed, action = TimedObjectActivator.Action.Destroy, delay = 2 },
            new TimedObjectActivator.Entry { action = TimedObjectActivator.Action.ReloadLevel, delay = 3 },
        };
        var parent = new GameObject("Parent");
        var child = new GameObject("Child");
        child.transform.parent = parent.transform;
        var destructor = parent.AddComponent<TimedObjectDestructor>();
        // m_TimeOut and m_DetachChildren are private, so reflection sets them: the parent is
        // destroyed at 1.5 s and lets its child go first.
        foreach (var (field, value) in new (string, object)[] { ("m_TimeOut", 1.5f), ("m_DetachChildren", true) })
            typeof(TimedObjectDestructor).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(destructor, value);
        // The checks straddle each delay: 0.9 and 1.1 s for the activation, 1.6 s for the parent,
        // 2.1 s for Doomed, and 3.1 s for the reload, which prints scene Loading again.
        Game.Do("wait 0.9");
        Assert.False(target.activeSelf);
        Game.Do("wait 0.2");
        Assert.True(target.activeSelf);
        Game.Do("wait 0.5");
        Assert.False(parent);
        Assert.True(child && doomed);
        Game.Do("wait 0.5");
        Assert.False(doomed);
        Assert.Contains("scene Loading", Game.Do("wait 1"));
    }

    [Fact]
    public void Ads_BannersAtTheScriptsPositions_InterstitialsOnBackAndPause()
    {
        // Banners appear at the scripts' positions: 8 entering the Garage, 2 back on Home and 3 on
        // Levels; pausing shows an interstitial and the native banner at 9.
        Game.Launch(("UnlockLevel", 3));
        Game.Do("wait 7");
        Assert.Contains("AdMob banner at position 8", Game.Do("click btnPlay"));
        var back = Game.Do("click btnBack");
        Assert.Contains("AdMob banner at position 2", back);
        Assert.Contains("AdMob interstitial", back);
        Game.Do("click btnPlay");
        Assert.Contains("AdMob banner at position 3", Game.Do("click btnNext"));
        Game.Do("click btnLevel 3");
        var pause = Game.Do("click btnPause");
        Assert.Contains("AdMob interstitial", pause);
        Assert.Contains("AdMob native banner at position 9", pause);
    }
}

public class RuleTests
{
    [Fact]
    public void Garage_BuyNeedsThePrice()
    {
        // 3999 is one short of car 2's 4000, so buy stays hidden, the host refuses the click and
        // Score is unchanged; at 4000, one frame later buy shows while the car stays locked.
        Game.Launch(("Score", 3999));
        Game.Do("wait 7", "click btnPlay", "click Right");
        Assert.False(Game.Active("buy"));
        Assert.Contains("no buy button on screen", Game.Do("click Buy"));
        Assert.Equal(3999, PlayerPrefs.GetInt("Score"));
        PlayerPrefs.SetInt("Score", 4000);
        Game.Do("wait 0.02");
        Assert.True(Game.Active("buy") && Game.Active("Lock"));
    }

    [Fact]
    public void Garage_OneRewardAVisit()
    {
        // The reward is paid once per Garage visit: the second AD click meets a hidden adBtn,
        // while leaving and coming back gives another 500, for 1000 in all.
        Game.Launch();
        Game.Do("wait 7", "click btnPlay", "click AD");
        Assert.Contains("no adBtn button on screen", Game.Do("click AD"));
        Assert.Equal(500, PlayerPrefs.GetInt("Score"));
        Game.Do("click btnBack", "click btnPlay", "click AD");
        Assert.Equal(1000, PlayerPrefs.GetInt("Score"));
    }

    [Fact]
    public void Finish_UnlocksOnlyAtTheHighestLevel_AndOnce_AndTheLastLevelReplays()
    {
        // Finishing level 2 twice with UnlockLevel 5 leaves it at 5; retry after a finish starts
        // the next level, 3, except after the last level, 25, which replays.
        Game.Launch(("UnlockLevel", 5));
        Game.Do(Game.ToLevels);
        Game.Do("click btnLevel 2", "click LetsStart", "touch Finish", "wait 2.1", "touch Finish", "wait 2.1");
        Assert.Equal(5, PlayerPrefs.GetInt("UnlockLevel"));
        Game.Do("click btnRetry");
        Assert.True(Game.Active("Level 3"));
        Game.Launch(("UnlockLevel", 25));
        Game.Do(Game.ToLevels);
        Game.Do("click btnLevel 25", "touch Finish", "wait 2.1", "click btnRetry");
        Assert.True(Game.Active("Level 25"));
    }

    [Fact]
    public void Levels_ALockedLevelIsRefused()
    {
        // Level 2 is above UnlockLevel 1, so no scene loads and levelLoaded stays at the 0 that
        // Launch set.
        Game.Launch(("UnlockLevel", 1));
        Game.Do(Game.ToLevels);
        Assert.DoesNotContain("scene", Game.Do("click btnLevel 2"));
        Assert.Equal(0, LevelController.levelLoaded);
    }

    [Fact]
    public void Fail_AdsOnceWhenBothFailurePathsFire()
    {
        Game.Launch(("UnlockLevel", 3));
        Game.Do(Game.ToLevels);
        // By 100.5 s the countdown has failed the level; touching DeathZone afterwards still
        // yields only one interstitial.
        var fail = Game.Do("click btnLevel 3", "wait 100.5", "touch DeathZone", "wait 1");
        Assert.Equal(1, Game.Count(fail, "AdMob interstitial"));
    }
}
