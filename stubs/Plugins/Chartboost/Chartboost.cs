// Stand-in for the Chartboost SDK (ChartboostSDK.Chartboost, CBLocation, CBImpressionError):
// interstitials that log what they would show; a cached one displays then closes at once.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");

        private readonly string mName;

        private CBLocation(string name)
        {
            mName = name;
        }

        public override string ToString()
        {
            return mName;
        }
    }

    public enum CBImpressionError
    {
        NoAdFound,
    }

    public static class Chartboost
    {
        private static readonly HashSet<CBLocation> sCached = new HashSet<CBLocation>();

        public static event Action<CBLocation> didDisplayInterstitial;
        public static event Action<CBLocation> didCloseInterstitial;
#pragma warning disable CS0067 // raised only by a user's click on a real ad
        public static event Action<CBLocation> didClickInterstitial;
#pragma warning restore CS0067
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;

        public static void cacheInterstitial(CBLocation location)
        {
            Debug.Log("Chartboost: interstitial cached at " + location);
            sCached.Add(location);
        }

        public static void showInterstitial(CBLocation location)
        {
            if (!sCached.Remove(location))
            {
                Debug.Log("Chartboost: no interstitial cached at " + location);
                didFailToLoadInterstitial?.Invoke(location, CBImpressionError.NoAdFound);
                return;
            }
            Debug.Log("Chartboost: would show an interstitial at " + location + ", closed");
            didDisplayInterstitial?.Invoke(location);
            // Both events fire right away inside this call and nothing is shown; the Chartboost
            // SDK raises the close event only after the user dismisses a displayed ad.
            didCloseInterstitial?.Invoke(location);
        }
    }
}
