/*
 * A countdown panel: on show, a 5-second AlarmTimer on this object updates the CountDown label
 * each tick, and the PanelFightAnimation panel is opened alongside it. OnHide closes that
 * companion panel. Win asks StageManager to advance the level or end the game, then hides this
 * panel, so both panels close together.
 */
using UnityEngine;

using SyreVik.UI;
using SyreVik.Framework;
using SyreVik.Util;

public class PanelFight : UIBasePanel
{
    public float BarMin = 500f;
    public float BarMax = 1000f;
    public float Speed = 30f;
    public float TapEffect = 10f;

    public tk2dTextMesh CountDown;

    private PanelFightAnimation mFightAnimation;

    protected override void OnShow(object data)
    {
        // The completion callback is empty, so reaching zero changes only the label.
        AlarmTimer.GetTimer(gameObject).StartTimer(5f, () =>
        {
        }, (time, totalTime) =>
        {
            // The {0:0} format rounds the remaining seconds, so 4.6 seconds left reads 5; the last
            // tick, a little past the total, reads 0 (not .NET's "-0").
            UICommon.SetLabel(CountDown, string.Format("{0:0}", Mathf.Max(0f, totalTime - time)));
        });
        // The cast requires the panel loaded under that path to be a PanelFightAnimation, or it
        // throws InvalidCastException.
        mFightAnimation = (PanelFightAnimation)GameManager.GetFramework<UIManager>().ShowPanel("Game/PanelFightAnimation", "AnchorCenter");
    }

    protected override void OnHide()
    {
        GameManager.GetFramework<UIManager>().HidePanel("Game/PanelFightAnimation");
    }

    private void Win(bool win)
    {
        if (win)
        {
            GameManager.GetFramework<StageManager>().NextLevel();
        }
        else
        {
            GameManager.GetFramework<StageManager>().GameOver();
        }

        // Hiding comes after the StageManager call, so OnHide also closes the animation panel.
        Hide();
    }

    private void OnTapped()
    {

    }
    void Update()
    {

    }
}
