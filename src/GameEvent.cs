/// <summary>
/// String keys for game-wide messages, passed to GameManager.Instance.SendMessage and
/// RegisterEvent, with each constant's value equal to its own name. The panels send their own Show
/// and Hide keys. Pitcher sends JoystickShow, JoystickPressDown, JoystickPressRelease, PitchStart,
/// and PitchEnd with a PitchResult attached. PanelPauseMenu sends NewGame, and PanelGameHud listens
/// for LevelUpdated and ScoreUpdated, expecting a boxed int. Because the keys are plain strings, a
/// sender and a listener only meet if they use the same text, so using these constants rather than
/// retyped literals keeps the two sides in step.
/// </summary>
public class GameEvent
{
    public const string PitchStart = "PitchStart";
    public const string PitchEnd = "PitchEnd";
    public const string BallPitchStart = "BallPitchStart";
    public const string BallPitchEnd = "BallPitchEnd";
    public const string BallFlyoutStart = "BallFlyoutStart";
    public const string BallFlyoutEnd = "BallFlyoutEnd";

    public const string BatterSwing = "BatterSwing";
    public const string BatterSwingEnd = "BatterSwingEnd";
    public const string BatterSwingHitted = "BatterSwingHitted";

    public const string NewGame = "NewGame";
    public const string ResetGame = "ResetGame";
    public const string GameResetDone = "GameResetDone";

    public const string JoystickShow= "JoystickShow";
    public const string JoystickPressDown= "JoystickPressDown";
    public const string JoystickPressRelease= "JoystickPressRelease";

    public const string PitchResultShow= "PitchResultShow";
    public const string PitchResultHide = "PitchResultHide";
    public const string PitchResultHideStart = "PitchResultHideStart";

    public const string TimerStart = "TimerStart";
    public const string TimerEnd = "TimerEnd";

    public const string PanelNameBoardShow = "PanelNameBoardShow";
    public const string PanelNameBoardHide= "PanelNameBoardHide";

    public const string PanelHitoutShow = "PanelHitoutShow";
    public const string PanelHitoutHide = "PanelHitoutHide";

    public const string PanelCongratulationsShow = "PanelCongratulationsShow";
    public const string PanelCongratulationsHide = "PanelCongratulationsHide";

    public const string PanelScoreShow = "PanelScoreShow";
    public const string PanelScoreHide = "PanelScoreHide";

    public const string LevelUpdated = "LevelUpdated";
    public const string ScoreUpdated = "ScoreUpdated";
    public const string SetEnemy = "SetEnemy";
    public const string BatterSwingTriggered = "BatterSwingTriggered";

}
