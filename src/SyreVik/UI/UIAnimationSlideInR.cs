/*
 * Show animation that slides the target in horizontally, to the local position it had when Play
 * was called.
 */
using UnityEngine;
using SyreVik.Util.Animation;

namespace SyreVik.UI
{
    public class UIAnimationSlideInR : BaseUIAnimation
    {
        public UIAnimationSlideInR( GameObject target ) : base(target)
        {
        }

        public override void Play(float duration)
        {
            if (mTarget == null)
            {
                Debug.LogWarning("Play UIAnimation failed. target is null.");
                return;
            }

			Vector3 toVector = mTarget.transform.localPosition;

			Vector3 fromVector = toVector;
			// This is a fixed start x of 650 in local units, whatever the screen size, and y and z
			// are unchanged.
			fromVector.x = 650;
			mTarget.transform.localPosition = fromVector;

			TweenPosition tween = TweenPosition.Begin(mTarget, duration, toVector);
			tween.eventReceiver = mEventListener;
			tween.callWhenFinished = mEventMethodName;
        }	
	}//----- end of class
		
}//-- end of namespace
