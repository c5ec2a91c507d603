// Stand-in for Unity's Keyframe: one key (time, value) of an AnimationCurve.
namespace UnityEngine
{
    public struct Keyframe
    {
        public float time { get; }
        public float value { get; }

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }
}
