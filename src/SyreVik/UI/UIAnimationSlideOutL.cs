/*
 * Hide animation that moves the target horizontally from its current local position over the given
 * time, then calls the listener.
 */
using UnityEngine;
using SyreVik.Util.Animation;

namespace SyreVik.UI
{
    public class UIAnimationSlideOutL : BaseUIAnimation
    {
        public UIAnimationSlideOutL(GameObject target) : base(target)
        {
        }

        public override void Play(float duration)
        {
            if (mTarget == null)
            {
                Debug.LogWarning("Play UIAnimation failed. target is null.");
                return;
            }

            Vector3 fromVector = mTarget.transform.localPosition;

            Vector3 toVector = fromVector;
            // The end point is a fixed x of -650. y and z are kept, and the target stays at that
            // offset when the tween ends.
            toVector.x = -650;

            TweenPosition tween = TweenPosition.Begin(mTarget, duration, toVector);
			tween.eventReceiver = mEventListener;
			tween.callWhenFinished = mEventMethodName;
        }
	}//----- end of class
		
}//-- end of namespace
