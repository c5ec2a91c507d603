using UnityEngine;

namespace SyreVik.Util.Animation
{
    /// <summary>
    /// Tweens the object's local position.
    /// </summary>
    public class TweenPosition : BaseTween<Vector3>
    {
        /// <summary>
        /// Moves inTarget from its current local position to inTo over inDuration seconds.
        /// </summary>
        public static TweenPosition Begin(GameObject inTarget, float inDuration, Vector3 inTo)
        {
            return Begin<TweenPosition>(inTarget, inDuration, inTo);
        }

        /// <summary>
        /// The local position.
        /// </summary>
        protected override Vector3 Value
        {
            get { return transform.localPosition; }
            set { transform.localPosition = value; }
        }

        /// <summary>
        /// Straight line between the two.
        /// </summary>
        protected override Vector3 Lerp(Vector3 inFrom, Vector3 inTo, float inFactor)
        {
            return Vector3.Lerp(inFrom, inTo, inFactor);
        }
    }
}
