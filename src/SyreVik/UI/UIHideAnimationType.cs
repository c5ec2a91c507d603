namespace SyreVik.UI
{
    /// <summary>
    /// How a panel goes away (UIAnimationCreator makes the animation).
    /// </summary>
    public enum UIHideAnimationType
    {
        NONE,
        SHRINK,
        SLIDE_OUT_R,
        SLIDE_OUT_L,
        SLIDE_OUT_D,
    }
}
