/*
 * Shows the result of one pitch: the ball type name goes into two text meshes (a face and its
 * backing copy) and the speed into a tk2d label. It plays "get_score" on channel 0 and broadcasts
 * when it shows, when its hide animation starts, and when it is hidden.
 */
using UnityEngine;

using SyreVik.UI;
using SyreVik.Framework;
using SyreVik.Util;

public class PanelPitchResult : UIBasePanel
{
    public const string NAME = "Game/PanelPitchResult";

    public TextMesh BallTypeName; 
    public TextMesh BallTypeNameBg;
    public tk2dTextMesh Speed;

    protected override void OnShow(object data)
    {

        // The data must be a PitchResult; null passes the cast but throws NullReferenceException
        // on the next line.
        PitchResult pitchResult = (PitchResult)data;

        BallTypeName.text = pitchResult.BallTypeName;
        BallTypeNameBg.text = pitchResult.BallTypeName;

        // SpeedKmh 138 displays as "138 Km/h".
        Speed.text = pitchResult.SpeedKmh + " Km/h";
        GameManager.Instance.SendMessage(GameEvent.PitchResultShow);
        GameManager.GetFramework<AudioPlayer>().PlayAudio(0, "get_score");
    }

    protected override void OnHide()
    {
        GameManager.Instance.SendMessage(GameEvent.PitchResultHide);
    }

    protected override void  OnHideAnimationStart()
    {
        GameManager.Instance.SendMessage(GameEvent.PitchResultHideStart);
    }
}
