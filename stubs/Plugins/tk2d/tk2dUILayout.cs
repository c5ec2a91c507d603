// Stand-in for 2D Toolkit's tk2dUILayout: a rectangle (bMin..bMax, local units) around UI content.
using System;
using UnityEngine;

public class tk2dUILayout : MonoBehaviour
{
    public Vector3 bMin = new Vector3(0, -1, 0);
    public Vector3 bMax = new Vector3(1, 0, 0);

#pragma warning disable 67 // nothing here reshapes a layout
    public event Action<Vector3, Vector3> OnReshape;
#pragma warning restore 67

    public Vector3 GetMinBounds()
    {
        return Vector3.Min(bMin, bMax);
    }

    public Vector3 GetMaxBounds()
    {
        return Vector3.Max(bMin, bMax);
    }
}
