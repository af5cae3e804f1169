using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// The menu screen's script. The table reads the game settings and shows the ads through its
/// static members. Each setting is kept in PlayerPrefs under its own name, with a default when
/// unset.
/// </summary>
public class MainMenu : MonoBehaviour
{
    private const string BANNER_AD_UNIT = "table-banner";
    private const string INTERSTITIAL_AD_UNIT = "table-interstitial";

    private static BannerView bannerView;
    private static InterstitialAd interstitial;

    // Points a two beaten by a four of a kind is worth.
    public static int total_ak_deuce()
    {
        return PlayerPrefs.GetInt("total_ak_deuce", 10);
    }

    // Points a four of a kind beaten by a four of a kind is worth, times the streak.
    public static int total_ak_fourKind()
    {
        return PlayerPrefs.GetInt("total_ak_fourKind", 10);
    }

    // Points a four of a kind still held at the end of a round costs.
    public static int total_ak_four()
    {
        return PlayerPrefs.GetInt("total_ak_four", 10);
    }

    public static int totalFailDeuce()
    {
        return PlayerPrefs.GetInt("totalFailDeuce", 3);
    }

    // Rounds without a human first place before the bots may get dealt strong cards.
    public static int totalLoseToFake()
    {
        return PlayerPrefs.GetInt("totalLoseToFake", 3);
    }

    public static float timeWin()
    {
        return PlayerPrefs.GetFloat("timeWin", 2f);
    }

    public static float timeFault()
    {
        return PlayerPrefs.GetFloat("timeFault", 2f);
    }

    public static float timeGameOver()
    {
        return PlayerPrefs.GetFloat("timeGameOver", 2f);
    }

    public static bool isUseFakeCard()
    {
        return PlayerPrefs.GetInt("isUseFakeCard", 0) == 1;
    }

    public static bool isDealCardNormal()
    {
        return PlayerPrefs.GetInt("isDealCardNormal", 1) == 1;
    }

    public static BannerView getBannerView()
    {
        if (bannerView == null)
        {
            bannerView = new BannerView(BANNER_AD_UNIT);
        }
        return bannerView;
    }

    public static AdRequest getAdRequest()
    {
        return new AdRequest();
    }

    public static void showBannerAd()
    {
        getBannerView().Show();
    }

    public static void hideBannerView()
    {
        getBannerView().Hide();
    }

    public static void loadInterAds()
    {
        interstitial = new InterstitialAd(INTERSTITIAL_AD_UNIT);
        interstitial.LoadAd(getAdRequest());
    }

    /// <summary>
    /// The table reports what happens: "dealcard", "win", "botwin", "over", "sound", "back". A
    /// round's end shows the loaded interstitial.
    /// </summary>
    public static void actionUtils(string action)
    {
        Debug.Log("action: " + action);
        if (action == "over" && interstitial != null && interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }
}
