// Stand-in for Unity's Random: one seedable System.Random behind Unity's calls.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random sRandom = new System.Random();

        public static void InitState(int seed)
        {
            sRandom = new System.Random(seed);
        }

        // A number in [0, 1], both ends included.
        public static float value
        {
            get { return (float)(sRandom.Next() / (double)(int.MaxValue - 1)); }
        }

        // An int in [min, max), or min when max is not above min.
        public static int Range(int min, int max)
        {
            return max > min ? sRandom.Next(min, max) : min;
        }

        // A float in [min, max], both ends included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }
    }
}
