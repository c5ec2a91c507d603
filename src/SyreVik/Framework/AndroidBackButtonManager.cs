using System;
using System.Collections.Generic;
using UnityEngine;

namespace SyreVik.Framework
{
    /// <summary>
    /// Hands each press of the back button (Escape) to the newest listener whose owner is alive
    /// and active, once: that listener is removed before it is called, so a listener that wants
    /// the next press adds itself again. Listeners of dead or inactive owners are dropped.
    /// </summary>
    public class AndroidBackButtonManager : MonoBehaviour
    {
        // The manager, once made.
        private static AndroidBackButtonManager mInstance;

        // Waiting listeners, oldest first.
        private List<AndroidBackButtonListener> mListeners = new List<AndroidBackButtonListener>();

        /// <summary>
        /// The manager; made on first use on its own object, kept across scene loads.
        /// </summary>
        public static AndroidBackButtonManager Instance
        {
            get
            {
                if (mInstance == null)
                {
                    GameObject managerObject = new GameObject("AndroidBackButtonManager");
                    DontDestroyOnLoad(managerObject);
                    mInstance = managerObject.AddComponent<AndroidBackButtonManager>();
                }
                return mInstance;
            }
        }

        /// <summary>
        /// Adds the listener as the newest.
        /// </summary>
        public void AddListener(AndroidBackButtonListener inListener)
        {
            mListeners.Add(inListener);
        }

        /// <summary>
        /// Adds a listener owned by inOwner that runs inCallback.
        /// </summary>
        public void AddListener(GameObject inOwner, Action inCallback)
        {
            AndroidBackButtonListener listener = new AndroidBackButtonListener();
            listener.Self = inOwner.transform;
            listener.OnBackClicked = inCallback;
            AddListener(listener);
        }

        /// <summary>
        /// On a back press, drops the listeners of dead or inactive owners, then removes and calls
        /// the newest one left.
        /// </summary>
        private void Update()
        {
            if (!Input.GetKeyUp(KeyCode.Escape))
            {
                return;
            }

            mListeners.RemoveAll(listener => listener.Self == null || !listener.Self.gameObject.activeInHierarchy);
            if (mListeners.Count == 0)
            {
                return;
            }

            AndroidBackButtonListener newest = mListeners[mListeners.Count - 1];
            mListeners.RemoveAt(mListeners.Count - 1);
            if (newest.OnBackClicked != null)
            {
                newest.OnBackClicked();
            }
        }
    }
}
