/*
 * Runs one pitch as a state machine. ResetBall sets Ready, JoystickStart sets JoystickStart,
 * releasing the joystick sets JoystickEnd, Pitch sets Pitching, and the BallTrack completion
 * callback sets None. While in JoystickStart, FixedUpdate turns the joystick deflection into an
 * aim point (PitchTarget) and a shifted landing point (FinalTarget). Pitch freezes the
 * MovingTarget, judges a strike by whether FinalTarget lies inside it, and runs the BallTrack
 * toward PitchTarget. When the track finishes, it sends PitchEnd with a PitchResult.
 */
using UnityEngine;
using SyreVik.Framework;

public class Pitcher : MonoBehaviour
{
    /// <summary>
    /// 1000/3600; 144 km/h becomes 40 m/s.
    /// </summary>
    const float KmhToMs = 0.2777778f;

    public enum eStatus
    {
        None,
        Ready,
        JoystickStart,
        JoystickEnd,
        Pitching,
    }

    private int _curBallType;
    /// <summary>
    /// Set in ResetBall from the BallTrack for the current ball type; UpdateTarget and Pitch read
    /// it.
    /// </summary>
    private TrackData _curTrackData;

    public GameObject BallReference;

    public BallTrack BallTrackReference;

    // Swing Contorl

    public float BatterSwingTime;

    // Starting point
    public PitchPoint ThePitchPoint;
 
    // Check touch input for catch/hit
    public CatchPoint TheCatchPoint;

    // Target zone for evaluate ball is strike or ball 
    public StrikeZone TheStrikeZone;

    public Transform PitchTarget;
    public Transform FinalTarget;

    public MovingTarget TheMovingTarget;

    private eStatus _status;
    public eStatus Status { get { return _status; } }

    private bool _isStrike = true;

    public Joystick TheJoystick;
 
    void Awake()
    {
    }

    void OnDestroy()
    {
    }
     
    // Use this for initialization
    void Start()
    {
        // Handlers are attached in Start, so joystick events before Start are not forwarded.
        TheJoystick.EventOnPressDown += OnJoystickOnPressDown;
        TheJoystick.EventOnPressRelease += OnJoystickOnPressRelease;
    }

    void FixedUpdate()
    {
        if (_status == eStatus.JoystickStart)
        {
            UpdateTarget();
        }
    }

    /// <summary>
    /// Full deflection moves the aim by the zone's longer side from its centre. Clamping against
    /// the bounds minus EndOffset keeps FinalTarget, which is PitchTarget plus EndOffset, inside
    /// the zone. For example, with a zone spanning x -1..1 and EndOffset.x 0.3, PitchTarget.x stays
    /// within -1.3..0.7 and FinalTarget.x within -1..1.
    /// </summary>
    private void UpdateTarget()
    {
        Bounds b = TheStrikeZone.Bound;
        float scale = Mathf.Max(b.max.x - b.min.x, b.max.y - b.min.y);

        Vector3 destPos = TheJoystick.Direction  * TheJoystick.ValueNormalized * scale ;
        destPos = TheStrikeZone.gameObject.transform.position + destPos;

        destPos.x = Mathf.Clamp(destPos.x, b.min.x - _curTrackData.EndOffset.x,
            b.max.x - _curTrackData.EndOffset.x);

        destPos.y = Mathf.Clamp(destPos.y, b.min.y - _curTrackData.EndOffset.y,
            b.max.y - _curTrackData.EndOffset.y);

        PitchTarget.position = destPos;
        FinalTarget.position = PitchTarget.position + _curTrackData.EndOffset; 
    }

    /// <summary>
    /// Order matters: ResetBall must come first to load track data and set Ready, and JoystickStart
    /// must come last, because that state is what lets FixedUpdate aim.
    /// </summary>
    public void Reset(int inBallType, float inTargetScale, float inTargetSpeed)
    {
        ResetBall(inBallType);

        TheCatchPoint.Reset();

        TheMovingTarget.StartMove(inTargetScale, inTargetSpeed);
        JoystickStart();
    }

