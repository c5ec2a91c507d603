using UnityEngine;

namespace SyreVik.Util.Animation
{
    /// <summary>
    /// Moves a value of its object from `from` to `to` over the duration given to Begin, then
    /// disables itself and sends callWhenFinished to eventReceiver.
    /// </summary>
    public abstract class BaseTween<T> : MonoBehaviour
    {
        /// <summary>
        /// The start value.
        /// </summary>
        public T from;

        /// <summary>
        /// The end value.
        /// </summary>
        public T to;

        /// <summary>
        /// The object told of the end, if any.
        /// </summary>
        public GameObject eventReceiver;

        /// <summary>
        /// The method sent to eventReceiver at the end.
        /// </summary>
        public string callWhenFinished;

        // Seconds from `from` to `to`.
        private float mDuration;
        // Seconds since the start.
        private float mElapsed;

        /// <summary>
        /// The tweened value on the object.
        /// </summary>
        protected abstract T Value
        {
            get;
            set;
        }

        /// <summary>
        /// The value at inFactor (0 to 1) of the way from inFrom to inTo.
        /// </summary>
        protected abstract T Lerp(T inFrom, T inTo, float inFactor);

        /// <summary>
        /// Starts the TTween of inTarget (added the first time) from the current value to inTo,
        /// without receiver.
        /// </summary>
        protected static TTween Begin<TTween>(GameObject inTarget, float inDuration, T inTo) where TTween : BaseTween<T>
        {
            TTween tween = inTarget.GetComponent<TTween>();
            if (tween == null)
            {
                tween = inTarget.AddComponent<TTween>();
            }
            tween.from = tween.Value;
            tween.to = inTo;
            tween.mDuration = inDuration;
            tween.eventReceiver = null;
            tween.callWhenFinished = null;
            tween.mElapsed = 0.0f;
            tween.enabled = true;
            return tween;
        }

        /// <summary>
        /// Sets the value for the time gone by; at the end, stops and tells the receiver.
        /// </summary>
        private void Update()
        {
            // Unscaled, so that panels still animate while the game is paused (timeScale 0).
            mElapsed += Time.unscaledDeltaTime;
            float factor = mDuration > 0.0f ? Mathf.Clamp01(mElapsed / mDuration) : 1.0f;
            Value = Lerp(from, to, factor);
            if (factor < 1.0f)
            {
                return;
            }
            enabled = false;
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            {
                eventReceiver.SendMessage(callWhenFinished);
            }
        }
    }
}
