/*
 * Settings for one ball type's track, serializable so they can be edited in the inspector. The
 * speeds are in km/h; Pitcher converts them to m/s and uses EndOffset to shift the landing point.
 */
using UnityEngine;

[System.Serializable]
public class TrackData
{
    public AnimationCurve OffsetX;
    public AnimationCurve OffsetY;
    public float MaxOffsetX = 1;
    public Vector3 EndOffset = Vector3.zero;
    public float MaxSpeed = 150;
    public float MinSpeed = 120;
    public Vector3 DefaultRotation = Vector3.zero;
    public Vector3 UpdateRotation = Vector3.zero;


    public float RandomSpeed
    {
        get
        {
            // Each read draws a new value, so read it once and keep it, as Pitch does.
            return UnityEngine.Random.Range(MinSpeed, MaxSpeed);
        }
    }
    
}
