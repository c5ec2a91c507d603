/*
 * Hide animation that scales the target from full size down to zero over the given time, then
 * calls the listener.
 */
using UnityEngine;
using SyreVik.Util.Animation;

namespace SyreVik.UI
{
    public class UIAnimationShrink : BaseUIAnimation
    {
        public UIAnimationShrink(GameObject target) : base(target)
        {

        }

        public override void Play(float duration)
        {
            if (mTarget == null)
            {
                Debug.LogWarning("Play UIAnimation failed. target is null.");
                return;
            }

            mTarget.transform.localScale = new Vector3(1.0f, 1.0f, 1);
            // The z scale also goes to 0, and the target is left at zero scale. The panel must
            // reset the scale before it is shown again.
            TweenScale tween = TweenScale.Begin(mTarget, duration, new Vector3(0.0f, 0.0f, 0));
            tween.eventReceiver = mEventListener;
            tween.callWhenFinished = mEventMethodName;
        }

    }//----- end of class

}//-- end of namespace
