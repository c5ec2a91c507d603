// Stand-in for Unity's Screen: a fixed 640 x 960 portrait phone screen.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width
        {
            get { return 640; }
        }

        public static int height
        {
            get { return 960; }
        }
    }
}
