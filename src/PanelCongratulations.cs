/*
 * A centred panel for the congratulations screen. On show it broadcasts PanelCongratulationsShow,
 * halves the music volume and plays "congrats"; on hide it broadcasts PanelCongratulationsHide.
 */
using UnityEngine;
using SyreVik.UI;
using SyreVik.Framework;
using SyreVik.Util;

public class PanelCongratulations : UIBasePanel
{
    public const string NAME = "Game/PanelCongratulations";

    protected override void OnShow(object data)
    {
        GameManager.Instance.SendMessage(GameEvent.PanelCongratulationsShow);
        // The volume is only lowered here; nothing in this panel raises it again.
        GameManager.GetFramework<AudioPlayer>().SetMusicVolume(0.5f);
        GameManager.GetFramework<AudioPlayer>().PlayAudio("congrats");
    }

    protected override void OnHide()
    {
        GameManager.Instance.SendMessage(GameEvent.PanelCongratulationsHide);
    }

    public static void ShowMe()
    {
        GameManager.GetFramework<UIManager>().ShowPanel(NAME, "AnchorCenter");
    }

    public static void HideMe()
    {
        GameManager.GetFramework<UIManager>().HidePanel(NAME);
    }
}
