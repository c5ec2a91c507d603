/*
 * Data for one pitch outcome. Pitcher.Pitch fills IsStrike, DistToCenter, TargetRadius, SpeedKmh
 * and BallTypeName and sends it with PitchEnd; the result panels read it.
 */
using UnityEngine;

public class PitchResult
{
    public bool IsStrike = true;
    public float DistToCenter = 0f;
    public float TargetRadius = 1f;
    public int SpeedKmh = 0;
    public int Score = 0;
    public string BallTypeName = string.Empty;
    public int Expertise = 0;
    public int TimeBonusPercent = 0;

    /// <summary>
    /// Lists every field on its own line; PanelScore logs this text.
    /// </summary>
    public override string ToString()
    {
        return "PitchResult:" +
            "\nIsStrike:" + IsStrike +
            "\nDistToCenter:" + DistToCenter +
            "\nTargetRadius:" + TargetRadius +
            "\nSpeedKmh:" + SpeedKmh +
            "\nScore:" + Score + 
            "\nBallTypeName:" + BallTypeName +
            "\nExpertise:" + Expertise +
            "\nTimeBonusPercent:" + TimeBonusPercent;
    }
}
