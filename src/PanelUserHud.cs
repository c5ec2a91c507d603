/*
 * Shows the player's name and localized best score, refreshing on show, on UserManager update
 * events and on language changes, and offers extra points for watching an ad after a confirmation.
 */
using UnityEngine;
using SyreVik.Localization;
using SyreVik.Framework;
using SyreVik.UI;
using SyreVik.Ads;

public class PanelUserHud : UIBasePanel
{
	public const string NAME ="Main/PanelUserHud";
	public Dynamic3DText NameLabel;
	public tk2dTextMesh BestScoreLabel;
	public GameObject AddPointsButton;

	void Awake()
	{	
		ObjectEventControl.Instance.OnUpdataEvent += OnUserUpdate;
		
		WelviraLocalizeObject localizeObj = BestScoreLabel.GetComponent<WelviraLocalizeObject>();
        // Rebuilding on a language change re-localizes the default name and the best-score text.
        localizeObj.OnLanguageChangedCB = OnLanguageChanged;
	}

	void OnDestroy()
	{
		ObjectEventControl.Instance.OnUpdataEvent -= OnUserUpdate;
	}
	
	void OnUserUpdate(object inSender ,object inData)
	{
		if(GameManager.GetFramework<UserManager>().Equals(inSender))
		{
			UpdateUserData();
		}
	}

	protected override void OnShow(object data)
	{
		UpdateUserData();
	}
	
	void UpdateUserData()
	{

		UserManager usrMgr = GameManager.GetFramework<UserManager>();
		string name = usrMgr.Name;
		if(name.Equals(string.Empty))
		{
			name = DefaultName();
		}
		NameLabel.Text = name;
		
		// The localized BEST_RECORD text serves as a format string whose first placeholder
		// receives HighScore.
		string bestScoreLocText = string.Format(WelviraLocalization.Localize("BEST_RECORD"),usrMgr.HighScore);
        UICommon.SetLabel(BestScoreLabel, bestScoreLocText);
	}
	
	string DefaultName()
	{
		return WelviraLocalization.Localize("DEFAULT_PLAYER_NAME");
	}


	void OnAddPointsClicked()
	{
		// The null argument is the cancel action; only confirming shows the ad and sets the hide
		// delegate.
		ConfirmWindow.ShowWithMsg(WelviraLocalization.Localize("CONFIRM_WATCH_AD")
		                          , ()=>{
			UnityAdsHelper.Show();
			// The reward is added when the video ends.
			UnityAds.setHideDelegate(OnUnityAdsVideoHide);
		},null);
	}

	void OnUnityAdsVideoHide()
	{
		// Adds the reward each time the hide delegate fires.
		GameManager.GetFramework<UserManager>().Point += GameDefine.AD_POINTS_REWARD;
	}
	
	//Localization call back
	void OnLanguageChanged()
	{
		UpdateUserData();
	}
}
