/*
 * A heads-up display showing the current level and score. It subscribes to LevelUpdated and
 * ScoreUpdated when awakened, and drops both subscriptions in OnDestroy. Each handler unboxes the
 * message data as an int and writes it into a tk2d text label.
 */
using UnityEngine;

using SyreVik.UI;
using SyreVik.Framework;
using SyreVik.Util;

public class PanelGameHud : UIBasePanel
{
    public const string NAME = "Game/PanelGameHud";

    public tk2dTextMesh Level;
    public tk2dTextMesh Score;

    protected override void OnAwake()
    {
        GameManager.Instance.RegisterEvent(GameEvent.LevelUpdated, this, this.OnGameEventLevelUpdated);
        GameManager.Instance.RegisterEvent(GameEvent.ScoreUpdated, this, this.OnGameEventScoreUpdated);    
    }

    void OnDestroy()
    {
        GameManager.Instance.UnRegisterEvent(GameEvent.LevelUpdated, this);
        GameManager.Instance.UnRegisterEvent(GameEvent.ScoreUpdated, this);
    }

    protected override void OnShow(object data)
    {

    }

    protected override void OnHide()
    {

    }

    private void OnGameEventLevelUpdated(object data)
    {
        // The message data must be a boxed int; any other type throws InvalidCastException, and
        // null throws NullReferenceException.
        int level = (int)data;
        Level.text = level.ToString();
    }

    private void OnGameEventScoreUpdated(object data)
    {
        int score = (int)data;
        // A score of 120 displays as "Score:120".
        Score.text = "Score:" + score.ToString();
    }
}
