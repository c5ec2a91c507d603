namespace SyreVik.UI
{
    /// <summary>
    /// The framework's name for ScrollConfirmWindow: ConfirmWindow.ShowWithMsg opens its confirm
    /// form.
    /// </summary>
    public class ConfirmWindow : ScrollConfirmWindow
    {
    }
}
