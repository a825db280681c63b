// Stand-ins for the ad services, not the services themselves: Unity Ads (UnityEngine.Advertisements),
// the AdMob plugin (admob) and Heyzap, with only the members that the game calls. Nothing is shown:
// each ad prints a line. Unity Ads is the engine's built-in service, so it is always ready and reports
// its video watched to the end; AdMob and Heyzap are ready only for what was loaded or fetched.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool IsReady(string placementId) => true;

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("Unity Ads video " + placementId);
            options.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}

namespace admob
{
    public class Admob
    {
        static readonly Admob instance = new Admob();
        bool interstitialLoaded, rewardedVideoLoaded;

        public static Admob Instance() => instance;

        public void initAdmob(string bannerId, string interstitialId) => Console.WriteLine("AdMob started");

        public void showBannerRelative(int position) => Console.WriteLine("AdMob banner at position " + position);

        public void showNativeBannerRelative(int position, string nativeBannerId) => Console.WriteLine("AdMob native banner at position " + position);

        public void removeNativeBanner() => Console.WriteLine("AdMob native banner hidden");

        public void loadInterstitial() => interstitialLoaded = true;

        public bool isInterstitialReady() => interstitialLoaded;

        public void showInterstitial()
        {
            Console.WriteLine("AdMob interstitial");
            interstitialLoaded = false;
        }

        public void loadRewardedVideo(string rewardedVideoId) => rewardedVideoLoaded = true;

        public bool isRewardedVideoReady() => rewardedVideoLoaded;

        public void showRewardedVideo()
        {
            Console.WriteLine("AdMob rewarded video");
            rewardedVideoLoaded = false;
        }
    }
}

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        public static void Start(string publisherId, int options) => Console.WriteLine("Heyzap started");
    }

    public static class HZVideoAd
    {
        static bool fetched;

        public static void Fetch() => fetched = true;

        public static bool IsAvailable() => fetched;

        public static void Show()
        {
            Console.WriteLine("Heyzap video");
            fetched = false;
        }
    }
}
