/*
 * Shared constants: the local notification interval, an ad reward amount, and music and sound
 * names passed to AudioPlayer.
 */
using UnityEngine;

public class GameDefine
{
	/// <summary>
	/// Assigned to RegularNotificationTime in TitleSceneEntryPoint.
	/// </summary>
	public const int NOTIFICATION_TIME = 172800;
	
	public const int AD_POINTS_REWARD = 5;
	
	public const string BGM_MAIN = "main";
    public const string BGM_GAME = "game";
	
	public const string SOUND_LOGO = "logo";
    public const string SOUND_BALL_THROW = "ball_throw";
    /// <summary>
    /// The parentheses are part of the sound name.
    /// </summary>
    public const string SOUND_BALL_HIT = "ball_hit(wood)";
    public const string SOUND_GET_SCORE = "get_score";
    public const string SOUND_GLOVE_CATCH = "glove_catch";
    public const string SOUND_SWING = "swing";
    public const string SOUND_CONGRATS = "congrats";	
    public const string SOUND_FAIL = "fail";
}