    public void ResetBall(int inBallType)
    {
        _curBallType = inBallType;
        // The joystick is shown but ignores input until JoystickStart enables it.
        TheJoystick.Enable = false;
        TheJoystick.gameObject.SetActive(true);

        PitchTarget.gameObject.SetActive(true);
        FinalTarget.gameObject.SetActive(true);
        PitchTarget.position = TheStrikeZone.transform.position;
        FinalTarget.position = PitchTarget.position;

        _curTrackData = BallTrackReference.GetTrackData(_curBallType);
        // With no track data for this ball type, FinalTarget stays at the zone centre.
        if (_curTrackData != null)
        {
            FinalTarget.position += _curTrackData.EndOffset;
        }
        BallTrackReference.gameObject.SetActive(false);

        GameManager.Instance.SendMessage(GameEvent.JoystickShow); 

        _status = eStatus.Ready;
    }

    public void Pitch()
    {
        // Calls outside the aiming states are ignored, which blocks a second pitch while one is in
        // flight.
        if (_status != eStatus.JoystickStart && _status != eStatus.JoystickEnd)
        {
            return;
        }
        TheJoystick.gameObject.SetActive(false);

        GameManager.Instance.SendMessage(GameEvent.PitchStart);
        // Freezing first means the hit test uses the target's position at the moment of the pitch.
        TheMovingTarget.MoveFinish();

        float distToCenter = 0f;
        // The strike is judged at FinalTarget, while the ball is aimed at PitchTarget.
        _isStrike = TheMovingTarget.IsHitTarget(FinalTarget.position, out distToCenter);
        TheCatchPoint.SetTarget(FinalTarget.position);

        // Drawn once, so the displayed speed and the ball's speed in m/s agree; 138.6 km/h gives
        // SpeedKmh 138 (the cast truncates) and SpeedMs about 38.5.
        float ballSpeedKmh = _curTrackData.RandomSpeed;

        BallTrackParam param = new BallTrackParam()
        {
            StartPos = ThePitchPoint.transform.position,
            TargetPos = PitchTarget.position,
            BallType = _curBallType,
            IsStrike = _isStrike,
            BatterSwingTime = BatterSwingTime,
            SpeedKmh = ballSpeedKmh,
            SpeedMs = ballSpeedKmh * KmhToMs,
        };


        PitchResult result = new PitchResult()
        {
            IsStrike = _isStrike,
            DistToCenter = distToCenter,
            TargetRadius = TheMovingTarget.ScaledRadius,
            SpeedKmh = (int)ballSpeedKmh,
            BallTypeName = SyreVik.Localization.WelviraLocalization.Localize("BALL_TYPE" + _curBallType)
        };

        BallTrackReference.gameObject.SetActive(true);
        BallTrackReference.transform.position = ThePitchPoint.transform.position;
        // The callback captures this result and sends it with PitchEnd when the track finishes; it
        // also hides both aim markers.
        BallTrackReference.Run(param, () =>
        {
            _status = eStatus.None;
            PitchTarget.gameObject.SetActive(false);
            FinalTarget.gameObject.SetActive(false);
            GameManager.Instance.SendMessage(GameEvent.PitchEnd, result);

        });
        _status = eStatus.Pitching;
    }

    public void JoystickStart()
    {
        TheJoystick.Enable = true;
        _status = eStatus.JoystickStart;
    }

    /// <summary>
    /// Forwarded in every state, unlike release.
    /// </summary>
    private void OnJoystickOnPressDown(Joystick inJoystick)
    { 
        GameManager.Instance.SendMessage(GameEvent.JoystickPressDown, inJoystick);
    }

    private void OnJoystickOnPressRelease(Joystick inJoystick)
    {
        // A release only counts while aiming; the joystick is then hidden so the aim can't change
        // before Pitch.
        if (_status == eStatus.JoystickStart)
        {
            _status = eStatus.JoystickEnd;
            GameManager.Instance.SendMessage(GameEvent.JoystickPressRelease, inJoystick);
            TheJoystick.gameObject.SetActive(false);
        }
    }
}
