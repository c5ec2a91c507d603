/*
 * Covers a scene change with a black sprite whose alpha is tweened. Entering fades from opaque to
 * clear, then signals enter-end and deactivates the object. Exiting fades from clear to opaque and
 * signals exit-end, leaving the screen black.
 */
using System.Timers;
using UnityEngine;
using Timer = System.Timers.Timer;
using SyreVik.Util.Animation;

namespace SyreVik.Transition
{
	public class FadeTransition : BaseTransition
	{
		public tk2dBaseSprite BlackSprite;
		public float duration = 3.0F;

		private void Awake()
		{
		}

		public void Reset(float value)
		{
			Color theColor = BlackSprite.color;
			theColor.a = value;
			BlackSprite.color = theColor;
		}

		protected override void OnEnterStart()
		{
			FadeIn();
		}
	
		protected override void OnExitStart()
		{
			FadeOut();
		}

		public void FadeIn()
		{
			// Alpha is set before activation so the first visible frame already shows the starting
			// value.
			Reset(1.0F);
			gameObject.SetActive(true);
			TweenAlpha tweenAlpha = TweenAlpha.Begin(BlackSprite.gameObject, duration, 0.0F);
			tweenAlpha.from = 1.0F;
			tweenAlpha.to = 0.0F;
			tweenAlpha.eventReceiver = gameObject;
			// The tween calls the handler by this name on eventReceiver, so renaming the method
			// breaks the chain.
			tweenAlpha.callWhenFinished = "OnFadeInFinished";
		}

		public void FadeOut()
		{
			Reset(0.0F);
			gameObject.SetActive(true);
			TweenAlpha tweenAlpha = TweenAlpha.Begin(BlackSprite.gameObject, duration, 1.0F);
			tweenAlpha.from = 0.0F;
			tweenAlpha.to = 1.0F;
			tweenAlpha.eventReceiver = gameObject;
			tweenAlpha.callWhenFinished = "OnFadeOutFinished";
		}

		private void OnFadeInFinished()
		{
			SendEnterEndEvent();
			gameObject.SetActive(false);
		}

		private void OnFadeOutFinished()
		{
			SendExitEndEvent();
		}
	}
}
