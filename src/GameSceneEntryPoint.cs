/*
 * Runs the batting game scene. OnAwake subscribes handlers to named GameManager events and to the
 * back button, and Start plays the optional enter transition, shows the HUD and music, and then
 * begins a game. Each level, ResetGame() advances Level and shows the stage's name board. That
 * panel's hide event calls ResetGame(StageInfo), which resets the pitcher and starts the
 * countdown. A joystick release or the end of the timer calls Pitch, and PitchEnd either scores a
 * strike and shows the result and score panels, whose hide moves to the next level, or shows the
 * hit-out panel, whose hide ends the game. isCutSceneShow and isUnityAdsShow decide whether the
 * pause menu may open.
 */
using UnityEngine;
using System.Collections;

using SyreVik.Framework;
using SyreVik.Util;
using SyreVik.UI;
using SyreVik.Localization;
using SyreVik.Ads;
using SyreVik.Transition;

/// <summary>
/// The main entry point of the game scene.
/// </summary>
public class GameSceneEntryPoint : BaseEntryPoint
{
    /// <summary>
    /// Countdown length in seconds, passed to PanelTimerBar.ShowMe each time a stage starts.
    /// </summary>
    private const float DefaultCountDownTime = 5f;
    /// <summary>
    /// Upper bound of the accuracy score a strike can earn before the time bonus; the lowest is
    /// DefaultMinGameScore.
    /// </summary>
    private const int DefaultMaxGameScore = 100;
    /// <summary>
    /// Added after clamping, so every strike earns at least 1 and, with a maximum of 100, the base
    /// score lies in 1..100.
    /// </summary>
    private const int DefaultMinGameScore = 1;

	/// <summary>
	/// Optional; when null, Start and OnGoToNextScene skip the transition and go on at once.
	/// </summary>
	public BaseTransition EnterTransition;
	public BaseTransition ExitTransition;

    private BatterData _batterData;
    /// <summary>
    /// Set to BatterData 1 at the end of Start, so it is null before that; stage resets use their
    /// own local batter data and do not change it.
    /// </summary>
    public BatterData CurrentBatterData
    {
        get { return _batterData; }
    }

    /// <summary>
    /// NewGame sets it to 0 and ResetGame(true) increments it before the stage lookup, so the first
    /// stage played is 1.
    /// </summary>
    public int Level;
    /// <summary>
    /// Sum of the strike scores in one run; NewGame clears it, and it is copied to
    /// UserManager.LastGameScore after each strike.
    /// </summary>
    public int Score;
    /// <summary>
    /// Set when the player accepts the ad offer, so a run gets at most one continue; only NewGame
    /// clears it.
    /// </summary>
    private bool isContinue = false;

	// The last press button timing from the timeline 0 ~ 100(%)
    private int _timerBonusPercent;

    // Pitch result. For temporary use
    private PitchResult _result;

    /// <summary>
    /// True while the hit-out or congratulations panel is up; the back button and app pause do not
    /// open the pause menu then.
    /// </summary>
    private bool isCutSceneShow = false;
    /// <summary>
    /// True from accepting the ad until OnUnityAdsVideoHide.
    /// </summary>
    private bool isUnityAdsShow = false;

    private Batter _batter;
	/// <summary>
	/// The batter reference.
	/// </summary>
	public Batter TheBatter
	{
		get
		{
			// Found lazily and cached; EndGame and OnAfterDestroy clear the cache, so the next
			// access searches the scene again. A null result is not cached, so every access
			// searches again until a Batter exists.
			return _batter ?? (_batter = FindObjectOfType<Batter>());
		}
	}

    private Pitcher _pitcher;
	/// <summary>
	/// The pitcher reference.
	/// </summary>
	public Pitcher ThePitcher
	{
		get
		{
			return _pitcher ?? (_pitcher = FindObjectOfType<Pitcher>());
		}
	}

