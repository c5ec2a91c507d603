// Stand-in for Unity's Mesh: only its bounds (no vertices).
namespace UnityEngine
{
    public class Mesh : Object
    {
        public Bounds bounds { get; set; }
    }
}
