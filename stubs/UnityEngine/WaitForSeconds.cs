// Stand-in for Unity's WaitForSeconds: a coroutine waits that much scaled game time.
namespace UnityEngine
{
    public sealed class WaitForSeconds
    {
        internal readonly float mSeconds;

        public WaitForSeconds(float seconds)
        {
            mSeconds = seconds;
        }
    }
}
