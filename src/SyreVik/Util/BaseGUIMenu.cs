namespace SyreVik.Util
{
    /// <summary>
    /// A debug menu drawn with GUI calls. GameManager makes one of each subclass by its
    /// parameterless constructor and calls OnGUI from its own OnGUI.
    /// </summary>
    public abstract class BaseGUIMenu
    {
        /// <summary>
        /// Makes the menu; inName names it for the reader only, as the framework draws every menu
        /// alike.
        /// </summary>
        protected BaseGUIMenu(string inName)
        {
        }

        /// <summary>
        /// Draws the menu and handles its buttons.
        /// </summary>
        public abstract void OnGUI();
    }
}