	protected override void OnAwake()
	{
		UnityAdsHelper.Init();
		// Register events from PitchGameManager (or use the interface like IPitchGameManagerEventListener)
		GameManager.Instance.RegisterEvent("PitchStart", this, OnGameEventPitchStart);
		GameManager.Instance.RegisterEvent("PitchEnd", this, OnGameEventPitchEnd);
		GameManager.Instance.RegisterEvent("BallPitchStart", this, OnGameEventBallPitchStart);
		GameManager.Instance.RegisterEvent("BallPitchEnd", this, OnGameEventBallPitchEnd);
		GameManager.Instance.RegisterEvent("BallFlyoutStart", this, OnGameEventBallFlyoutStart);
		GameManager.Instance.RegisterEvent("BallFlyoutEnd", this, OnGameEventBallFlyoutEnd);
		GameManager.Instance.RegisterEvent("BatterSwing", this, OnGameEventBatterSwing);
		GameManager.Instance.RegisterEvent("BatterSwingEnd", this, OnGameEventBatterSwingEnd);
		GameManager.Instance.RegisterEvent("BatterSwingHitted", this, OnGameEventBatterSwingHitted);

		// Flow events that let other components start a new game or a given stage by sending a
		// message.
		GameManager.Instance.RegisterEvent("NewGame", this, OnGameEventNewGame);
		GameManager.Instance.RegisterEvent("ResetGame", this, OnGameEventResetGame);
		GameManager.Instance.RegisterEvent("GameResetDone", this, OnGameEventGameResetDone);

		// Register events from UI
		GameManager.Instance.RegisterEvent("JoystickShow", this, OnGameEventJoystickShow);
		GameManager.Instance.RegisterEvent("JoystickPressDown", this, OnGameEventJoystickPressDown);
		GameManager.Instance.RegisterEvent("JoystickPressRelease", this, OnGameEventJoystickPressRelease);
		GameManager.Instance.RegisterEvent("PitchResultShow", this, OnGameEventPitchResultShow);
		GameManager.Instance.RegisterEvent("PitchResultHide", this, OnGameEventPitchResultHide);
		GameManager.Instance.RegisterEvent("PitchResultHideStart", this, OnGameEventPitchResultHideStart);
		GameManager.Instance.RegisterEvent("TimerStart", this, OnGameEventTimerStart);
		GameManager.Instance.RegisterEvent("TimerEnd", this, OnGameEventTimerEnd);

		// The hide events of these panels drive the flow: the name board starts the stage, hit-out
		// ends the game as failed, congratulations ends it as all passed, and the score panel
		// moves to the next level.
		GameManager.Instance.RegisterEvent("PanelNameBoardShow", this, OnGameEventNameBoardShow);
		GameManager.Instance.RegisterEvent("PanelNameBoardHide", this, OnGameEventNameBoardHide);
		GameManager.Instance.RegisterEvent("PanelHitoutShow", this, OnGameEventPanelHitoutShow);
		GameManager.Instance.RegisterEvent("PanelHitoutHide", this, OnGameEventPanelHitoutHide);
		GameManager.Instance.RegisterEvent("PanelCongratulationsShow", this, OnGameEventPanelCongratulationsShow);
		GameManager.Instance.RegisterEvent("PanelCongratulationsHide", this, OnGameEventPanelCongratulationsHide);
		GameManager.Instance.RegisterEvent("PanelScoreShow", this, OnGameEventPanelScoreShow);
		GameManager.Instance.RegisterEvent("PanelScoreHide", this, OnGameEventPanelScoreHide);

		// Listens for the back button; the pause menu opens only when no cut scene or video ad is
		// showing.
		RegisterBackButton ();
	}

	/// <summary>
	/// Removes, for this object, every event name registered in OnAwake, so GameManager keeps no
	/// handlers of the destroyed scene; any event added in OnAwake needs a matching line here.
	/// </summary>
	protected override void OnAfterDestroy()
	{
		// Unregister events from PitchGameManager
		GameManager.Instance.UnRegisterEvent("PitchStart", this);
		GameManager.Instance.UnRegisterEvent("PitchEnd", this);
		GameManager.Instance.UnRegisterEvent("BallPitchStart", this);
		GameManager.Instance.UnRegisterEvent("BallPitchEnd", this);
		GameManager.Instance.UnRegisterEvent("BallFlyoutStart", this);
		GameManager.Instance.UnRegisterEvent("BallFlyoutEnd", this);
		GameManager.Instance.UnRegisterEvent("BatterSwing", this);
		GameManager.Instance.UnRegisterEvent("BatterSwingEnd", this);
		GameManager.Instance.UnRegisterEvent("BatterSwingHitted", this);

		GameManager.Instance.UnRegisterEvent("NewGame", this);
		GameManager.Instance.UnRegisterEvent("ResetGame", this);
		GameManager.Instance.UnRegisterEvent("GameResetDone", this);

		// Unregister events from UI
		GameManager.Instance.UnRegisterEvent("JoystickShow", this);
		GameManager.Instance.UnRegisterEvent("JoystickPressDown", this);
		GameManager.Instance.UnRegisterEvent("JoystickPressRelease", this);
		GameManager.Instance.UnRegisterEvent("PitchResultShow", this);
		GameManager.Instance.UnRegisterEvent("PitchResultHide", this);
		GameManager.Instance.UnRegisterEvent("PitchResultHideStart", this);
		GameManager.Instance.UnRegisterEvent("TimerStart", this);
		GameManager.Instance.UnRegisterEvent("TimerEnd", this);

		GameManager.Instance.UnRegisterEvent("PanelNameBoardShow", this);
		GameManager.Instance.UnRegisterEvent("PanelNameBoardHide", this);
		GameManager.Instance.UnRegisterEvent("PanelHitoutShow", this);
		GameManager.Instance.UnRegisterEvent("PanelHitoutHide", this);
		GameManager.Instance.UnRegisterEvent("PanelCongratulationsShow", this);
		GameManager.Instance.UnRegisterEvent("PanelCongratulationsHide", this);
		GameManager.Instance.UnRegisterEvent("PanelScoreShow", this);
		GameManager.Instance.UnRegisterEvent("PanelScoreHide", this);

		_batter = null;
		_pitcher = null;
	}

