/*
 * Drives the title screen: it shows the user's profile picture once the user manager has one, and
 * routes button handlers to a scene change, panels, language switching and social requests. It
 * subscribes to the shared update event in Start and unsubscribes in OnDestroy, so only updates
 * from the user manager refresh the picture.
 */
using UnityEngine;
using SyreVik.Framework;
using SyreVik.UI;

public class PanelTitleMenu : UIBasePanel
{
  public const string NAME = "Title/PanelTitleMenu";

  public tk2dUIItem FBButton;
  public tk2dSpriteFromTexture FBPicture;

  private bool mIsStartClicked = false;

  // Use this for initialization
  void Start()
  {
    // Subscribing before the first refresh means a picture that arrives later still reaches
    // RefreshUIInfo.
    ObjectEventControl.Instance.OnUpdataEvent += OnUserDataUpdataEvent;

    RefreshUIInfo();
  }

  void OnDestroy()
  {
    ObjectEventControl.Instance.OnUpdataEvent -= OnUserDataUpdataEvent;
  }

  void OnStartClicked()
  {
    // The flag is set after sending, so repeated clicks request the scene change only once.
    if (mIsStartClicked)
      return;

    EntryPointHelper.SendEvent(EntryEvent.UI_GO_NEXT_SCENE, "GameScene");
    mIsStartClicked = true;
  }

  void OnUserDataUpdataEvent(object inSender, object inData)
  {
    if (inSender != GameManager.GetFramework<UserManager>())
      return;

    RefreshUIInfo();
  }

  void RefreshUIInfo()
  {
    Texture2D tex = GameManager.GetFramework<UserManager>().FBPicture;
    // With no picture yet the sprite is left as it is, and a later update event retries.
    if (tex == null)
      return;

    FBPicture.gameObject.SetActive(true);
    FBPicture.texture = tex;
    FBPicture.ForceBuild();
    FBPicture.transform.localScale = new Vector3(1.4f, 1.4f, 1.0f);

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
    // When not logged in, a click only starts login with an empty callback, so the request needs
    // another click.
    if (!FB.IsLoggedIn)
    {
      GameManager.GetFramework<UserManager>().LoginFB(() =>
      {
      });
    }
    else
    {
      FB.AppRequest("一球入魂 好遊戲不玩嗎", null, null, null, null, string.Empty, "一球入魂", delegate (FBResult inFBResult)
      {
        Debug.Log("Request Err:" + inFBResult.Error);
        Debug.Log("Request Text:" + inFBResult.Text);
      });
    }
  }

  void OnLanguageClicked()
  {
    SyreVik.Localization.WelviraLocalization.instance.ChangeToNextLanguage();
  }

  void OnCreditClicked()
  {
    this.OpenPanel("Main/PanelCredit", "AnchorCenter");
  }

  void OnRanking()
  {
    // Toggles the ranking panel: opens it if closed, hides it if open.
    if (!SyreVik.Framework.GameManager.GetFramework<SyreVik.UI.UIManager>().IsPanelOpen("Ranking/RankingUI"))
    {
      OpenPanel("Ranking/RankingUI", "AnchorCenter");
    }
    else
    {
      HidePanel("Ranking/RankingUI");
    }
  }
}
