// Stand-in for Unity's KeyCode: the keys that are read (Escape is Android's back key).
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27
    }
}
