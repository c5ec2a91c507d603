// Stand-in for Unity's immediate-mode GUI: a button is "clicked" in the frame the host presses
// its label (EngineHost.PressGuiButton); nothing is drawn.
namespace UnityEngine
{
    public static class GUI
    {
        internal static string mPending;
        internal static string mPressed;

        public static bool Button(Rect position, string text)
        {
            return mPressed != null && mPressed == text;
        }
    }
}
