using UnityEngine;

/// <summary>
/// A simple joystick component for touch controls
/// Attach to the Joystick prefab to get a working on-screen joystick
/// </summary>
public class Joystick : MonoBehaviour
{
    #region Editor Inputs
    public Camera MyCamera;
    /// <summary>
    /// The joystick background
    /// </summary>
    public tk2dSprite JoystickBackground = null;

    /// <summary>
    /// The joystick's button
    /// </summary>
    public tk2dSprite JoystickButton = null;

    //Controll enable or not
    public bool Enable = false;
    #endregion

    #region Public Events

    /// <summary>
    /// Occurs when joystick is released.
    /// Event originates from Joystick.cs script attached to the Joystick Background.
    /// </summary>
    public event System.Action<Joystick> EventOnPressRelease;

    /// <summary>
    /// Occurs when joystick is pressed.
    /// Event originates from Joystick.cs script attached to the Joystick Background.
    /// </summary>
    public event System.Action<Joystick> EventOnPressDown;

    #endregion

    #region Public Properties
    /// <summary>
    /// Gets the direction the button is held.
    /// This is a normalized Vector3. On X and Y.
    /// </summary>
    /// <value>The direction.</value>
    public Vector3 Direction
    {
        get { return _direction; }
    }

    /// <summary>
    /// Gets the intensity the button is held (not normalized).
    /// This a a float from 0 to the button's collider's half width.
    /// </summary>
    /// <value>The value.</value>
    public float Value
    {
        get { return _value; }
    }

    /// <summary>
    /// Gets the intensity the button is held (normalized).
    /// This float ranges from 0 to 1.
    /// </summary>
    /// <value>The value normalized.</value>
    public float ValueNormalized
    {
        get { return _valueNormalized; }
    }

    /// <summary>
    /// The touchable radius. 
    /// This is half of the width of the bounds of the Joystick's collider. 
    /// </summary>
    /// <value>The radius.</value>
    public float TouchRadius
    {
        get { return _touchRadius; }
    }

    /// <summary>
    /// Gets the button's world position
    /// </summary>
    /// <value>The button's world position.</value>
    public Vector3 ButtonWorldPos
    {
        get { return _boundPos; }
    }

    /// <summary>
    /// Gets the button's local position
    /// </summary>
    /// <value>The button's local position.</value>
    public Vector3 ButtonLocalPos
    {
        get { return _direction * Value; }
    }

    /// <summary>
    /// The positive that the joystick occupies, when neutral.
    /// </summary>
    /// <value>The position of the Joystick's origin.</value>
    public Vector3 ZeroPos
    {
        get { return JoystickBackground.transform.position; }
    }
    #endregion

    #region Private Intermediate Variables for faster access

    //touch state
    private bool _isPressed = false;

    //joystick properties
    private float _value = 0f;
    private float _valueNormalized = 0f;

    //touch positions
    private Vector3 _touchWorldPos = Vector3.zero;
    private Vector3 _boundPos = Vector3.zero;
    private Vector2 _touchScreenPos = Vector2.zero;

    //joystick propertis
    private Vector3 _direction = Vector3.zero;
    /// <summary>
    /// This value is used when the background has no BoxCollider; ValueNormalized divides by it.
    /// </summary>
    private float _touchRadius = 1f;
    #endregion

