/*
 * Scrolls a tk2d label leftward each frame once a start delay has passed. When the label's local x
 * reaches minus the text width, it jumps to x 640 minus the object's starting x and keeps
 * scrolling. SetContentAndPlay sets the text, measures it and resets the position, and a timer
 * callback then turns movement on. Stop and Resume only toggle movement.
 */
using UnityEngine;
using SyreVik.Util;

public class ScrollingText : MonoBehaviour
{
    public tk2dTextMesh TargetLabel;
    public float MoveSpeed = 1f;
    public bool PlayOnAwake = true;
    public float DelayBeforePlay = 1f;
    private Vector3 mOriginalPos;
    private Vector3 mOffsetPos;
    private float mTextWidth;
    private bool mIsPlay;

    enum SCROLL_DIRECTION
    {
        LEFT,
        RIGHT,

    }

    void Awake ()
    {
        // An empty string keeps the label's current text.
        if (PlayOnAwake)
            SetContentAndPlay (string.Empty);
    }

    public void SetContentAndPlay (string contentText)
    {
        if (TargetLabel == null)
            return;

        mOriginalPos = gameObject.transform.localPosition;
        mOffsetPos = Vector3.zero;
        mOffsetPos.x = mOriginalPos.x;

        if (contentText != string.Empty) {
            TargetLabel.text = contentText;
            TargetLabel.Commit ();
        }
        
        // width to the center
        mTextWidth = TargetLabel.GetEstimatedMeshBoundsForString (TargetLabel.text).center.x * 2f;

        ResetTextOriginPos ();
        mIsPlay = false;

        AlarmTimer.GetTimer(gameObject).StartTimer(DelayBeforePlay, delegate {
            mIsPlay = true;
        });
    }

    public void Resume ()
    {
        mIsPlay = true;
    }

    public void Stop ()
    {
        mIsPlay = false;
    }

    void Update ()
    {
        if (!mIsPlay)
            return;
        
        // MoveSpeed is in local units per frame, not per second.
        mOffsetPos.x -= MoveSpeed;
        TargetLabel.transform.localPosition = mOffsetPos;
        
        if (mOffsetPos.x <= -mTextWidth)
            ResetText (SCROLL_DIRECTION.LEFT);
    }

    private void ResetTextOriginPos ()
    {
        TargetLabel.transform.localPosition = mOffsetPos;
    }

    private void ResetText (SCROLL_DIRECTION direction)
    {
        if (direction == SCROLL_DIRECTION.LEFT) {
            Vector3 p = Vector3.zero;
            p.x = 640f - mOriginalPos.x;

            TargetLabel.transform.localPosition = p;
            mOffsetPos = p;
        }
    }

    void OnDestroy ()
    {
        gameObject.transform.localPosition = mOriginalPos;
    }
}
