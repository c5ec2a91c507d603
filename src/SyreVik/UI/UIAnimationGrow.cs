/*
 * Show animation that scales the target up from 0.3 to full size in x and y over the given time,
 * then calls the listener.
 */
using UnityEngine;
using SyreVik.Util.Animation;

namespace SyreVik.UI
{
	public class UIAnimationGrow : BaseUIAnimation
	{
		public UIAnimationGrow( GameObject target ) : base(target)
		{
		}

	    public override void Play( float duration )
	    {
	        if (mTarget == null)
	        {
	            Debug.LogWarning("Play UIAnimation failed. target is null.");
	            return;
	        }

	        // The start scale is forced here, so any scale the target had before is lost. Its z
	        // scale stays 1 throughout.
	        mTarget.transform.localScale = new Vector3(0.3f, 0.3f, 1);
	        TweenScale tween = TweenScale.Begin(mTarget, duration, new Vector3(1.0f, 1.0f, 1));
	        tween.eventReceiver = mEventListener;
	        tween.callWhenFinished = mEventMethodName;
	    }
	}//----- end of class
		
}//-- end of namespace
