// Stand-in for the maker's cross-promotion plug-in SyreVik.CrossPromotion (WelviraCrossPromotion,
// CrossPromotionSettings, LoginAdPanel, AdDataSetting): the ad list it receives is empty and no
// login ad is needed.
using System;
using System.Collections;
using UnityEngine;

namespace SyreVik.CrossPromotion
{
    /// <summary>
    /// The settings of a login ad.
    /// </summary>
    public class AdDataSetting
    {
    }

    public static class CrossPromotionSettings
    {
        public static string AppName = string.Empty;
    }

    public static class LoginAdPanel
    {
        public static bool CheckNeedLoginAD()
        {
            return false;
        }
    }

    /// <summary>
    /// Requests the other apps' ads; the list arrives on the next frame and is empty.
    /// </summary>
    public static class WelviraCrossPromotion
    {
        public static bool sIsLoginAdGet;
        public static bool sIsAdListGet;

        public static event Action OnAdListReceived;

        public static void GetLoginSetting(string appName, Action<AdDataSetting> callback)
        {
            Debug.Log("CrossPromotion: login ad setting for " + appName);
            sIsLoginAdGet = true;
            callback(new AdDataSetting());
        }

        public static IEnumerator LoadLoginADAssetBundle()
        {
            Debug.Log("CrossPromotion: no login ad to load");
            yield break;
        }

        public static void RequestAdList(string appName)
        {
            Debug.Log("CrossPromotion: ad list requested for " + appName);
            SyreVik.Ads.PluginCoroutines.Run(ReceiveAdList());
        }

        private static IEnumerator ReceiveAdList()
        {
            yield return null;
            sIsAdListGet = true;
            Debug.Log("CrossPromotion: ad list received (empty)");
            OnAdListReceived?.Invoke();
        }

        public static IEnumerator RequestNextAd()
        {
            Debug.Log("CrossPromotion: no ad to show (empty list)");
            yield break;
        }
    }
}
