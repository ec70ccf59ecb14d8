// Stand-in for the game's ad service (interstitial and banner ads). Ads are not rebuilt: it shows none and reports
// nothing bought. It only counts what it was asked, so a test can see it.
public static class MelvatoAds
{
    public static bool lockAds;
    internal static bool initialised, bannerVisible;
    internal static int interstitialRequests, interstitialShows;

    public static void Init() { initialised = true; }
    public static void RequestInterstitialAds() { interstitialRequests++; }
    public static void SetVisible(bool visible) { bannerVisible = visible; }
    public static void ShowInterstitialAds(bool quitAfter) { interstitialShows++; }
}
