/*
 * Main menu panel: shows the signed-in user's profile picture, refreshes it on UserManager update
 * events, and routes buttons to scene changes, the ad wall, the tutorial, Facebook login or app
 * request, and a ranking toggle.
 */
using UnityEngine;
using SyreVik.UI;
using SyreVik.Framework;

public class PanelMainMenu : UIBasePanel
{
	public const string NAME ="Main/PanelMainMenu";
	
	public tk2dUIItem FBButton;
	public tk2dSpriteFromTexture FBPicture;

	// Use this for initialization
	void Start ()
	{
		// Paired with the removal in OnDestroy so the shared event stops calling this panel after
		// it is destroyed.
		ObjectEventControl.Instance.OnUpdataEvent += OnUserDataUpdataEvent;	
		
		RefreshUIInfo();
	}

	void OnDestroy()
	{
		ObjectEventControl.Instance.OnUpdataEvent -= OnUserDataUpdataEvent;
	}
	
	void OnUserDataUpdataEvent (object inSender, object inData)
	{
		// Only updates raised by UserManager itself, compared by reference, refresh the picture.
		if(inSender != GameManager.GetFramework<UserManager>())
			return;

		RefreshUIInfo();
	}
	
	void RefreshUIInfo ()
	{
		Texture2D picture = GameManager.GetFramework<UserManager>().FBPicture;
		// With no picture yet the sprite is left untouched and keeps whatever active state it had.
		if(picture == null)
			return;
		FBPicture.gameObject.SetActive(true);

		FBPicture.texture = picture;
		FBPicture.ForceBuild();

		FBPicture.transform.localScale =new Vector3(1.4f,1.4f,1f);

	}
	
	void OnBackClicked()
	{
		EntryPointHelper.SendEvent(EntryEvent.UI_GO_NEXT_SCENE,"TitleScene");
	}
	
	void OnMoreGameClicked()
	{
		Debug.Log("show promotion wall");
		MoreGamesHelper.Show();
	}
	
	
	void OnHelpClicked()
	{
		PanelTutorial.ShowMe(null);
	}
	
	void OnFBClicked()
	{
        if (!FB.IsLoggedIn)
        {
            GameManager.GetFramework<UserManager>().LoginFB(() =>
            {

            });
        }
        else
            FB.AppRequest("一球入魂 好遊戲不玩嗎", null, null, null, null, string.Empty, "一球入魂", inFBResult =>
            {
                Debug.Log("Request Err:" + inFBResult.Error);
                Debug.Log("Request Text:" + inFBResult.Text);
            });
	}
	
	void OnRanking()
	{
// Toggles the two panels: ranking opens centred while the stage list hides, and a second click
// reverses it.
if(!GameManager.GetFramework<UIManager>().IsPanelOpen(RankingUI.NAME))
	{


		OpenPanel(RankingUI.NAME,"AnchorCenter");
		HidePanel(PanelStageList.NAME);
	}
	else
	{

			OpenPanel(PanelStageList.NAME,"AnchorTop");
		HidePanel(RankingUI.NAME);
	}
	}
}
