// Stand-in for 2D Toolkit's tk2dUITouch: the screen position of the finger on a UI item.
using UnityEngine;

public struct tk2dUITouch
{
    public Vector2 position;

    public tk2dUITouch(Vector2 position)
    {
        this.position = position;
    }
}
