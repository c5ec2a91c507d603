/*
 * A centred panel that broadcasts PanelHitoutShow, stops the music and plays "fail" when shown,
 * then broadcasts PanelHitoutHide when hidden. It has a static ShowMe but no matching static
 * close.
 */
using UnityEngine;

using SyreVik.UI;
using SyreVik.Framework;
using SyreVik.Util;

public class PanelHitout : UIBasePanel
{
    public const string NAME = "Game/PanelHitout";

    public Animator TheAnimator;

    protected override void OnShow(object data)
    {
        GameManager.Instance.SendMessage(GameEvent.PanelHitoutShow);
        GameManager.GetFramework<AudioPlayer>().StopMusic();
        GameManager.GetFramework<AudioPlayer>().PlayAudio("fail");
    }

    protected override void OnHide()
    {
        GameManager.Instance.SendMessage(GameEvent.PanelHitoutHide);
    }

    public static void ShowMe()
    {
        GameManager.GetFramework<UIManager>().ShowPanel(NAME, "AnchorCenter");
    }
}
