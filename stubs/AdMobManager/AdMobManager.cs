// Stand-in for the game's interstitial, banner and app-open ad service, whose ad network can't be
// had here. It shows nothing: it records what it was asked to show and whether the banner is up,
// where a test can read them.
using System.Collections.Generic;

public class AdMobManager
{
    public static AdMobManager Instance { get; private set; } = new AdMobManager();

    /// <summary>What was shown, in order: "banner", "interstitial", "app-open".</summary>
    public readonly List<string> Shown = new List<string>();

    public bool BannerVisible { get; private set; }

    public static AdMobManager GetInstance() => Instance;
    public static AdMobManager GetInstanceB() => Instance;
    public static AdMobManager Shared() => Instance;
    public static AdMobManager GetShared() => Instance;
    public static AdMobManager GetCurrent() => Instance;

    /// <summary>Starts the ads: the banner goes up and an app-open ad is shown.</summary>
    public void Init()
    {
        BannerVisible = true;
        Shown.Add("banner");
        RequestAppOpenAd();
    }

    public void ShowInterstitial() => Shown.Add("interstitial");
    public void ShowInterstitialAd() => ShowInterstitial();
    public void ShowAd() => ShowInterstitial();

    public void RequestAppOpenAd() => Shown.Add("app-open");
    public void RequestAppOpenAdB() => RequestAppOpenAd();
    public void RequestAppOpenAdC() => RequestAppOpenAd();
    public void RequestAppOpenAdD() => RequestAppOpenAd();

    public void HideBanner() => BannerVisible = false;
    public void HideBannerAd() => HideBanner();
    public void RemoveBanner() => HideBanner();
    public void BannerClose() => HideBanner();

    internal static void ResetState() => Instance = new AdMobManager();
}
