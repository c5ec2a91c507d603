// Stand-in for Unity's MeshFilter: holds the mesh of its object (only bounds matter).
namespace UnityEngine
{
    public class MeshFilter : Component
    {
        [SerializeField]
        private Mesh mSharedMesh;

        public Mesh sharedMesh
        {
            get { return mSharedMesh; }
            set { mSharedMesh = value; }
        }
    }
}
