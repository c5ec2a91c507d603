/*
 * A target that wanders inside the strike zone's rectangle and is then tested for hits. StartMove
 * copies the zone's bounds, places the target at a random point, sets its scale and speed, and
 * switches to MoveMode. While in MoveMode, FixedUpdate steps the target along a direction from
 * GetDirection, which turns back inward at an edge and otherwise picks a new random heading every
 * few seconds. MoveFinish freezes the target so a later IsHitTarget call measures against a fixed
 * position, and Hide deactivates the object.
 */
using UnityEngine;
using System;

//move around strike zone
public class MovingTarget : MonoBehaviour
{
    private enum eBoundResult{
        HitNothing,
        HitLeft,
        HitTop,
        HitRight,
        HitDown,
    }

    public enum eStatus{
        None,
        MoveMode,
        BlinkMode,
        Finish,
    }

    /// <summary>
    /// Seconds a heading is kept when no edge is touched; an edge bounce also restarts this wait.
    /// </summary>
    private const float MaxChangeTime = 3f;

    public StrikeZone TheStrikeZone;
    public float TargetRadius;

    private eStatus _status; 
    public float MoveSpeed;
    /// <summary>
    /// Snapshot of TheStrikeZone.Bound taken in StartMove; moving or resizing the zone afterwards
    /// has no effect until StartMove runs again.
    /// </summary>
    private Bounds _bounds;
    private float _lastChangeTime;
    private Vector3 _lastDirection = Vector3.up.normalized;

    /// <summary>
    /// Uses only the x scale, which matches the y scale because StartMove sets both to
    /// inTargetSize; for example, TargetRadius 0.5 at scale 2 gives 1.
    /// </summary>
    public float ScaledRadius{ get { return TargetRadius * transform.localScale.x; } }
    public eStatus Status { get { return _status; } }
    void Start()
    { 
    }

    void FixedUpdate()
    {
        switch (_status)
        {
            case eStatus.None:
                break;

            case eStatus.MoveMode:
                UpdateMove();
                break;

            case eStatus.Finish:
                break;
        }
    }

    private void UpdateMove()
    {
        Vector3 dir = GetDirection(transform.position);

        // Called from FixedUpdate, where Time.deltaTime is the fixed step; MoveSpeed 2 with a 0.02
        // s step moves 0.04 units per call.
        Vector3 destPos = transform.position + dir * Time.deltaTime * MoveSpeed;
        // Clamping can leave the target exactly on an edge, and the inclusive tests in
        // IsOutOfBoundTest then report that edge on the next step, which triggers the bounce.
        destPos.x = Mathf.Clamp(destPos.x, _bounds.min.x, _bounds.max.x);
        destPos.y = Mathf.Clamp(destPos.y, _bounds.min.y, _bounds.max.y);
        destPos.z = transform.position.z;
        transform.position = destPos;
    }

    /// <summary>
    /// Touching an edge picks a random angle, in degrees clockwise from up, from the 180-wide range
    /// that points back into the zone. HitDown uses 270 to 450 so the range does not wrap past 360.
    /// Otherwise the previous direction is reused, or a random one once every MaxChangeTime seconds.
    /// </summary>
    private Vector3 GetDirection(Vector3 inPos)
    {
        eBoundResult boundResult = IsOutOfBoundTest(inPos);
        float angle = 0f; 
        if (boundResult != eBoundResult.HitNothing)
        {
            float minAngle = 0f;
            float maxAngle = 360f;
            switch (boundResult)
            {
                case eBoundResult.HitLeft:
                    minAngle = 0f;
                    maxAngle = 180f;
                    break;
                case eBoundResult.HitRight:
                    minAngle = 180;
                    maxAngle = 360f;
                    break;
                case eBoundResult.HitTop:
                    minAngle = 90f;
                    maxAngle = 270f;
                    break;
                case eBoundResult.HitDown:
                    minAngle = 270f;
                    maxAngle = 450f;
                    break;
            } 
            angle = UnityEngine.Random.Range(minAngle, maxAngle);
        }
        else if (Time.time >= _lastChangeTime + MaxChangeTime)
        { 
            angle = UnityEngine.Random.Range(0f, 360f);
        }
        else
        {
            return _lastDirection;
        }

        // The clock restarts on bounces as well, so a random turn comes MaxChangeTime seconds
        // after the last change of any kind.
        _lastChangeTime = Time.time;
        // Sin gives x and cos gives y, so 0° is up and 90° is right; a HitLeft draw of 90° yields
        // (1, 0), heading back into the zone.
        _lastDirection = new Vector3(Mathf.Sin(angle * Mathf.Deg2Rad), Mathf.Cos(angle * Mathf.Deg2Rad), 0f).normalized; 

        return _lastDirection;
    }

    /// <summary>
    /// Checks x before y, so at a corner only HitLeft or HitRight is reported. For example, at
    /// (min.x, min.y) the result is HitLeft, and an angle such as 170° points down-right; the clamp
    /// then holds y at min.y and the next step tests again.
    /// </summary>
    private eBoundResult IsOutOfBoundTest(Vector3 inPos)
    {
        if (inPos.x <= _bounds.min.x)
        {
            return eBoundResult.HitLeft;
        }
        else if (inPos.x >= _bounds.max.x)
        {
            return eBoundResult.HitRight;
        }
        else if (inPos.y <= _bounds.min.y)
        {
            return eBoundResult.HitDown;
        }
        else if (inPos.y >= _bounds.max.y)
        {
            return eBoundResult.HitTop;
        }
        return eBoundResult.HitNothing;
    }

    /// <summary>
    /// Must run before FixedUpdate can move the target, because _bounds is only filled here.
    /// </summary>
    public void StartMove(float inTargetSize, float inMoveSpeed)
    {
        _bounds = TheStrikeZone.Bound;

        Vector3 pos = new Vector3(UnityEngine.Random.Range(_bounds.min.x, _bounds.max.x),
            UnityEngine.Random.Range(_bounds.min.y, _bounds.max.y),
            transform.position.z);

        transform.position = pos;

        transform.localScale = new Vector3(inTargetSize, inTargetSize, 1f);
        MoveSpeed = inMoveSpeed;
        // Sets the change clock to 3, so no time-based turn happens before Time.time reaches 6; a
        // call at Time.time 10 picks a random heading on the first step.
        _lastChangeTime = MaxChangeTime;
        _status = eStatus.MoveMode;
        gameObject.SetActive(true);
    }

    public void MoveFinish()
    {
        _status = eStatus.Finish;
    }

    public void Hide()
    {
        _status = eStatus.None;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The z of inPos is replaced before measuring, so only the XY distance counts. The test is
    /// strict, so a point exactly on the rim is a miss: with ScaledRadius 1, a distance of 1
    /// returns false. Because Vector3 is a struct, the caller's vector keeps its original z.
    /// </summary>
    public bool IsHitTarget(Vector3 inPos, out float outDistToCenter)
    {
        inPos.z = transform.position.z;
        float dist = Vector3.Distance(inPos, transform.position);
        Debug.Log("Test is hit target:\nPos:"+inPos+"\nTargetPos:"+transform.position+"\nScaledRadius:"+ScaledRadius+"\nDist:"+dist+"\nIsStrike:"+(dist < ScaledRadius));
        outDistToCenter = dist;
        return dist < ScaledRadius;
    }

    void OnDrawGizmos()
    {
        // Draws the same radius that ScaledRadius reports, facing along z.
        SyreVik.Util.GizmosHelper.DrawCircle(transform.position, new Vector3(0,0,1), TargetRadius * transform.localScale.x, Color.red);
    }

}
