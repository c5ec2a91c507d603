// Stand-in for 2D Toolkit's tk2dTextMesh: text and colour, anchored at its upper left; its size is
// measured from the characters (CharWidth per character of the longest line, LineHeight per line).
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    const float CharWidth = 16f;
    const float LineHeight = 32f;

    [SerializeField] private string _text = "";
    [SerializeField] private Color _color = Color.white;

    public string text
    {
        get { return _text; }
        set
        {
            _text = value ?? "";
            Commit();
        }
    }

    public Color color
    {
        get { return _color; }
        set { _color = value; }
    }

    void Awake()
    {
        Commit();
    }

    /// <summary>Rebuilds the mesh: the renderer and mesh bounds follow the text.</summary>
    public void Commit()
    {
        tk2dBaseSprite.SetMeshBounds(gameObject, GetEstimatedMeshBoundsForString(_text));
    }

    /// <summary>Local bounds of the string, from x 0 rightwards and from y 0 downwards.</summary>
    public Bounds GetEstimatedMeshBoundsForString(string str)
    {
        string[] lines = (str ?? "").Split('\n');
        int longest = 0;
        foreach (string line in lines)
        {
            longest = Mathf.Max(longest, line.Length);
        }
        float w = longest * CharWidth;
        float h = lines.Length * LineHeight;
        return new Bounds(new Vector3(w / 2f, -h / 2f, 0f), new Vector3(w, h, 0f));
    }
}
