// Stand-in for the AdMob Android plug-in. There is no network and no ad: it keeps whether a banner
// is shown, hidden or gone, for the host's screen, and answers a banner request at once; a request
// with no ad unit fails, as AdMob refuses it.
using System;

public enum AdMobAndroidAd { Banner_BottomBanner }

public enum AdMobAdPlacement { bottom_center }

public static class AdMobAndroid
{
    /// <summary>
    /// "shown", "hidden" or "gone".
    /// </summary>
    public static string banner = "gone";

    public static void init(string publisherId)
    {
    }

    public static void createBanner(string unitId, AdMobAndroidAd type, AdMobAdPlacement placement)
    {
        if( string.IsNullOrEmpty(unitId) ) {
            AdMobAndroidManager.failed("no ad unit");
            return;
        }
        banner = "shown";
        AdMobAndroidManager.received();
    }

    public static void destroyBanner()
    {
        banner = "gone";
    }

    public static void hideBanner(bool hide)
    {
        if( banner != "gone" ) {
            banner = hide ? "hidden" : "shown";
        }
    }
}

public static class AdMobAndroidManager
{
    public static event Action receivedAdEvent;
    public static event Action<string> failedToReceiveAdEvent;

    internal static void received() => receivedAdEvent?.Invoke();

    internal static void failed(string error) => failedToReceiveAdEvent?.Invoke(error);
}
