// Stand-in for Unity's BoxCollider: its size only (no physics).
namespace UnityEngine
{
    public class BoxCollider : Component
    {
        [SerializeField]
        private bool mEnabled = true;
        [SerializeField]
        private Vector3 mSize = Vector3.one;

        /// <summary>
        /// Only a flag here; a disabled Unity collider also stops colliding.
        /// </summary>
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
    }
}
