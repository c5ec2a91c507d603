// Stand-in for Unity's Rect: a screen rectangle for GUI calls; GUI draws nothing here, so none of
// it is kept.
namespace UnityEngine
{
    public struct Rect
    {
        public Rect(float x, float y, float width, float height)
        {
        }
    }
}
