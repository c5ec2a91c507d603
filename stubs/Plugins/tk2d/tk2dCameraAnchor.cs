// Stand-in for 2D Toolkit's tk2dCameraAnchor: keeps its object on a point of the camera's view
// (Screen.width x Screen.height world units around the camera's position), keeping its own z.
using UnityEngine;

public class tk2dCameraAnchor : MonoBehaviour
{
    [SerializeField] private Camera _anchorCamera;
    [SerializeField] private tk2dBaseSprite.Anchor _anchorPoint = tk2dBaseSprite.Anchor.UpperLeft;

    public Camera AnchorCamera
    {
        get { return _anchorCamera; }
        set { _anchorCamera = value; UpdateAnchor(); }
    }

    public tk2dBaseSprite.Anchor AnchorPoint
    {
        get { return _anchorPoint; }
        set { _anchorPoint = value; UpdateAnchor(); }
    }

    void Update()
    {
        UpdateAnchor();
    }

    void UpdateAnchor()
    {
        if (_anchorCamera == null)
        {
            return;
        }
        int p = (int)_anchorPoint;
        // Column 0..2 is left, centre, right; row 0..2 is lower, middle, upper.
        Vector3 c = _anchorCamera.transform.position;
        float x = c.x + (p % 3 - 1) * Screen.width / 2f;
        float y = c.y + (p / 3 - 1) * Screen.height / 2f;
        transform.position = new Vector3(x, y, transform.position.z);
    }
}
