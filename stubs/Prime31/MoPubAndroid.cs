// Stand-in for Prime31 MoPub: MoPubAndroid, which logs each call; a requested interstitial is ready on the next frame.
using UnityEngine;

public static class MoPubAndroid
{
    static bool failNextRequest;

    // Test hook: the next request fails (onInterstitialFailedEvent on the next frame) instead of loading.
    public static void TestFailNextRequest()
    {
        failNextRequest = true;
    }

    public static void requestInterstitalAd(string adUnitId)
    {
        bool fail = failNextRequest;
        failNextRequest = false;
        Debug.Log("[MoPub] requestInterstitalAd(" + adUnitId + ")");
        PluginRunner.NextFrame(() =>
        {
            if (fail)
            {
                Debug.Log("[MoPub] interstitial failed(" + adUnitId + ")");
                MoPubAndroidManager.InterstitialFailed();
            }
            else
            {
                Debug.Log("[MoPub] interstitial loaded(" + adUnitId + ")");
                MoPubAndroidManager.INTERSTITIAL_AD_STATE = MoPubAndroidManager.INTERSTITIAL_STATES.READY;
            }
        });
    }

    public static void showInterstitalAd()
    {
        Debug.Log("[MoPub] showInterstitalAd()");
    }

    public static void reportApplicationOpen()
    {
        Debug.Log("[MoPub] reportApplicationOpen()");
    }

    public static void initAppLovinSDK()
    {
        Debug.Log("[MoPub] initAppLovinSDK()");
    }
}
