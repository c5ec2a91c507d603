using UnityEngine;

/// <summary>
/// Joystick debug info.
/// Shows the specifics of the joystick it's attached to.
/// </summary>
public class JoystickDebugInfo : MonoBehaviour 
{

	#region Inspector Variables
	/// <summary>
	/// The joystick attached.
	/// </summary>
	public Joystick TargetJoystick = null;
	#endregion

	#region Inspector Text Meshes
	/// <summary>
	/// The joystick value.
	/// </summary>
	public tk2dTextMesh TextValue = null;

	/// <summary>
	/// The joystick value normalized.
	/// </summary>
	public tk2dTextMesh TextNormalized = null;

	/// <summary>
	/// The local position of the button.
	/// </summary>
	public tk2dTextMesh TextLocalPos = null;

	/// <summary>
	/// The world position of the button.
	/// </summary>
	public tk2dTextMesh TextWorldPos = null;

	/// <summary>
	/// The direction the button is held
	/// </summary>
	public tk2dTextMesh TextDirection = null;
	#endregion

	#region Unity Functions
	/// <summary>
	/// just does what it's suppsed to do in Start();
	/// </summary>
	void Start()
	{// does nothing
	}

	/// <summary>
	/// Write the information in string formatting on update.
	/// </summary>
	void Update()
	{
		// The joystick and all five text meshes must be assigned. This runs per frame while the
		// joystick updates per physics step, so values may repeat across frames.
		TextValue.text = "Value:" + TargetJoystick.Value;
		TextNormalized.text = "Normaliezd:" + TargetJoystick.ValueNormalized;
		TextLocalPos.text = "LocalPos:" + TargetJoystick.ButtonLocalPos;
		TextWorldPos.text = "WorldPos:" + TargetJoystick.ButtonWorldPos;
		TextDirection.text = "Direction:" + TargetJoystick.Direction;
	}
	#endregion
}
