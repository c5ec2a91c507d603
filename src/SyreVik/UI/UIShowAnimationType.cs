namespace SyreVik.UI
{
    /// <summary>
    /// How a panel appears (UIAnimationCreator makes the animation).
    /// </summary>
    public enum UIShowAnimationType
    {
        /// <summary>
        /// At once, without animation.
        /// </summary>
        NONE,

        /// <summary>
        /// Grows to its size.
        /// </summary>
        GROW,

        /// <summary>
        /// Slides in from the right.
        /// </summary>
        SLIDE_IN_R,

        /// <summary>
        /// Slides in from the left.
        /// </summary>
        SLIDE_IN_L,

        /// <summary>
        /// Slides in from below.
        /// </summary>
        SLIDE_IN_D,
    }
}