    #region Unity events

    /// <summary>
    /// Ad banner at the bottom, the game menu, and the HUD at the top.
    /// </summary>
    private void InitUI()
    {
		GameManager.GetFramework<UIManager>().ShowPanel("PanelAdBanner", "AnchorBottom");
        PanelGameMenu.ShowMe();
        GameManager.GetFramework<UIManager>().ShowPanel("Game/PanelGameHud", "AnchorTop");
    }

	private void RegisterBackButton(){
		// Each listener handles one press, so OnBackButtonClicked re-adds it each time, also
		// during cut scenes and ads.
		AndroidBackButtonListener listener = new AndroidBackButtonListener ();
		listener.Self = this;
		listener.OnBackClicked = OnBackButtonClicked;
		AndroidBackButtonManager.Instance.AddListener (listener);
	}

	/// <summary>
	/// Re-registers before anything else, so the next press is heard even when the pause menu is
	/// held back.
	/// </summary>
	private void OnBackButtonClicked(){
		RegisterBackButton ();
		if (!isCutSceneShow && !isUnityAdsShow) {
			GameManager.GetFramework<UIManager> ().ShowPanel ("Game/PanelPauseMenu", "AnchorCenter");
		}
	}

	/// <summary>
	/// The music fade starts at once and runs alongside the exit transition; the scene switches
	/// only from the transition's callback.
	/// </summary>
	protected override void OnGoToNextScene (string nextScene)
	{
		GameManager.GetFramework<AudioPlayer>().FadeOutMusic();
		if (ExitTransition != null)
		{
			ExitTransition.Exit(delegate() {
				GoNextScene();
			});
		}
		else
		{
			GoNextScene();			
		}
	}

	/// <summary>
	/// Only Init waits for the enter transition; the UI, music and batter data below are set up at
	/// once, so the HUD is visible while the transition plays.
	/// </summary>
	private void Start()
	{
		if (EnterTransition != null)
		{
			EnterTransition.Enter(delegate() {
				Init();
			});
		}
		else
		{
			Init();
		}

        // Init UI
        InitUI();

		GameManager.GetFramework<AudioPlayer>().StopMusic();
		GameManager.GetFramework<AudioPlayer>().PlayMusic("game", true);

        _batterData = BatterData.GetData(1);
	}

    public void Init()
    {
        // NewGame is handed to the tutorial panel, and it is called here only when ShowIfIsNewUser
        // returns false.
        if (!PanelTutorial.ShowIfIsNewUser(NewGame))
        {
            NewGame();
        }
    }

	private void Update()
	{
	}

	/// <summary>
	/// Called with true when the app is paused; it opens the pause menu under the same guard as the
	/// back button.
	/// </summary>
	private void OnApplicationPause(bool paused)
	{
		if (paused) {
			if (!isCutSceneShow && !isUnityAdsShow) {
				GameManager.GetFramework<UIManager> ().ShowPanel ("Game/PanelPauseMenu", "AnchorCenter");
			}
		}
	}

