// Stand-in for 2D Toolkit's tk2dSlicedSprite: a sprite with its own dimensions and border widths.
using UnityEngine;

public class tk2dSlicedSprite : tk2dBaseSprite
{
    public float borderLeft = 0.2f;
    public float borderRight = 0.2f;
    public float borderTop = 0.2f;
    public float borderBottom = 0.2f;

    public Vector2 dimensions
    {
        get { return size; }
        set { SetSize(value); }
    }

    public void SetBorder(float left, float bottom, float right, float top)
    {
        borderLeft = left;
        borderBottom = bottom;
        borderRight = right;
        borderTop = top;
    }
}
