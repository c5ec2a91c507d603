// Stand-in for Unity's AnimationCurve: keys in time order, evaluated linearly between keys and clamped at the ends.
namespace UnityEngine
{
    public class AnimationCurve
    {
        private readonly Keyframe[] mKeys;

        public AnimationCurve(params Keyframe[] keys)
        {
            mKeys = keys;
        }

        public float Evaluate(float time)
        {
            if (mKeys.Length == 0)
            {
                return 0f;
            }
            if (time <= mKeys[0].time)
            {
                return mKeys[0].value;
            }
            for (int i = 1; i < mKeys.Length; i++)
            {
                if (time <= mKeys[i].time)
                {
                    Keyframe a = mKeys[i - 1];
                    Keyframe b = mKeys[i];
                    // Values are blended in a straight line between keys; Unity's curves use the
                    // key tangents, so results differ.
                    return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
                }
            }
            return mKeys[mKeys.Length - 1].value;
        }
    }
}
