/*
 * Shows the upcoming stage: it expects a StageInfo as show data, looks up the batter to pick a
 * head sprite, and chooses the boss or normal background. It fills in the level and the localized
 * batter name, then broadcasts PanelNameBoardShow. On hide it sends PanelNameBoardHide with the
 * same StageInfo, so listeners learn which stage to start.
 */
using UnityEngine;

using SyreVik.UI;
using SyreVik.Framework;
using SyreVik.Util;
using SyreVik.Localization;

public class PanelNameBoard : UIBasePanel
{
    public const string NAME = "Game/PanelNameBoard";

    public tk2dSprite Bg;
    public tk2dSprite BgBoss;
    public tk2dSprite BossLight;
    public tk2dSprite Head;
    public tk2dSprite BossHead;
    public TextMesh Level;
    public TextMesh Name;
    private StageInfo _stageInfo;
    protected override void OnShow(object data)
    {
        // A null passes the cast and takes the early return, so no show message is sent; data of
        // another type throws InvalidCastException.
        _stageInfo = (StageInfo)data;
        if(_stageInfo == null)
        {
            Debug.LogWarning("StageInfo is null");
            return;
        }

        BatterData batterData = BatterData.GetData(_stageInfo.BatterId);
        // Only one background is active at a time, and the head goes on the sprite that belongs to
        // that background.
        if (_stageInfo.Boss)
        {
            BgBoss.gameObject.SetActive(true);
            Bg.gameObject.SetActive(false);
            BossHead.SetSprite(batterData.HeadName);
        }
        else
        {
            BgBoss.gameObject.SetActive(false);
            Bg.gameObject.SetActive(true);
            Head.SetSprite(batterData.HeadName);
        }

        Level.text = "Level " + _stageInfo.Level;
        // The key is built from the id, so BatterId 3 looks up "BATTER_NAME3".
        Name.text = WelviraLocalization.Localize("BATTER_NAME" + _stageInfo.BatterId);

        GameManager.Instance.SendMessage(GameEvent.PanelNameBoardShow);
    }

    protected override void OnHide()
    {
        // If OnShow returned early, _stageInfo is null and null is what listeners receive.
        GameManager.Instance.SendMessage(GameEvent.PanelNameBoardHide, _stageInfo);
    }
}
