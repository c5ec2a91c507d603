// Stand-in for the StartApp SDK's StartApp.StartAppWrapper: full-screen ads that log what they
// would show; a shown ad stays open until the back button closes it.
using UnityEngine;

namespace StartApp
{
    public static class StartAppWrapper
    {
        private static bool sLoaded;
        private static bool sOpen;

        public static void loadAd()
        {
            sLoaded = true;
        }

        public static void showAd()
        {
            if (!sLoaded)
            {
                Debug.Log("StartApp: no ad loaded");
                return;
            }
            sLoaded = false;
            sOpen = true;
            Debug.Log("StartApp: would show a full-screen ad");
        }

        /// <summary>True when the back press closed an open ad (the game then keeps running).</summary>
        public static bool onBackPressed(string gameObjectName)
        {
            if (!sOpen)
            {
                return false;
            }
            sOpen = false;
            Debug.Log("StartApp: ad closed by back button");
            return true;
        }
    }
}