    /// <summary>
    /// Start the new game.
    /// </summary>
    public void NewGame()
    {
        // Starts at 0 because the ResetGame() call at the end increments it to 1.
        Level = 0;
        Score = 0;
        isContinue = false;
        // A restart from the pause menu drops the running countdown and any ball in flight, and
        // the HUD shows the score back at 0.
        PanelTimerBar.HideMe();
        ThePitcher.ResetBall(0);
        GameManager.Instance.SendMessage("ScoreUpdated", Score);
    	// The batter first takes the look of BatterData 0; ResetGame then replaces it with the
    	// batter of the stage.
    	TheBatter.Reset(BatterData.GetData(0).TextureName);

		// Saves a 0/0 snapshot, so the stored progress is reset before the first stage.
		UserManager user = GameManager.GetFramework<UserManager>();
		user.LastLevel = Level;
		user.LastGameScore = Score;
		ResetGame();
    }

    /// <summary>
    /// Resets the game.
    /// </summary>
    public void ResetGame(bool inNextLevel = true)
    {
        // Passing false replays the current level, which is how play resumes after the ad
        // continue.
        if(inNextLevel) Level++;

        // A null StageInfo means no stage exists past the last one; the congratulations panel's
        // hide event then ends the game with all passed.
        StageInfo stage = StageInfo.GetData(Level);

        if (stage == null)
        {
            //show Congratulation
            Debug.Log("Show PanelCongratulations");
            PanelGameMenu.HideMe();
            PanelCongratulations.ShowMe();

            return;
        }

        BatterData batterData = BatterData.GetData(stage.BatterId);
        TheBatter.Reset(batterData.TextureName);

        // The stage goes to the name board; its hide event passes it back to ResetGame(StageInfo),
        // which finishes the stage setup.
        GameManager.GetFramework<UIManager>().ShowPanel("Game/PanelNameBoard", "AnchorCenter", stage);
    }

    /// <summary>
    /// Resets the game by stage.
    /// </summary>
    /// <param name="inStageInfo">The stage info.</param>
    public void ResetGame(StageInfo inStageInfo)
    {
        if (inStageInfo == null)
        {
            Debug.LogWarning("Stage not found");
            return;
        }

        // The pitcher takes a random ball track type plus the target size and speed of the stage.
        ThePitcher.Reset(ThePitcher.BallTrackReference.RandomType, inStageInfo.TargetScale, inStageInfo.TargetSpeed);
        GameManager.Instance.SendMessage("LevelUpdated", Level);
        GameManager.Instance.SendMessage("GameResetDone");

        // Starts the countdown; if it runs out before a joystick release, TimerEnd throws the
        // pitch.
        PanelTimerBar.ShowMe(DefaultCountDownTime);
    }

    /// <summary>
    /// With inAllPass true it goes straight to the result scene. Otherwise it offers an ad once per
    /// run when one is available; accepting plays it and later replays the level, while declining
    /// or no offer goes to the results.
    /// </summary>
    public void EndGame(bool inAllPass)
    {         
        // Cached references are dropped so the next access searches the scene again.
        _pitcher = null;
        _batter = null;
        Debug.Log("End Game complete =" + inAllPass);
        if(inAllPass)
        {
            GoResult();
        }
        else
        {
            if(!isContinue && UnityAdsHelper.IsAdAvailable())
            {
                ConfirmWindow.ShowWithMsg(WelviraLocalization.Localize("CONFIRM_WATCH_AD"), delegate () {                             
                                //show UnityAds

                                UnityAdsHelper.Show();
                                // The hide callback clears the ad flag and resumes the same level.
                                UnityAds.setHideDelegate(OnUnityAdsVideoHide);
                                isUnityAdsShow = true;
                                isContinue = true;
                }, delegate() {
                                GoResult();
                });
            }
            else
            {
                GoResult();
            }
        }
    }

    /// <summary>
    /// Do Pitch.
    /// </summary>
    public void Pitch()
    {
        // Reads the property once, so the scene search runs at most once here.
        Pitcher thePitcher = ThePitcher;
        if (thePitcher != null)
        {
            thePitcher.Pitch();
        }
        else
        {
            Debug.LogWarning("Pitcher is null");
        }
    }
    #endregion

    #region UnityAds Callback

    /// <summary>
    /// After the ad: clears the flag, restarts the game music, unsubscribes, then after one second
    /// shows the menu and replays the failed level with ResetGame(false).
    /// </summary>
    private void OnUnityAdsVideoHide()
    {
        Debug.Log("OnUnityAdsVideoHide");

        isUnityAdsShow = false;
        GameManager.GetFramework<AudioPlayer>().StopMusic();
        GameManager.GetFramework<AudioPlayer>().PlayMusic("game", true);
        UnityAdsHelper.OnHideAd -= OnUnityAdsVideoHide;
        StartCoroutine(DelayResetGame(1f, false));
    }

