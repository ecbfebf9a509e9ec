// Stand-in for Google Mobile Ads: InterstitialAd, which loads on the next frame, shows, and is closed on the frame after showing.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public event EventHandler<EventArgs> AdClosed;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Debug.Log("[AdMob] loadAd(" + adUnitId + ")");
            PluginRunner.NextFrame(() => loaded = true);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            Debug.Log("[AdMob] show(" + adUnitId + ")" + (loaded ? "" : " -> not loaded"));
            if (!loaded)
                return;
            loaded = false;
            PluginRunner.NextFrame(() =>
            {
                Debug.Log("[AdMob] closed(" + adUnitId + ")");
                if (AdClosed != null)
                    AdClosed(this, EventArgs.Empty);
            });
        }
    }
}
