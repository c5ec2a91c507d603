/*
 * Show animation that moves the target from below the screen up to the local position it had when
 * Play was called.
 */
using UnityEngine;
using SyreVik.Util.Animation;

namespace SyreVik.UI
{
    public class UIAnimationSlideInD : BaseUIAnimation
    {
        public UIAnimationSlideInD(GameObject target) : base(target)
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
            // The start point depends on screen height: at 1080 pixels high, y starts at -1380.
            // Only y moves, while x and z stay as they were.
            fromVector.y = -(Screen.height + 300);
			mTarget.transform.localPosition = fromVector;

			TweenPosition tween = TweenPosition.Begin(mTarget, duration, toVector);
			tween.eventReceiver = mEventListener;
			tween.callWhenFinished = mEventMethodName;
        }
       
	}//----- end of class
		
}//-- end of namespace
