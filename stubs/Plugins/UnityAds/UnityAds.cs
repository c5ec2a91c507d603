// Stand-in for the Unity Ads SDK's UnityAds class: keeps the delegate that the video ad played by
// SyreVik.Ads.UnityAdsHelper calls when it is hidden.
using System;

public static class UnityAds
{
    internal static Action sHideDelegate;

    public static void setHideDelegate(Action action)
    {
        sHideDelegate = action;
    }
}
