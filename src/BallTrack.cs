/*
 * Moves one pitched ball from a start point to an end point that depends on the pitch type, then
 * either stops it as a catch or sends it off on a random flyout. Run sets the shared pitch state
 * and switches Status to PitchMove. FixedUpdate then advances the ball on each physics step. When
 * the ball reaches the end z, PitchMoveEnd chooses Stop or SetFlyout from the strike flag. Events
 * go to GameManager at pitch start, swing trigger, pitch end and flyout start and end, and the
 * finished callback runs from Stop.
 */
using UnityEngine;
using System;
using SyreVik.Framework;

/// <summary>
/// Input for Run, which reads StartPos, TargetPos, BallType, SpeedMs, BatterSwingTime and IsStrike;
/// SpeedKmh appears only in ToString.
/// </summary>
public class BallTrackParam
{
    public int BallType = 0;
    public float SpeedKmh = 0;
    public float SpeedMs = 0;
    /// <summary>
    /// Seconds before the ball reaches the end z at which UpdatePitchMove fires
    /// BatterSwingTriggered.
    /// </summary>
    public float BatterSwingTime = 0;

    public Vector3 StartPos = Vector3.zero;
    public Vector3 TargetPos = Vector3.zero;
    
    /// <summary>
    /// True ends the pitch with a glove catch and Stop; false plays the hit sound at swing time and
    /// sends the ball on a flyout.
    /// </summary>
    public bool IsStrike = true;
    
    public override string ToString()
    {
        return "BallTarckParam:" + 
            "\nBallType:" + BallType +
            "\nStartPos:" + StartPos +
            "\nTargetPos:" + TargetPos +
            "\nSpeedKmh:" + SpeedKmh +
            "\nSpeedMs:" + SpeedMs +
            "\nIsStrike:" + IsStrike +
            "\nBatterSwingTime:" + BatterSwingTime;
    }
}

public class BallTrack : MonoBehaviour
{
    #region enum

    public enum eStatus
    {
        None,
        PitchMove,
        Stop,
        Flyout
    }

    #endregion
    
    public int BallTypeCount
    {
        get
        {
            if (TrackDatas != null)
            {
                return TrackDatas.Length;
            }
            return 0;
        }
    }
    
    /// <summary>
    /// The int overload of Random.Range excludes the maximum, so this yields 0 to BallTypeCount-1;
    /// with no entries Range(0,0) returns 0.
    /// </summary>
    public int RandomType
    {
        get
        {
            return UnityEngine.Random.Range(0, BallTypeCount);
        }
    }

    public int BallType = 0;               // little bit misnomer, ball type is pitching type
    public TrackData[] TrackDatas;
    public eStatus Status = eStatus.None;

    public Transform BallMesh;
    /// <summary>
    /// Units per second during the flyout; it must be positive for the ball to reach the flyout
    /// point and call Stop.
    /// </summary>
    public float FlyoutSpeed = 0;
    
    #region Private Methods

    #region UnityMethod
    
    private Vector3 _start;
    private Vector3 _pitchTarget;
    private Vector3 _end;
    /// <summary>
    /// Straight-line point moving from _start to _end; the pitch-type curves are added on top of it
    /// in _offsetTrack.
    /// </summary>
    private Vector3 _baseTrack = Vector3.zero;
    private Vector3 _offsetTrack = Vector3.zero;
    private float _speed;
    /// <summary>
    /// Z distance from start to end, used to turn the travelled z into a progress value from 0 to
    /// 1.
    /// </summary>
    private float _totalDistance;
    private float _batterSwingTime;
    private bool _swingTriggered;
    private TrackData _curTrack; 
    private bool _isStrike;
    private float _offsetY = 0;
    private Vector3 _ballRotate;
    private bool _isBallRotate;   
    
    private Action _finishedCallback = null;

    void Start()
    {
    }
    
    /// <summary>
    /// Time.deltaTime read inside FixedUpdate returns the fixed step, so both movements advance by
    /// speed times that step.
    /// </summary>
    void FixedUpdate()
    {
        if (Status == eStatus.PitchMove)
        {
            UpdatePitchMove();
            UpdateBallRotate();
        }
        else if (Status == eStatus.Flyout)
        {
            UpdateFlyout();
            UpdateBallRotate();
        }
    }

