// Stand-in for Unity's Time: 50 frames a second of game time, scaled by timeScale.
namespace UnityEngine
{
    public static class Time
    {
        internal static double mTime;

        public static float time
        {
            get { return (float)mTime; }
        }

        public static float deltaTime { get; internal set; }

        public static float unscaledDeltaTime { get; internal set; }

        /// <summary>
        /// Unity lets fixedDeltaTime be set; this stub always returns 0.02.
        /// </summary>
        public static float fixedDeltaTime
        {
            get { return 0.02f; }
        }

        public static float timeScale { get; set; } = 1f;

        public static int frameCount { get; internal set; }

        internal static void Advance()
        {
            frameCount++;
            unscaledDeltaTime = fixedDeltaTime;
            deltaTime = fixedDeltaTime * timeScale;
            mTime += deltaTime;
        }

        internal static void Reset()
        {
            mTime = 0;
            deltaTime = 0;
            unscaledDeltaTime = 0;
            timeScale = 1f;
            frameCount = 0;
        }
    }
}
