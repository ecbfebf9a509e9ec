// Stand-in for Google Mobile Ads: BannerView, used by src only as a field type.
namespace GoogleMobileAds.Api
{
    public class BannerView
    {
    }
}
