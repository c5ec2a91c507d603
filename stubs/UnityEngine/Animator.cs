// Stand-in for Unity's Animator: Play starts a state at the animator's next update, so the state
// info reports the previous state until the next frame; its normalized time counts one per second
// of game time since Play.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private string mState;
        private double mPlayTime;
        private string mNextState;
        private double mNextPlayTime;
        private int mNextFrame;

        public void Play(string stateName)
        {
            Apply();
            mNextState = stateName;
            mNextPlayTime = Time.mTime;
            mNextFrame = Time.frameCount;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Apply();
            return new AnimatorStateInfo(mState, (float)(Time.mTime - mPlayTime));
        }

        private void Apply()
        {
            if (mNextState != null && Time.frameCount > mNextFrame)
            {
                mState = mNextState;
                mPlayTime = mNextPlayTime;
                mNextState = null;
            }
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