    #endregion

    #region Private Method

    /// <summary>
    /// Go to Result Scene
    /// </summary>
    private void GoResult()
    {
        //show result
        EntryPointHelper.SendEvent(EntryEvent.UI_GO_NEXT_SCENE, "ResultScene");
    }

    /// <summary>
    /// The game menu is shown again because the hit-out panel hid it; the wait lets the ad close
    /// first.
    /// </summary>
    private IEnumerator DelayResetGame(float inSec, bool inIsNextLevel = true)
    {
        yield return new WaitForSeconds(inSec);
        PanelGameMenu.ShowMe();
        ResetGame(inIsNextLevel);
    }

    #endregion
	#region SyreVik.Framework.PitchGameManager events
	private void OnGameEventPitchStart(object data)
	{
        UnityEngine.Debug.Log("PitchGameManager.OnGameEventPitchStart.");
	}

	private void OnGameEventPitchEnd(object data)
	{
		// The event data must be a PitchResult; it is kept for the score panel shown later.
		_result = (PitchResult)data;

        UnityEngine.Debug.Log("PitchGameManager.OnGameEventPitchEnd.\n" + _result.ToString());
        // Stops the countdown whatever the result.
        PanelTimerBar.HideMe();
		// A miss hides the game menu and shows the hit-out panel, whose hide ends the game as
		// failed.
		if (!_result.IsStrike)
		{
            Debug.Log("PanelHitout.ShowMe");
            PanelGameMenu.HideMe();
            PanelHitout.ShowMe();
		}
		else
		{

            // score: [(1 - dist / target radius) * 100] * (1 + time bonus percent(%))

            UnityEngine.Debug.Log("Score\nResult:"+_result + "\nMaxScore:" + DefaultMaxGameScore + "\nMinScore:" + DefaultMinGameScore + "\nBaseScore:" + (int)(_result.DistToCenter / _result.TargetRadius * 99f));

            // Example: distance 0.25 and radius 1 give 0.75, so 75 is clamped to 0..99 and raised
            // to 76; distance 0 gives 100, clamped to 99, so 100; a distance past the radius goes
            // negative, so 0 plus 1 gives 1.
            float distPercent = 1.0f - (_result.DistToCenter / _result.TargetRadius);
            int baseScore = Mathf.Clamp((int)(distPercent * 100), 0, DefaultMaxGameScore - DefaultMinGameScore) + DefaultMinGameScore; //1~100

            // Example: a bonus of 40 with base 76 gives 1.4 × 76 = 106.4, and the cast cuts it to
            // 106.
            int bonusPercent = PanelTimerBar.Percent;
            int score2come = (int)((1 + bonusPercent / 100.0f) * baseScore);

            // Adds to the run total and fills in the result fields shown by the result and score
            // panels.
            Score += score2come;
            _result.Expertise = baseScore;
            _result.TimeBonusPercent = bonusPercent;
            _result.Score = score2come;

			UserManager user = GameManager.GetFramework<UserManager>();
			user.LastLevel = Level;
			user.LastGameScore = Score;
            // The result panel's show event refreshes the HUD score, its hide start shows
            // PanelScore, and the score panel's hide moves to the next level.
            GameManager.GetFramework<UIManager>().ShowPanel("Game/PanelPitchResult", "AnchorCenter", _result);
		}
	}

	private void OnGameEventBatterSwing(object data)
	{
		UnityEngine.Debug.Log(System.Reflection.MethodBase.GetCurrentMethod());
	}

	private void OnGameEventBatterSwingEnd(object data)
	{
		UnityEngine.Debug.Log(System.Reflection.MethodBase.GetCurrentMethod());
	}

	private void OnGameEventBatterSwingHitted(object data)
	{
		UnityEngine.Debug.Log(System.Reflection.MethodBase.GetCurrentMethod());
	}

	private void OnGameEventBallPitchStart(object data)
	{
		UnityEngine.Debug.Log(System.Reflection.MethodBase.GetCurrentMethod());
	}

	private void OnGameEventBallPitchEnd(object data)
	{
		UnityEngine.Debug.Log(System.Reflection.MethodBase.GetCurrentMethod());
	}

	private void OnGameEventBallFlyoutStart(object data)
	{
		UnityEngine.Debug.Log(System.Reflection.MethodBase.GetCurrentMethod());
	}

	private void OnGameEventBallFlyoutEnd(object data)
	{
		UnityEngine.Debug.Log(System.Reflection.MethodBase.GetCurrentMethod());
	}

