/*
 * An axis-aligned rectangle of Size, centred on the transform. Bound is rebuilt from the current
 * position on each read, and the editor gizmo draws the outline plus a 3×3 grid.
 */
using UnityEngine;

public class StrikeZone : MonoBehaviour {
	/// <summary>
	/// Width and height in world units; the transform's scale and rotation are not applied, either
	/// here or in the gizmo.
	/// </summary>
	public Vector2 Size;
    /// <summary>
    /// Bounds extents are half of Size, with no depth. For example, Size (2, 3) at the origin spans
    /// x -1..1 and y -1.5..1.5.
    /// </summary>
    public Bounds Bound{
		get{
                return new Bounds(transform.position,
					new Vector3(Size.x, Size.y, 0f));
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnDrawGizmos(){
        // The corners are offsets of half of Size from the position, matching Bound's extents.
        Vector3 topLeft = transform.position;
        topLeft.x -= Size.x/2f;
        topLeft.y += Size.y / 2f;

        Vector3 topRight = transform.position;
        topRight.x += Size.x / 2f;
        topRight.y += Size.y / 2f;

        Vector3 bottomLeft = transform.position;
        bottomLeft.x -= Size.x / 2f;
        bottomLeft.y -= Size.y / 2f;

        Vector3 bottomRight = transform.position;
        bottomRight.x += Size.x / 2f;
        bottomRight.y -= Size.y / 2f;

        Vector3 horLeft = bottomLeft;
        // Horizontal lines sit at 2/3 and 1/3 of the height above the bottom, and vertical lines
        // at 1/3 and 2/3 of the width from the left. For Size (3, 3) at the origin, they fall at y
        // 0.5 and -0.5 and at x -0.5 and 0.5.
        horLeft.y += Size.y * 2.0f / 3.0f;

        Vector3 horRight = bottomRight;
        horRight.y = horLeft.y;

        Vector3 horLeft2 = bottomLeft;
        horLeft2.y += Size.y / 3f;

        Vector3 horRight2 = bottomRight;
        horRight2.y = horLeft2.y;

        Vector3 verTop = topLeft;
        verTop.x += Size.x / 3f;

        Vector3 verDown = bottomLeft;
        verDown.x = verTop.x;

        Vector3 verTop2 = topLeft;
        verTop2.x += Size.x * 2f/3f;

        Vector3 verDown2 = bottomLeft;
        verDown2.x = verTop2.x;

        Gizmos.color = Color.green;
        Gizmos.DrawLine(topLeft, topRight);
        Gizmos.DrawLine(topRight, bottomRight);
        Gizmos.DrawLine(bottomRight, bottomLeft);
        Gizmos.DrawLine(bottomLeft, topLeft);

        Gizmos.DrawLine(horLeft, horRight);
        Gizmos.DrawLine(horLeft2, horRight2);

        Gizmos.DrawLine(verTop, verDown);
        Gizmos.DrawLine(verTop2, verDown2);
    }
}
