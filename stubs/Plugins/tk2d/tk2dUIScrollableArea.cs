// Stand-in for 2D Toolkit's tk2dUIScrollableArea: holds the length of its scrolling content.
using UnityEngine;

public class tk2dUIScrollableArea : MonoBehaviour
{
    [SerializeField] private float contentLength = 1f;

    public float ContentLength
    {
        get { return contentLength; }
        set { contentLength = value; }
    }
}