    /// <summary>
    /// Adds the pitch type's EndOffset to the target. A missing or null entry logs a warning and
    /// returns the target unchanged.
    /// </summary>
    public Vector3 GetEndPos(Vector3 inTargetPos,int inBallType)
    {
        if (TrackDatas != null && TrackDatas.Length > inBallType)
        {
            TrackData data = TrackDatas[inBallType];
            if (data != null)
            {
                Vector3 endPos = inTargetPos + data.EndOffset;
                return endPos;
            }
        }
        Debug.LogWarning("Get End Pos , Balltype " + inBallType + " not found");
        return inTargetPos;
    }

    /// <summary>
    /// Order matters: the position is set first so _start reads it, and _end is computed before
    /// _totalDistance and _offsetY use it. Status is set last, so FixedUpdate only moves the ball
    /// once all the state is in place.
    /// </summary>
    public void Run (BallTrackParam inParam, Action inFinishedCallback)
    {
        Debug.Log("On BallTrack Run " + inParam);
        GameManager.GetFramework<AudioPlayer>().PlayAudio(GameDefine.SOUND_BALL_THROW);
        transform.position = inParam.StartPos;
        
        _start = transform.position;
        _pitchTarget = inParam.TargetPos;
        BallType = inParam.BallType;
        _end = GetEndPos(_pitchTarget, BallType);
        _curTrack = GetTrackData(BallType);
        _speed = inParam.SpeedMs;
        _baseTrack = _start;
        // The end test in UpdatePitchMove finishes once z reaches the end z, so the pitch travels
        // toward larger z. For a start z of 0 and an end z of 18, this is 18.
        _totalDistance = (_end.z - _start.z);
        _finishedCallback = inFinishedCallback;
        _batterSwingTime = inParam.BatterSwingTime;
        _swingTriggered = false;
        _isStrike = inParam.IsStrike;
        // With a start y of 2 and an end y of 0.8 this is 1.2. An OffsetY curve value of 1 keeps
        // the ball at start height, and 0 puts it at end height.
        _offsetY = _start.y - _end.y;
        
        Status = eStatus.PitchMove;
        GameManager.Instance.SendMessage("BallPitchStart");
    }

    /// <summary>
    /// Example: after the ball covers 9 of 18 units of z, curTime is 0.5. If OffsetX(0.5) is 0.4
    /// and MaxOffsetX is 0.3, the ball is shifted 0.12 in x.
    /// </summary>
    private void UpdatePitchMove()
    {
        _baseTrack = Vector3.MoveTowards(_baseTrack, _end, _speed * Time.deltaTime);
        float moveDis = _baseTrack.z - _start.z;
        float curTime = Mathf.Clamp(moveDis / _totalDistance, 0, 1);
        
        float offset = _curTrack.OffsetX.Evaluate(curTime) * _curTrack.MaxOffsetX;
        _offsetTrack = _baseTrack;
        _offsetTrack.x += offset;
        // The straight line's y is discarded here; the height comes only from the end height plus
        // the scaled vertical curve.
        _offsetTrack.y = _end.y + _offsetY * _curTrack.OffsetY.Evaluate(curTime);
        transform.position = _offsetTrack;
        
        // Time left at constant speed. A 3-unit gap at 30 m/s gives 0.1 s, so with a
        // BatterSwingTime of 0.2 the swing fires on this step.
        float timeRemaining = Mathf.Abs(_end.z - transform.position.z) / _speed;
        // _swingTriggered limits the swing event and its sound to one per Run.
        if (_swingTriggered == false && timeRemaining <= _batterSwingTime)
        {
            _swingTriggered = true;
            GameManager.Instance.SendMessage("BatterSwingTriggered");
            
            AudioPlayer player = GameManager.GetFramework<AudioPlayer>();
            if (_isStrike)
            {
                player.PlayAudio(0, GameDefine.SOUND_SWING);
            }
            else
            {
                player.PlayAudio(0, GameDefine.SOUND_BALL_HIT);
            }
        }
        
        // Only x and y were changed, so this z equals the base z. MoveTowards never overshoots
        // _end, so the 0.01 tolerance is reached.
        if (_end.z - _offsetTrack.z <= 0.01f)
        {
            PitchMoveEnd();
        } 
    }
    
