/*
 * A pause overlay: showing it sets Time.timeScale to 0 and registers an Android back-button
 * listener that acts like Resume. Each exit sets the time scale back to 1 before hiding. Resume
 * only hides, Restart also sends NewGame, and Back to Menu asks the framework to load
 * "TitleScene".
 */
using UnityEngine;
using SyreVik.Util;
using SyreVik.UI;
using SyreVik.Framework;

public class PanelPauseMenu : UIBasePanel
{
    public const string NAME = "Game/PanelPauseMenu";

    protected override void OnAwake()
    {
    }

    protected override void OnShow(object data)
    {
        RegisterBackButton();
        // With a time scale of 0, Unity stops calling FixedUpdate, so the moving target and the
        // joystick aiming stop too.
        Time.timeScale = 0;
    }

    private void OnResume()
    {
        // Restored before hiding and before any follow-up message, so whatever runs next sees
        // normal time.
        Time.timeScale = 1;
        HidePanel(NAME);
    }

    private void OnRestart()
    {
        Time.timeScale = 1;
        HidePanel(NAME);
        GameManager.Instance.SendMessage(GameEvent.NewGame);
    }

    private void OnBackToMenu()
    {
        Time.timeScale = 1;
        HidePanel(NAME);
        SyreVik.Framework.EntryPointHelper.SendEvent(SyreVik.Framework.EntryEvent.UI_GO_NEXT_SCENE, "TitleScene");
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
        OnResume();
    }
}
