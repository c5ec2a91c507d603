/*
 * Sets up the result scene. It resets the time scale, starts ads, shows the banner and result
 * panel, and makes sure the "main" music plays. Ads come from a cross-promotion list, a Chartboost
 * interstitial shown after three seconds, a StartApp load and an i-mobile icon ad. Each Chartboost
 * handler unsubscribes itself after firing, and OnAfterDestroy removes any left. On leaving it
 * hides the icon ad, fades the music when going to GameScene, and runs the exit transition.
 */
using UnityEngine;

using SyreVik.Ads;
using SyreVik.Framework;
using SyreVik.UI;
using SyreVik.Util;
using SyreVik.CrossPromotion;
using SyreVik.Transition;

/// <summary>
/// The main entry point of the result scene.
/// </summary>
public class ResultSceneEntryPoint : BaseEntryPoint {
	public BaseTransition EnterTransition;
	public BaseTransition ExitTransition;

	/// <summary>
	/// Id of the icon ad; 0 means none has been created yet.
	/// </summary>
	private int mIMobileIconAdViewId = 0;

	private void Start()
	{
		// Resets time to normal speed in case an earlier scene left it changed.
		Time.timeScale = 1.0f;
		InitAds();

        if (EnterTransition != null)
        {
            // The transition gets an empty callback, so the UI below does not wait for it.
            EnterTransition.Enter(delegate() {
                            
                            });
        }

		InitUI ();
		// Stops the music only when another clip is playing, then asks for "main" with looping.
		if (GameManager.GetFramework<AudioPlayer>().PlayingMusicClipName != "main"){
			GameManager.GetFramework<AudioPlayer>().StopMusic();
		}
		GameManager.GetFramework<AudioPlayer>().PlayMusic("main", true);
	}

	private void InitAds(){
		ShowCrossPromotion ();

		AlarmTimer alarm = AlarmTimer.GetTimer (gameObject);
		// After three seconds the handlers are attached just before the interstitial is shown.
		alarm.StartTimer (3f, delegate (){
            ChartboostSDK.Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
			ChartboostSDK.Chartboost.didCloseInterstitial += didCloseInterstitial;
            ChartboostSDK.Chartboost.didClickInterstitial += didClickInterstitial;
            ChartboostSDK.Chartboost.didDisplayInterstitial += didDisplayInterstitial;

			ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
		});
				
		StartApp.StartAppWrapper.loadAd ();

		// An existing icon ad is hidden; otherwise a new one is created and its id is stored.
		if (mIMobileIconAdViewId != 0)
		{
			IMobileAdsHelper.SetAdVisible(mIMobileIconAdViewId, false);
		}
		else
		{
			mIMobileIconAdViewId = IMobileAdsHelper.ShowIconAd(0, 455, false);
		}
	}

    private void didFailToLoadInterstitial(ChartboostSDK.CBLocation location, ChartboostSDK.CBImpressionError error) {

		// Each handler removes itself after firing once, and OnAfterDestroy removes the rest, so
		// the handlers do not pile up on repeated visits.
		ChartboostSDK.Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;

		Debug.Log(string.Format("didFailToLoadInterstitial: {0} at location {1}", error, location));      
	}

    private void didClickInterstitial(ChartboostSDK.CBLocation location) {       
        Debug.Log("didClickInterstitial");

		ChartboostSDK.Chartboost.didClickInterstitial -= didClickInterstitial;
		// After a click or a close, a new interstitial is cached for the default location.
		ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
	}

    private void didDisplayInterstitial(ChartboostSDK.CBLocation location) {
        Debug.Log("didDisplayInterstitial");

		ChartboostSDK.Chartboost.didDisplayInterstitial -= didDisplayInterstitial;
		UIAdBoard.Hide ();
	}

    private void didCloseInterstitial(ChartboostSDK.CBLocation location) {
        Debug.Log("didCloseInterstitial");

		ChartboostSDK.Chartboost.didCloseInterstitial -= didCloseInterstitial;
		ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
	}

    private void ShowCrossPromotion()
    {
        // The first visit requests the list and waits for OnAdListReceived; later visits ask for
        // the next ad at once.
        if (!WelviraCrossPromotion.sIsAdListGet)
        {
            WelviraCrossPromotion.RequestAdList(CrossPromotionSettings.AppName);
            WelviraCrossPromotion.OnAdListReceived += OnAdListReceived;
        }
        else
        {
            OnAdListReceived();
        }
    }

	private void InitUI()
	{
		GameManager.GetFramework<UIManager>().ShowPanel("PanelAdBanner", "AnchorBottom");
		GameManager.GetFramework<UIManager>().ShowPanel(ResultPanel.NAME, "AnchorCenter");
	}

    private void OnAdListReceived()
    {
        StartCoroutine(WelviraCrossPromotion.RequestNextAd());
    }

	protected override void OnAfterDestroy()
	{
		// Handlers that have not fired leave the static events with the scene.
		ChartboostSDK.Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
		ChartboostSDK.Chartboost.didCloseInterstitial -= didCloseInterstitial;
		ChartboostSDK.Chartboost.didClickInterstitial -= didClickInterstitial;
		ChartboostSDK.Chartboost.didDisplayInterstitial -= didDisplayInterstitial;
		WelviraCrossPromotion.OnAdListReceived -= OnAdListReceived;
	}

	protected override void OnGoToNextScene (string nextScene)
	{
		if (mIMobileIconAdViewId != 0)
		{
			IMobileAdsHelper.SetAdVisible(mIMobileIconAdViewId, false);
		}

		// The music fades only on the way to GameScene, whose Start then plays its own track.
		if (nextScene == "GameScene")
		{
			GameManager.GetFramework<AudioPlayer>().FadeOutMusic();
		}
		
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
}
