namespace SyreVik.Util
{
    /// <summary>
    /// A debug menu drawn with GUI calls. GameManager makes one of each subclass by its
    /// parameterless constructor and calls OnGUI from its own OnGUI.
    /// </summary>
    public abstract class BaseGUIMenu
    {
        /// <summary>
        /// Names the menu.
        /// </summary>
        protected BaseGUIMenu(string inName)
        {
            Name = inName;
        }

        /// <summary>
        /// The menu's name.
        /// </summary>
        public string Name
        {
            get;
            private set;
        }

        /// <summary>
        /// Draws the menu and handles its buttons.
        /// </summary>
        public abstract void OnGUI();
    }
}
