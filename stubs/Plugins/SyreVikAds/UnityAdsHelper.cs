// Stand-in for the maker's Unity Ads wrapper SyreVik.Ads.UnityAdsHelper: a video ad that is
// available after Init and ends one second of game time after it starts.
using System;
using System.Collections;
using UnityEngine;

namespace SyreVik.Ads
{
    /// <summary>
    /// Plays rewarded videos; when one ends it calls the UnityAds hide delegate and OnHideAd.
    /// </summary>
    public static class UnityAdsHelper
    {
        private static bool sInitialized;

        public static event Action OnHideAd;

        public static void Init()
        {
            sInitialized = true;
        }

        public static bool IsAdAvailable()
        {
            return sInitialized;
        }

        public static void Show()
        {
            Debug.Log("UnityAds: would play a video ad");
            PluginCoroutines.Run(PlayVideo());
        }

        private static IEnumerator PlayVideo()
        {
            yield return new WaitForSeconds(1f);
            Debug.Log("UnityAds: video ad ended");
            UnityAds.sHideDelegate?.Invoke();
            OnHideAd?.Invoke();
        }
    }
}
