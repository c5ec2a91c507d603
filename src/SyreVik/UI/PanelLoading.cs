/*
 * Shows a shared loading panel with Begin and hides it with Finish. Finish can take a callback,
 * which OnHide runs once when the panel is hidden. The instance and callback are static, so only
 * one loading panel is tracked at a time.
 */
using UnityEngine;
using SyreVik.Framework;

namespace SyreVik.UI
{
    public class PanelLoading : UIBasePanel
    {
        public delegate void LoadingFinishCallback ();

        public const string NAME = "PanelLoading";

        private static PanelLoading mSelf;
        private static LoadingFinishCallback mFinishCB;

        public static void Begin ()
        {
            mSelf = (PanelLoading)GameManager.GetFramework<UIManager>().ShowPanel (NAME, "AnchorCenter");
        }

        public static void Finish ()
        {
            Finish (null);
        }

        public static void Finish (LoadingFinishCallback callback)
        {
            // Finish before any Begin does nothing.
            if (mSelf == null)
                return;
            
            mFinishCB = callback;
            if (mFinishCB != null)
                GameManager.GetFramework<UIManager>().HidePanel (NAME);
            else
                GameManager.GetFramework<UIManager>().HidePanel (NAME);
        }

        protected override void OnHide() 
        {   
            if (mFinishCB != null) {
                // The callback is cleared after it runs, so a later hide does not run it again.
                mFinishCB();
                mFinishCB = null;
            }
        }
    }
}
