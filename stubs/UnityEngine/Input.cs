// Stand-in for Unity's Input: touch 0 and the back key, set by the host through EngineHost.
using System;

namespace UnityEngine
{
    public static class Input
    {
        internal static bool mTouching;
        internal static Vector2 mTouchPosition;
        internal static bool mBackPending;
        internal static bool mBackUp;

        public static int touchCount
        {
            get { return mTouching ? 1 : 0; }
        }

        public static Touch GetTouch(int index)
        {
            if (index >= touchCount)
            {
                throw new ArgumentException("Index out of bounds.");
            }
            Touch t = new Touch();
            t.position = mTouchPosition;
            return t;
        }

        public static bool GetKeyUp(KeyCode key)
        {
            // Only Escape, the back key, is reported here; Unity reports key-up for every key.
            return key == KeyCode.Escape && mBackUp;
        }
    }
}
