/*
 * A centred score panel that reads a PitchResult and shows its expertise, time bonus and final
 * score after localized labels. It plays "get_score" and broadcasts on show and on hide. ShowMe
 * forwards its argument to OnShow as the show data.
 */
using UnityEngine;
using SyreVik.UI;
using SyreVik.Framework;
using SyreVik.Util;
using SyreVik.Localization;

public class PanelScore : UIBasePanel
{
    public const string NAME = "Game/PanelScore";

    public TextMesh Expertise;
    public TextMesh TimeBonus;
    public TextMesh Score;

    protected override void OnShow(object data)
    {
        PitchResult pitchResult = (PitchResult)data;
        Debug.Log(pitchResult);
        Expertise.text = WelviraLocalization.Localize("SCORE_EXPERTISE") + pitchResult.Expertise;
        // With TimeBonusPercent 20, the text is the localized label followed by "+20%".
        TimeBonus.text = WelviraLocalization.Localize("SCORE_TIME_BONUS") + "+" + pitchResult.TimeBonusPercent + "%";
        Score.text = WelviraLocalization.Localize("SCORE_FINAL_SCORE") + pitchResult.Score;

        GameManager.Instance.SendMessage(GameEvent.PanelScoreShow);
        GameManager.GetFramework<AudioPlayer>().PlayAudio(0, "get_score");
    }

    protected override void OnHide()
    {
        GameManager.Instance.SendMessage(GameEvent.PanelScoreHide);
    }

    public static void ShowMe(object data)
    {
        // The data given here reaches OnShow and must be a PitchResult, or the cast there fails.
        GameManager.GetFramework<UIManager>().ShowPanel(NAME, "AnchorCenter", data);
    }

    public static void HideMe()
    {
        GameManager.GetFramework<UIManager>().HidePanel(NAME);
    }
}
