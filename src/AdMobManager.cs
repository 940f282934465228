/*
 * Shows and hides a single bottom banner ad through static calls, and every entry point returns at
 * once when adsEnabled is false. createBanner subscribes to the load-result events before it asks
 * for the banner. Whichever callback fires first clears isCreatingBaner, records whether a banner
 * now exists and unsubscribes both handlers, so a later createBanner attaches them exactly once
 * again.
 */
using UnityEngine;

public class AdMobManager {

    public static bool adsEnabled = true;
	public static string AD_PUBLISHER_ID = "YOUR_ADMOB_PUBLISHER_ID";
	public static string AD_UNIT_ID = "YOUR_ADMOB_BANNER_UNIT_ID";  //banner bottom
		
	public static bool banerCreated;
	public static bool isCreatingBaner;	
	
	
	public static void createBanner () {
        if (!adsEnabled)
            return;

        // While a request is pending, repeated calls return before subscribing, so the handlers
        // are never added twice.
        if (isCreatingBaner)
			return;

		// Once a banner has loaded, later calls only unhide it rather than requesting another.
		if (banerCreated) {
			showBanner ();
			return;
		}
			
		isCreatingBaner = true;
		
		AdMobAndroidManager.receivedAdEvent += receivedAdEvent;
        AdMobAndroidManager.failedToReceiveAdEvent += failedToReceiveAdEvent;

        AdMobAndroid.init(AD_PUBLISHER_ID);
		AdMobAndroid.createBanner(AD_UNIT_ID, AdMobAndroidAd.Banner_BottomBanner, AdMobAdPlacement.bottom_center);
	}
		
	
	public static void destroyBanner () {
        if (!adsEnabled)
            return;

        AdMobAndroid.destroyBanner ();
		// Clearing the flag makes the next createBanner start a fresh request.
		banerCreated = false;
	}
	
	
	public static void showBanner () {
        if (!adsEnabled)
            return;

        AdMobAndroid.hideBanner (false);
	}
	
	
	public static void hideBanner () {
        if (!adsEnabled)
            return;

        AdMobAndroid.hideBanner (true);
	}
	
	
	public static void failedToReceiveAdEvent (string error)
	{
		banerCreated = false;
		isCreatingBaner = false;
		
		// Remove event handler
		AdMobAndroidManager.receivedAdEvent -= receivedAdEvent;
		AdMobAndroidManager.failedToReceiveAdEvent -= failedToReceiveAdEvent;
	}
	
	public static void receivedAdEvent()
	{
		banerCreated = true;
		isCreatingBaner = false;
		
		// Remove event handler
		AdMobAndroidManager.receivedAdEvent -= receivedAdEvent;
		AdMobAndroidManager.failedToReceiveAdEvent -= failedToReceiveAdEvent;
	}

}
