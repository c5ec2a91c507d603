/*
 * Base for the panel show and hide animations: it holds the target object, plus a listener object
 * and method name that each subclass hands to its tween as the finish callback.
 */
using UnityEngine;
using SyreVik.Util.Animation;

namespace SyreVik.UI
{
    public abstract class BaseUIAnimation
    {
        public BaseUIAnimation(GameObject target)
        {
            mTarget = target;
        }

        public void SetEventListener(GameObject listener, string methodName)
        {
            mEventListener = listener;
            mEventMethodName = methodName;
        }

        public abstract void Play(float duration);

        protected GameObject mTarget;
        protected GameObject mEventListener;
        protected string mEventMethodName = string.Empty;
    }
}
