// Stand-in for Unity's Animator: Play starts a state; its normalized time counts one per second
// of game time since Play.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private double mPlayTime;

        public void Play(string stateName)
        {
            mPlayTime = Time.mTime;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo((float)(Time.mTime - mPlayTime));
        }
    }

    public struct AnimatorStateInfo
    {
        internal AnimatorStateInfo(float normalizedTime)
        {
            this.normalizedTime = normalizedTime;
        }

        public float normalizedTime { get; }
    }
}
