using UnityEngine;

namespace SyreVik.Util.Animation
{
    /// <summary>
    /// Tweens the object's local scale.
    /// </summary>
    public class TweenScale : BaseTween<Vector3>
    {
        /// <summary>
        /// Scales inTarget from its current scale to inTo over inDuration seconds.
        /// </summary>
        public static TweenScale Begin(GameObject inTarget, float inDuration, Vector3 inTo)
        {
            return Begin<TweenScale>(inTarget, inDuration, inTo);
        }

        /// <summary>
        /// The local scale.
        /// </summary>
        protected override Vector3 Value
        {
            get { return transform.localScale; }
            set { transform.localScale = value; }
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
