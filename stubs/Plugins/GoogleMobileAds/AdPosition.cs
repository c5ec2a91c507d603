// Stand-in for Google Mobile Ads' GoogleMobileAds.Api.AdPosition: where a banner is placed.
namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Bottom,
    }
}
