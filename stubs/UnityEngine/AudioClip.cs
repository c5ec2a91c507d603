// Stand-in for Unity's AudioClip: a named sound (nothing is played).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        internal AudioClip(string name)
        {
            this.name = name;
        }
    }
}
