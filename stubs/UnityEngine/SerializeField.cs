// Stand-in for Unity's SerializeField: marks a non-public field as serialized (copied by Instantiate, set from prefabs).
namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public sealed class SerializeField : System.Attribute
    {
    }
}
