using UnityEngine;
using admob;

/// <summary>
/// The game's ads and store links, called statically by the scripts. It sits in the Loading scene
/// (build index 0): as that scene starts it sets up AdMob and Heyzap, the networks that
/// CarController.AD falls back on, and shows one interstitial when btnHome asked for it.
/// Banner positions are AdMob's position numbers.
/// </summary>
public class ADManager : MonoBehaviour
{
    public const string BannerId = "ADMOB_BANNER_ID";
    public const string NativeBannerId = "ADMOB_NATIVE_BANNER_ID";
    public const string InterstitialId = "ADMOB_INTERSTITIAL_ID";
    public const string RewardedVideoId = "ADMOB_REWARDED_VIDEO_ID";
    public const string HeyzapPublisherId = "HEYZAP_PUBLISHER_ID";
    public const string MoreGamesUrl = "MORE_GAMES_URL";
    public const string StoreUrl = "STORE_PAGE_URL";
    public const string FacebookUrl = "FACEBOOK_PAGE_URL";

    /// <summary>
    /// Set when a level is left for the Loading scene; the next Start shows one interstitial.
    /// </summary>
    public static bool showInterstitial;

    void Start()
    {
        Admob.Instance().initAdmob(BannerId, InterstitialId);
        Admob.Instance().loadInterstitial();
        Admob.Instance().loadRewardedVideo(RewardedVideoId);
        Heyzap.HeyzapAds.Start(HeyzapPublisherId, Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
        Heyzap.HZVideoAd.Fetch();
        if (showInterstitial)
        {
            showInterstitial = false;
            ShowInterstitial();
        }
    }

    static void ShowInterstitial()
    {
        if (Admob.Instance().isInterstitialReady())
            Admob.Instance().showInterstitial();
        Admob.Instance().loadInterstitial();
    }

    public static void ShowBannerStandard(int position)
    {
        Admob.Instance().showBannerRelative(position);
    }

    public static void ShowBannerNative(int position)
    {
        Admob.Instance().showNativeBannerRelative(position, NativeBannerId);
    }

    public static void HideBannerNative()
    {
        Admob.Instance().removeNativeBanner();
    }

    public static void BackPress()
    {
        ShowInterstitial();
    }

    public static void Paused()
    {
        ShowInterstitial();
    }

    public static void Failed()
    {
        ShowInterstitial();
    }

    public static void Cleared()
    {
        ShowInterstitial();
    }

    public static void MoreGameDortaRa()
    {
        Application.OpenURL(MoreGamesUrl);
    }

    public static void RateUS()
    {
        Application.OpenURL(StoreUrl);
    }

    public static void FaceBookPellaLia()
    {
        Application.OpenURL(FacebookUrl);
    }
}
