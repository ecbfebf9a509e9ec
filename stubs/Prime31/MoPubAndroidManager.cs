// Stand-in for Prime31 MoPub: MoPubAndroidManager, the interstitial state and the failure event.
using System;

public class MoPubAndroidManager
{
    // NONE: nothing loaded (the start, and after a failed load).
    public enum INTERSTITIAL_STATES { NONE, READY, LOADING, SHOWING }

    public static INTERSTITIAL_STATES INTERSTITIAL_AD_STATE = INTERSTITIAL_STATES.NONE;

    public static event Action onInterstitialFailedEvent;

    internal static void InterstitialFailed()
    {
        INTERSTITIAL_AD_STATE = INTERSTITIAL_STATES.NONE;
        if (onInterstitialFailedEvent != null)
            onInterstitialFailedEvent();
    }
}
