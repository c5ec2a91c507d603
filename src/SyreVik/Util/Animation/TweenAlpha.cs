using UnityEngine;

namespace SyreVik.Util.Animation
{
    /// <summary>
    /// Tweens the alpha of the colour of the object's tk2d sprite.
    /// </summary>
    public class TweenAlpha : BaseTween<float>
    {
        /// <summary>
        /// Fades inTarget's sprite from its current alpha to inTo over inDuration seconds.
        /// </summary>
        public static TweenAlpha Begin(GameObject inTarget, float inDuration, float inTo)
        {
            return Begin<TweenAlpha>(inTarget, inDuration, inTo);
        }

        /// <summary>
        /// The sprite colour's alpha.
        /// </summary>
        protected override float Value
        {
            get
            {
                return GetComponent<tk2dBaseSprite>().color.a;
            }
            set
            {
                tk2dBaseSprite sprite = GetComponent<tk2dBaseSprite>();
                Color color = sprite.color;
                color.a = value;
                sprite.color = color;
            }
        }

        /// <summary>
        /// Straight line between the two.
        /// </summary>
        protected override float Lerp(float inFrom, float inTo, float inFactor)
        {
            return Mathf.Lerp(inFrom, inTo, inFactor);
        }
    }
}
