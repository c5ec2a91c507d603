// Stand-in for 2D Toolkit's tk2dUITime: the UI's frame time.
using UnityEngine;

public static class tk2dUITime
{
    public static float deltaTime
    {
        get { return Time.deltaTime; }
    }
}