    #region Unity functions
    /// <summary>
    /// Prints the current state of the joystick.
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
        return "Joystick:" +
            "\nDir:" + Direction +
            "\nValue:" + Value +
            "\nNormalized:" + ValueNormalized +
            "\nRadius:" + TouchRadius +
            "\nBtWorldPos:" + ButtonWorldPos +
            "\nBtLocalPos:" + ButtonLocalPos;
    }

    /// <summary>
    /// Initialize values and get references to available components.
    /// </summary>
    private void Start()
    {
        // Only the collider's X size is used, so the touch area counts as a circle even if the box
        // is not square.
        BoxCollider col = JoystickBackground.gameObject.GetComponent<BoxCollider>();
        if (col != null)
        {
            //assume perfect circle
            _touchRadius = col.size.x / 2;
        }
        else
        {
            Debug.LogWarning("JoystickBackground missing BoxCollider");
        }
    }

    /// <summary>
    /// Updates the joystick state while touched or reseting after released.
    /// </summary>
    private void FixedUpdate()
    {
        // While disabled, the button stays where it is; OnDisable recentres it.
        if (!Enable)
            return;

        //controll by single finger
        if (_isPressed)
        {

            // Only the first touch is read, and it must exist for as long as _isPressed is set.
            _touchScreenPos = Input.GetTouch(0).position;
            if (MyCamera == null)
            {
                Debug.LogWarning("Please assgin MyCamera");
                return;
            }

            // UpdateData drops Z, so only the x and y of this point matter.
            _touchWorldPos = MyCamera.ScreenToWorldPoint(new Vector3(_touchScreenPos.x,_touchScreenPos.y,0f));

            //update joystick data
            UpdateData(_touchWorldPos);
            // The button goes to the clamped point, not the raw touch, so it never leaves the
            // radius.
            SetButtonPos(_boundPos);
        }
        else
        {
            // When released, this gives value 0 and a zero direction, and the button is recentred
            // every tick.
            UpdateData(ZeroPos);
            SetButtonPos(ZeroPos);
        }
    }

 

    #endregion


    #region Control Callbacks

    /// <summary>
    /// User has pressed the joystick background.
    /// </summary>
    private void OnPressDown()
    {
        Debug.Log("Joystick on press down , enable = " + Enable);
        if (!Enable)
            return;

        // Enable is checked before the touch is read, so a disabled stick never records a press.
        _touchScreenPos = Input.GetTouch(0).position;
        Debug.Log("Joystick on press down " + _touchScreenPos);
        _isPressed = true;
        if (EventOnPressDown != null)
            EventOnPressDown(this);
    }

    /// <summary>
    /// Raises the press release event.
    /// </summary>
    private void OnPressRelease()
    {
        Debug.Log("Joystick on press release , enable = " + Enable);
        // A release counts only after a recorded press, so EventOnPressRelease always follows an
        // EventOnPressDown.
        if (!Enable || !_isPressed)
            return;

        Debug.Log("Joystick on press release");

        _isPressed = false;
        if (EventOnPressRelease != null)
            EventOnPressRelease(this);
    }
    #endregion

    #region Helper Functions
    private void UpdateData(Vector3 inPos)
    {
        // Distance is measured in XY only and capped at the radius. For example, with radius 2 and
        // a touch 3 units to the right, value is 2, normalized is 1, direction is (1,0,0) and the
        // bound is ZeroPos+(2,0,0).
        _value = Mathf.Clamp(Vector3.Distance(new Vector3(inPos.x,inPos.y,0)
                                              ,new Vector3(ZeroPos.x,ZeroPos.y,0)) , 0f, _touchRadius);
        _valueNormalized = _value / _touchRadius;

        // A touch exactly on the origin normalizes to a zero vector.
        _direction = new Vector3(inPos.x - ZeroPos.x, inPos.y - ZeroPos.y, 0).normalized;

        _boundPos = ZeroPos + _direction * _value;
    }

    private void SetButtonPos(Vector3 inPos)
    {
        Vector3 tmpPos = inPos;
        // The button keeps the background's depth; only x and y follow the touch.
        tmpPos.z = ZeroPos.z;

        JoystickButton.transform.position = tmpPos;
    }
    #endregion


    /// <summary>
    /// Enable and any press are cleared here, so after re-enabling the object, Enable must be set
    /// again before the stick responds, and it starts centred.
    /// </summary>
    void OnDisable()
    {
        Enable = false;
        _isPressed = false;
        UpdateData(ZeroPos);
        SetButtonPos(ZeroPos);
    }
}
