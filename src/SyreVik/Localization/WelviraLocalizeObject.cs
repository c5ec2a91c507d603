using System;
using System.Collections.Generic;
using UnityEngine;

namespace SyreVik.Localization
{
    /// <summary>
    /// Put on an object whose texts depend on the language: OnLanguageChangedCB is called when the
    /// language changes while the object is active.
    /// </summary>
    public class WelviraLocalizeObject : MonoBehaviour
    {
        // The active ones.
        private static List<WelviraLocalizeObject> mActiveObjects = new List<WelviraLocalizeObject>();

        /// <summary>
        /// Called after a change of language.
        /// </summary>
        public Action OnLanguageChangedCB;

        /// <summary>
        /// Starts receiving language changes.
        /// </summary>
        private void OnEnable()
        {
            mActiveObjects.Add(this);
        }

        /// <summary>
        /// Stops receiving language changes.
        /// </summary>
        private void OnDisable()
        {
            mActiveObjects.Remove(this);
        }

        /// <summary>
        /// Calls OnLanguageChangedCB of every active one.
        /// </summary>
        internal static void SendLanguageChanged()
        {
            foreach (WelviraLocalizeObject localizeObject in mActiveObjects.ToArray())
            {
                if (localizeObject.OnLanguageChangedCB != null)
                {
                    localizeObject.OnLanguageChangedCB();
                }
            }
        }
    }
}
