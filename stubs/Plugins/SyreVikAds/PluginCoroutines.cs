// Stand-in helper for the ad and cross-promotion plug-ins: a kept object that runs their
// coroutines (the real plug-ins get their callbacks from native code).
using System.Collections;
using UnityEngine;

namespace SyreVik.Ads
{
    /// <summary>
    /// Runs plug-in coroutines on one object that survives scene loads.
    /// </summary>
    internal class PluginCoroutines : MonoBehaviour
    {
        private static PluginCoroutines sInstance;

        public static void Run(IEnumerator routine)
        {
            if (sInstance == null)
            {
                GameObject go = new GameObject("PluginCoroutines");
                DontDestroyOnLoad(go);
                sInstance = go.AddComponent<PluginCoroutines>();
            }
            sInstance.StartCoroutine(routine);
        }
    }
}
