// Stand-in for Unity's BoxCollider: size and centre only (no physics).
namespace UnityEngine
{
    public class BoxCollider : Component
    {
        [SerializeField]
        private bool mEnabled = true;
        [SerializeField]
        private Vector3 mSize = Vector3.one;
        [SerializeField]
        private Vector3 mCenter;

        public bool enabled
        {
            get { return mEnabled; }
            set { mEnabled = value; }
        }

        public Vector3 size
        {
            get { return mSize; }
            set { mSize = value; }
        }

        public Vector3 center
        {
            get { return mCenter; }
            set { mCenter = value; }
        }
    }
}
