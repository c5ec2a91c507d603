// Stand-in for Unity's Renderer: nothing is drawn; it holds a material and bounds. The bounds
// are localBounds taken to world space; without localBounds a TextMesh on the same object gives
// its size from its text.
namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField]
        private Bounds mLocalBounds;
        [SerializeField]
        private bool mHasLocalBounds;
        [SerializeField]
        private Material mSharedMaterial;
        private bool mOwnMaterial;

        public Bounds localBounds
        {
            get
            {
                if (mHasLocalBounds)
                {
                    return mLocalBounds;
                }
                TextMesh text = GetComponent<TextMesh>();
                return text != null ? text.LocalBounds() : new Bounds(Vector3.zero, Vector3.zero);
            }
            set
            {
                mLocalBounds = value;
                mHasLocalBounds = true;
            }
        }

        public Bounds bounds
        {
            get
            {
                Bounds local = localBounds;
                Matrix4x4 m = transform.localToWorldMatrix;
                Vector3 min = local.min;
                Vector3 max = local.max;
                Bounds world = new Bounds(m.MultiplyPoint3x4(min), Vector3.zero);
                for (int i = 1; i < 8; i++)
                {
                    world.Encapsulate(m.MultiplyPoint3x4(new Vector3((i & 1) == 0 ? min.x : max.x, (i & 2) == 0 ? min.y : max.y, (i & 4) == 0 ? min.z : max.z)));
                }
                return world;
            }
        }

        public Material sharedMaterial
        {
            get
            {
                if (mSharedMaterial == null)
                {
                    mSharedMaterial = new Material((Shader)null);
                }
                return mSharedMaterial;
            }
            set { mSharedMaterial = value; }
        }

        /// <summary>This renderer's own copy of the shared material, made on first access.</summary>
        public Material material
        {
            get
            {
                if (!mOwnMaterial)
                {
                    mSharedMaterial = new Material(sharedMaterial);
                    mOwnMaterial = true;
                }
                return mSharedMaterial;
            }
            set { mSharedMaterial = value; }
        }
    }
}
