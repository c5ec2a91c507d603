/*
 * Sets up the title scene. OnAwake initializes the analytics, ad and cross-promotion helpers and
 * requests a bottom banner. Start fetches ServerPushManager and UserManager from GameManager, may
 * load the login ad, sets the local notification, shows the title panels and hooks the Android
 * back button. Leaving the scene fades the music and, when ExitTransition is set, plays it before
 * GoNextScene.
 */
using UnityEngine;
using SyreVik.Framework;
using SyreVik.Transition;
using SyreVik.UI;
using SyreVik.CrossPromotion;
using SyreVik.Localization;
using SyreVik.Ads;
using SyreVik.Analysis;
using GoogleMobileAds.Api;
using ChartboostSDK;

public class TitleSceneEntryPoint : BaseEntryPoint {

    public BaseTransition ExitTransition;

    protected override void OnAwake()
    {
        FlurryHelper.Init();
        
        IMobileAdsHelper.Init();
        
        Chartboost.cacheInterstitial(CBLocation.Default);
        
        MoreGamesHelper.Init();

        WelviraAdMobManager.RequestAdBanner(AdPosition.Bottom);
    }

    // Use this for initialization
    private void Start()
    {
        SyreVik.Framework.GameManager.GetFramework<ServerPushManager>();
        SyreVik.Framework.GameManager.GetFramework<UserManager>();
        
        // The login ad loads only when it has not been fetched already and the panel reports it is
        // needed. The asset bundle coroutine starts after the settings arrive and runs on this
        // component.
        if (!WelviraCrossPromotion.sIsLoginAdGet && LoginAdPanel.CheckNeedLoginAD())		
        {
            WelviraCrossPromotion.GetLoginSetting(CrossPromotionSettings.AppName, (AdDataSetting inSetting) =>
            {
                StartCoroutine(WelviraCrossPromotion.LoadLoginADAssetBundle());
            });
        }
        
        InitLocalNotification();
        
        InitUI();
        RegisterBackButton();
    }

    private void InitUI()
    {
        // Each panel is placed under the named anchor.
        GameManager.GetFramework<UIManager>().ShowPanel("PanelAdBanner", "AnchorBottom");
        GameManager.GetFramework<UIManager>().ShowPanel("Title/PanelTitleMenu", "AnchorBottom");
        GameManager.GetFramework<UIManager>().ShowPanel("Main/PanelUserHud", "AnchorTop");
    }
    
    private void InitLocalNotification()
    {
        LocalNotificationManager.NotificationInstance.RegularNotificationTime = GameDefine.NOTIFICATION_TIME;
        LocalNotificationManager.NotificationInstance.RegularNotificationMsg = WelviraLocalization.Localize("LOCAL_NOTIFICATION_MSG");
    }

    protected override void OnGoToNextScene(string nextScene)
    {
        GameManager.GetFramework<AudioPlayer>().FadeOutMusic();
        
        if (ExitTransition != null)
        {
            ExitTransition.Exit(() => {
                GoNextScene();
            });
        }
        else
        {
            GoNextScene();
        }
    }

    private void RegisterBackButton()
    {
        AndroidBackButtonListener listener = new AndroidBackButtonListener();
        listener.Self = this;
        listener.OnBackClicked = OnBackButtonClicked;
        AndroidBackButtonManager.Instance.AddListener(listener);
    }

    private void OnBackButtonClicked()
    {
        // Confirming quits the application; cancelling registers the back-button listener again.
        ConfirmWindow.ShowWithMsg(WelviraLocalization.Localize("CONFIRM_QUIT_GAME"), () =>
            {
                Application.Quit();
            }, () =>
            {
                RegisterBackButton();
            }
        );
    }
}
