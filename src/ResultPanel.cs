/*
 * Result screen: Start shows the last level and score and records LastGameScore as LastScore,
 * first asking for a player name when none is stored. Buttons replay, share the high score to the
 * Facebook feed, toggle the ranking panel, return to the title scene or show the promotion ad.
 */
using UnityEngine;
using SyreVik.UI;
using SyreVik.Framework;
using SyreVik.Localization;



public class ResultPanel : UIBasePanel {


    public Dynamic3DText m_LevelLabel;
    public Dynamic3DText m_ScoreLabel;

	public static string NAME = "Result/ResultPanel";


	// Use this for initialization
	void Start () {

        m_LevelLabel.Text = GameManager.GetFramework<UserManager>().LastLevel.ToString();
        m_ScoreLabel.Text = GameManager.GetFramework<UserManager>().LastGameScore.ToString();


        // When the name must be asked, LastScore is set only inside the input callback, after any
        // non-empty name has been stored; an empty answer stores no name but still sets LastScore.
        if (string.IsNullOrEmpty(GameManager.GetFramework<UserManager>().Name))
        {
			string AskName = WelviraLocalization.instance.Get("ASK_NAME");
			InputMessageBox.ShowInputBox(AskName,
               (string inResult) =>{
				
				if(!string.IsNullOrEmpty(inResult))
				{
					Debug.Log("Get User Name is "+inResult);
					GameManager.GetFramework<UserManager>().Name = inResult;
				}
				GameManager.GetFramework<UserManager>().LastScore = GameManager.GetFramework<UserManager>().LastGameScore;
               });
		}
        else
        {
            GameManager.GetFramework<UserManager>().LastScore = GameManager.GetFramework<UserManager>().LastGameScore;
        }
    }

	protected override void OnShow(object data)
	{
	}

    void Replay()
    {
		EntryPointHelper.SendEvent(EntryEvent.UI_GO_NEXT_SCENE,"GameScene");
    }

    void OnFB()
    {
        if (!FB.IsLoggedIn)
        {
            GameManager.GetFramework<UserManager>().LoginFB(()=>
            {
                
            });
            // A logged-out click only starts the login; sharing needs another click.
            return;
        }
        string AppName = WelviraLocalization.Localize("APP_NAME");
        // The localized FB_FEED_MSG is a format string that receives HighScore as its first
        // argument.
        string msg = string.Format(WelviraLocalization.Localize("FB_FEED_MSG"), GameManager.GetFramework<UserManager>().HighScore);
		string url = "https://play.google.com/store/apps/details?id=com.syrevik.ProjectOneBall";

		FB.Feed(string.Empty,url,AppName, AppName, msg, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
    }

    void Ranking()
    {
        // Toggles only the ranking panel, leaving other panels as they are.
        if (!GameManager.GetFramework<UIManager>().IsPanelOpen(RankingUI.NAME))
        {
            OpenPanel(RankingUI.NAME, "AnchorCenter");
        }
        else
        {
            HidePanel(RankingUI.NAME);
        }
    }

    void BackToMain()
    {
		EntryPointHelper.SendEvent(EntryEvent.UI_GO_NEXT_SCENE,"TitleScene");


    }

	void OnMoreGames()
	{
        Debug.Log("OnMoreGames");
        MoreGamesHelper.Show();

        
	}
}
