// Stand-in for the maker's AdMob wrapper SyreVik.Ads.WelviraAdMobManager: logs the banner it
// would request.
using GoogleMobileAds.Api;
using UnityEngine;

namespace SyreVik.Ads
{
    public static class WelviraAdMobManager
    {
        public static void RequestAdBanner(AdPosition position)
        {
            Debug.Log("AdMob: would show a banner at " + position);
        }
    }
}
