// Stand-in for 2D Toolkit's tk2dBaseSprite: colour, the current sprite's name and a size in world units
// (one unit per pixel), which gives the bounds of the object's renderer and mesh.
using UnityEngine;

public abstract class tk2dBaseSprite : MonoBehaviour
{
    public enum Anchor
    {
        LowerLeft, LowerCenter, LowerRight,
        MiddleLeft, MiddleCenter, MiddleRight,
        UpperLeft, UpperCenter, UpperRight
    }

    [SerializeField] private Color _color = Color.white;
    [SerializeField] private string spriteName = "";
    /// <summary>Width and height in world units; prefabs set it, a sprite from a texture takes the texture's.</summary>
    [SerializeField] protected Vector2 size = new Vector2(64f, 64f);

    public Color color
    {
        get { return _color; }
        set { _color = value; }
    }

    public string CurrentSpriteName
    {
        get { return spriteName; }
    }

    public bool SetSprite(string name)
    {
        spriteName = name;
        return true;
    }

    /// <summary>Local bounds, centred on the object.</summary>
    public Bounds GetBounds()
    {
        return new Bounds(Vector3.zero, new Vector3(size.x, size.y, 0f));
    }

    protected virtual void Awake()
    {
        Build();
    }

    internal void SetSize(Vector2 newSize)
    {
        size = newSize;
        Build();
    }

    protected void Build()
    {
        SetMeshBounds(gameObject, GetBounds());
    }

    /// <summary>Puts the bounds on the object's renderer and mesh, adding them if missing.</summary>
    internal static void SetMeshBounds(GameObject go, Bounds bounds)
    {
        Renderer r = go.GetComponent<Renderer>();
        if (r == null)
        {
            r = go.AddComponent<MeshRenderer>();
        }
        r.localBounds = bounds;
        MeshFilter mf = go.GetComponent<MeshFilter>();
        if (mf == null)
        {
            mf = go.AddComponent<MeshFilter>();
        }
        if (mf.sharedMesh == null)
        {
            mf.sharedMesh = new Mesh();
        }
        mf.sharedMesh.bounds = bounds;
    }
}