	#endregion
	#region GameManager Events
	private void OnGameEventNewGame(object data)
	{
		NewGame();
	}

	private void OnGameEventResetGame(object data)
	{
		UnityEngine.Debug.Log(System.Reflection.MethodBase.GetCurrentMethod());
		StageInfo stage = (StageInfo)data;
		ResetGame(stage);
	}

	private void OnGameEventGameResetDone(object data)
	{
		UnityEngine.Debug.Log(System.Reflection.MethodBase.GetCurrentMethod());
	}

	#endregion
	#region UI Events
	private void OnGameEventJoystickShow(object data)
	{
		UnityEngine.Debug.Log(System.Reflection.MethodBase.GetCurrentMethod());
	}

	private void OnGameEventJoystickPressDown(object data)
	{
        Joystick joystick = (Joystick)data;
		UnityEngine.Debug.Log(System.Reflection.MethodBase.GetCurrentMethod());
		UnityEngine.Debug.Log(joystick.ToString());
	}

	private void OnGameEventJoystickPressRelease(object data)
	{
        Joystick joystick = (Joystick)data;
		UnityEngine.Debug.Log(System.Reflection.MethodBase.GetCurrentMethod());
		UnityEngine.Debug.Log(joystick.ToString());
        // A release stops the countdown and throws the pitch.
        _timerBonusPercent = PanelTimerBar.Pause();
        Pitch();
	}

	private void OnGameEventPitchResultShow(object data)
	{
		UnityEngine.Debug.Log(System.Reflection.MethodBase.GetCurrentMethod());
        // The HUD score changes only when the result panel appears, after PitchEnd has already
        // added the points.
        GameManager.Instance.SendMessage("ScoreUpdated", Score);
	}

	private void OnGameEventPitchResultHide(object data)
	{
		UnityEngine.Debug.Log(System.Reflection.MethodBase.GetCurrentMethod());
	}

	private void OnGameEventPitchResultHideStart(object data)
	{
		UnityEngine.Debug.Log(System.Reflection.MethodBase.GetCurrentMethod());

        // Shows the result stored by the last PitchEnd.
        PanelScore.ShowMe(_result);
	}

	private void OnGameEventTimerStart(object data)
	{
		UnityEngine.Debug.Log(System.Reflection.MethodBase.GetCurrentMethod());
	}

	private void OnGameEventTimerEnd(object data)
	{
		UnityEngine.Debug.Log(System.Reflection.MethodBase.GetCurrentMethod());
        // When the countdown runs out, the pitch is thrown without a joystick release.
        Pitch();
	}

	private void OnGameEventNameBoardShow(object data)
	{
		UnityEngine.Debug.Log(System.Reflection.MethodBase.GetCurrentMethod());
	}

	private void OnGameEventNameBoardHide(object data)
	{
		UnityEngine.Debug.Log(System.Reflection.MethodBase.GetCurrentMethod());
		StageInfo stage = (StageInfo)data;
		// The event data must be the StageInfo given to the name board; this starts that stage.
		ResetGame(stage);
	}

	private void OnGameEventPanelHitoutShow(object data)
	{
		UnityEngine.Debug.Log(System.Reflection.MethodBase.GetCurrentMethod());
        // Holds back the pause menu while the cut scene shows.
        isCutSceneShow = true;
	}

	private void OnGameEventPanelHitoutHide(object data)
	{
        isCutSceneShow = false;
		UnityEngine.Debug.Log(System.Reflection.MethodBase.GetCurrentMethod());
        // A miss ends the run on the failed path, which may offer the ad continue.
        EndGame(false);
	}

	private void OnGameEventPanelCongratulationsShow(object data)
	{
		UnityEngine.Debug.Log(System.Reflection.MethodBase.GetCurrentMethod());
        isCutSceneShow = true;
	}

	private void OnGameEventPanelCongratulationsHide(object data)
	{
        isCutSceneShow = false;
		UnityEngine.Debug.Log(System.Reflection.MethodBase.GetCurrentMethod());
        // Reached only after the last stage, so the run ends as all passed.
        EndGame(true);
	}

	private void OnGameEventPanelScoreShow(object data)
	{
		UnityEngine.Debug.Log(System.Reflection.MethodBase.GetCurrentMethod());
	}

	private void OnGameEventPanelScoreHide(object data)
	{
		UnityEngine.Debug.Log(System.Reflection.MethodBase.GetCurrentMethod());
        // The default argument is true, so the next level is loaded.
        ResetGame();
	}
	#endregion
}
