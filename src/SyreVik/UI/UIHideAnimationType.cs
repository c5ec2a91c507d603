namespace SyreVik.UI
{
    /// <summary>
    /// How a panel goes away (UIAnimationCreator makes the animation).
    /// </summary>
    public enum UIHideAnimationType
    {
        /// <summary>
        /// At once, without animation.
        /// </summary>
        NONE,

        /// <summary>
        /// Shrinks to nothing.
        /// </summary>
        SHRINK,

        /// <summary>
        /// Slides out to the right.
        /// </summary>
        SLIDE_OUT_R,

        /// <summary>
        /// Slides out to the left.
        /// </summary>
        SLIDE_OUT_L,

        /// <summary>
        /// Slides out downwards.
        /// </summary>
        SLIDE_OUT_D,
    }
}
