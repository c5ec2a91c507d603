// Stand-in for Unity's Space: the frame Transform.Rotate works in (only the object's own is used).
namespace UnityEngine
{
    public enum Space
    {
        Self = 1
    }
}
