// Stand-in for Unity's Animator: remembers the state last played; its normalized time counts
// one per second of game time since Play.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private string mState = "";
        private double mPlayTime;

        public void Play(string stateName)
        {
            mState = stateName;
            mPlayTime = Time.mTime;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(mState, (float)(Time.mTime - mPlayTime));
        }
    }

    public struct AnimatorStateInfo
    {
        private readonly string mName;

        internal AnimatorStateInfo(string name, float normalizedTime)
        {
            mName = name;
            this.normalizedTime = normalizedTime;
        }

        public float normalizedTime { get; }

        public bool IsName(string name)
        {
            return mName == name;
        }
    }
}
