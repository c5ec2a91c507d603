// Stand-in for the maker's i-mobile ads wrapper SyreVik.Ads.IMobileAdsHelper: icon and
// full-screen ads that log what they would show.
using UnityEngine;

namespace SyreVik.Ads
{
    /// <summary>
    /// Icon ads are views with ids starting at 1.
    /// </summary>
    public static class IMobileAdsHelper
    {
        private static int sLastViewId;

        public static void Init()
        {
            Debug.Log("IMobile: init");
        }

        public static int ShowIconAd(int left, int top, bool showTitle)
        {
            sLastViewId++;
            Debug.Log("IMobile: would show icon ad " + sLastViewId + " at " + left + "," + top);
            return sLastViewId;
        }

        public static void SetAdVisible(int viewId, bool visible)
        {
            Debug.Log("IMobile: icon ad " + viewId + (visible ? " shown" : " hidden"));
        }

        public static void ShowFullScreenAd()
        {
            Debug.Log("IMobile: would show a full-screen ad");
        }
    }
}
