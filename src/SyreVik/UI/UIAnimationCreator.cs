/*
 * Maps a show or hide animation type to a new animation object bound to a target. Panels call
 * Create, set a finish listener and then call Play.
 */
using UnityEngine;

namespace SyreVik.UI
{
    /// <summary>
    /// UI Animation Creator
    /// </summary>
    public class UIAnimationCreator
    {

        public UIAnimationCreator()
        {
        }

        /// <summary>
        /// Only GROW and the three SLIDE_IN types give an animation. Any other value, such as NONE,
        /// returns null, so callers must check for null before calling Play.
        /// </summary>
        public static BaseUIAnimation Create(UIShowAnimationType type, GameObject target)
        {
            BaseUIAnimation animation = null;

            if(type == UIShowAnimationType.GROW)
            {
                animation = new UIAnimationGrow(target);
            }
            else if(type == UIShowAnimationType.SLIDE_IN_R)
            {
                animation = new UIAnimationSlideInR(target);
            }
            else if(type == UIShowAnimationType.SLIDE_IN_L)
            {
                animation = new UIAnimationSlideInL(target);
            }
            else if(type == UIShowAnimationType.SLIDE_IN_D)
            {
                animation = new UIAnimationSlideInD(target);
            }

            return animation;
        }

        /// <summary>
        /// Only SHRINK and the three SLIDE_OUT types give an animation. Any other value returns
        /// null, and then no finish callback is ever sent.
        /// </summary>
        public static BaseUIAnimation Create(UIHideAnimationType type, GameObject target)
        {
            BaseUIAnimation animation = null;

            if(type == UIHideAnimationType.SHRINK)
            {
                animation = new UIAnimationShrink(target);
            }
            else if(type == UIHideAnimationType.SLIDE_OUT_R)
            {
                animation = new UIAnimationSlideOutR(target);
            }
            else if(type == UIHideAnimationType.SLIDE_OUT_L)
            {
                animation = new UIAnimationSlideOutL(target);
            }
            else if(type == UIHideAnimationType.SLIDE_OUT_D)
            {
                animation = new UIAnimationSlideOutD(target);
            }            

            return animation;
        }
    }
}
