// Stand-in for Google Mobile Ads: AdFailedToLoadEventArgs, the failure message of an ad load.
using System;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }
}