    private void PitchMoveEnd()
    {
        GameManager.Instance.SendMessage("BallPitchEnd");
        if (_isStrike)
        {
            GameManager.GetFramework<AudioPlayer>().PlayAudio(0, GameDefine.SOUND_GLOVE_CATCH);
            Stop();
        }
        else
        {  
            SetFlyout();
        }    
    }

    /// <summary>
    /// Rotating (0,0,-1) by a positive X angle between 20 and 45 degrees tilts it upward while it
    /// still heads toward -z. The integer Y range gives whole-degree yaw from -45 to 44. The target
    /// is 50 units along that direction.
    /// </summary>
    public void SetFlyout()
    {
        Debug.Log("BallTrack Flyout");
        
        GameManager.Instance.SendMessage("BallFlyoutStart");
        
        Vector3 v = new Vector3(0, 0, -1);
        v = Quaternion.Euler(UnityEngine.Random.Range(20f, 45f), UnityEngine.Random.Range(-45, 45), 0) * v;
        _flyoutPosition = transform.position + v.normalized * 50;
        Status = eStatus.Flyout;
    }

    private void UpdateFlyout()
    {
        Vector3 newPos = Vector3.MoveTowards(transform.position, _flyoutPosition, FlyoutSpeed * Time.deltaTime);
        transform.position = newPos;
        // MoveTowards returns the target exactly once it is within one step, so exact equality
        // ends the flyout.
        if (newPos == _flyoutPosition)
        {
            GameManager.Instance.SendMessage("BallFlyoutEnd");
            Stop();
        }
    }

    private void Stop()
    {
        Debug.Log("BallTrack Stop");
        // Any status other than PitchMove or Flyout stops both movement and spin in FixedUpdate.
        Status = eStatus.Stop;
        // Cleared before the call, so the callback runs at most once per Run and a Run started
        // from it keeps its own callback.
        Action finishedCallback = _finishedCallback;
        _finishedCallback = null;
        if (finishedCallback != null)
        {
            finishedCallback();
        }
    }
    
    /// <summary>
    /// _ballRotate is in degrees per second around local axes, and applies only after BallRotate
    /// has enabled it.
    /// </summary>
    private void UpdateBallRotate()
    {
        if (_isBallRotate)
        {
            Vector3 curr = _ballRotate * Time.deltaTime;
            BallMesh.transform.Rotate(curr, Space.Self);
        }
    }
    
    /// <summary>
    /// Separate from Run: sets the pitch type's starting orientation and spin rate, and callers
    /// invoke it on their own.
    /// </summary>
    public void BallRotate(int inBallType)
    {
        TrackData data = GetTrackData(inBallType);
        Debug.Log("BallRoate");
        BallMesh.transform.localEulerAngles = data.DefaultRotation;
        _isBallRotate = true;
        _ballRotate = data.UpdateRotation;
    }
    
    /// <summary>
    /// A missing or null entry returns a new default TrackData, so callers never get null and no
    /// warning is logged.
    /// </summary>
    public TrackData GetTrackData(int inBallType)
    {
        if (TrackDatas != null && TrackDatas.Length > inBallType)
        {
            TrackData data = TrackDatas[inBallType];
            if (data != null)
            {
                return data;
            }
        }
        return new TrackData();
    }
    
    private Vector3 _flyoutPosition = Vector3.zero;
        
    #endregion

    #endregion

    /// <summary>
    /// In the editor, shows the pitch target in green and the end in red during a pitch. Otherwise
    /// it shows, in blue, the end for the current BallType at the StrikeZone found in the scene.
    /// </summary>
    void OnDrawGizmos()
    {
        if (Status == eStatus.PitchMove)
        {
            Gizmos.color = Color.green;
            Gizmos.DrawSphere(_pitchTarget, 0.1f);
            Gizmos.color = Color.red;
            Gizmos.DrawSphere(_end, 0.1f);
        }
        else
        {
            StrikeZone zone = GameObject.FindObjectOfType<StrikeZone>();
            if (zone != null)
            {
                Gizmos.color = Color.blue;
                Gizmos.DrawSphere(GetEndPos(zone.transform.position, BallType), 0.1f);
            }
        }
    }
}
