// Stand-in for 2D Toolkit's tk2dUIScrollbar: a scroll percentage, stepped by the up/down buttons.
using System;
using UnityEngine;

public class tk2dUIScrollbar : tk2dUIBaseItemControl
{
    const float FixedStep = 0.1f;

    [SerializeField] private float percent = 0f;

    public event Action<tk2dUIScrollbar> OnScroll;

    /// <summary>Scroll percentage 0..1; a change raises OnScroll.</summary>
    public float Value
    {
        get { return percent; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (v == percent)
            {
                return;
            }
            percent = v;
            OnScroll?.Invoke(this);
        }
    }

    public void SetScrollPercentWithoutEvent(float newScrollPercent)
    {
        percent = Mathf.Clamp01(newScrollPercent);
    }

    public void ScrollUpFixed()
    {
        Value -= FixedStep;
    }

    public void ScrollDownFixed()
    {
        Value += FixedStep;
    }
}
