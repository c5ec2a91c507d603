namespace SyreVik.UI
{
    /// <summary>
    /// How a panel appears (UIAnimationCreator makes the animation).
    /// </summary>
    public enum UIShowAnimationType
    {
        NONE,
        GROW,
        SLIDE_IN_R,
        SLIDE_IN_L,
        SLIDE_IN_D,
    }
}
