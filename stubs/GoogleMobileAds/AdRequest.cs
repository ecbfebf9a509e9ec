// Stand-in for Google Mobile Ads: AdRequest and its Builder (an empty request).
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }
}
