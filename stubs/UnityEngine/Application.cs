// Stand-in for Unity's Application: scene loading at the end of the frame and quitting, both
// carried out by EngineHost.
namespace UnityEngine
{
    public static class Application
    {
        internal static string mPendingLevel;

        public static void LoadLevel(string name)
        {
            mPendingLevel = name;
        }

        public static void Quit()
        {
            EngineHost.QuitRequested = true;
        }
    }
}
