/*
 * Shows a full-screen promotion ad picked by device language. Init makes one persistent listener
 * and preloads a StartApp ad; Show sends the "ja" locale to the IMobileAdsHelper ad and every
 * other result to StartApp.
 */
using UnityEngine;

using SyreVik.Ads;

public class StartAppEventListener : MonoBehaviour
{
    void Awake()
    {
        // Keeps the listener across scene loads, so the single instance made by Init outlives the
        // scene it was created in.
        DontDestroyOnLoad(gameObject);
    }
    void didLoadAd()
    {
    }
    void failedLoadAd(string Error)
    {
    }

    void didShowAd()
    {
    }
    void failedShowAd(string Error)
    {
    }
    void didCloseAd()
    {
    }
    void didClickAd()
    {
    }
}

public class MoreGamesHelper
{
    #region StartApp
    private static StartAppEventListener mSAListener = null;
    public static void Init()
    {
        if (mSAListener == null)
        {
            GameObject listenerObj = new GameObject("SAListener");
            mSAListener = listenerObj.AddComponent<StartAppEventListener>();
        }
        StartApp.StartAppWrapper.loadAd();
    }
    #endregion

    public static void Show()
    {
        string language = GetLanguage();

        if (language.Equals("ja"))
        {
            SyreVik.Ads.IMobileAdsHelper.ShowFullScreenAd();
        }
        else
            ShowStartAppAds();
    }

    public static string GetLanguage()
    {
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("java.util.Locale");
            AndroidJavaObject jo = jc.CallStatic<AndroidJavaObject>("getDefault");
            string language = jo.Call<string>("getLanguage");

            return language;
        }
        catch (System.Exception)
        {
            // Any failure of the Java calls, such as when not running on Android, yields "Error",
            // which Show treats as non-Japanese and routes to StartApp.
            return "Error";
        }
    }

    private static void ShowStartAppAds()
    {
        Debug.Log("ShowStartAppAds");
        // Requests the next ad right after showing one; Init makes the first load.
        StartApp.StartAppWrapper.showAd();
        StartApp.StartAppWrapper.loadAd();
    }
}
