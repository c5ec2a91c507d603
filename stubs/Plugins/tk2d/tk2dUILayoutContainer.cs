// Stand-in for 2D Toolkit's tk2dUILayoutContainer: a layout holding other content; its inner size
// is its rectangle's.
using System;
using UnityEngine;

public class tk2dUILayoutContainer : tk2dUILayout
{
#pragma warning disable 67 // nothing here changes a container's content
    public event Action OnChangeContent;
#pragma warning restore 67

    public Vector2 GetInnerSize()
    {
        Vector3 s = GetMaxBounds() - GetMinBounds();
        return new Vector2(s.x, s.y);
    }
}
