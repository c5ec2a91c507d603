/*
 * Countdown bar for the game scene. OnShow takes the duration in seconds, FixedUpdate shrinks the
 * sliced sprite's width and side borders with the time left, and at zero it sends TimerEnd to
 * GameManager and hides. The state is static, so Rate, Percent and Pause need no instance.
 */
using UnityEngine;
using SyreVik.UI;
using SyreVik.Framework;


public class PanelTimerBar : UIBasePanel
{
    public const string NAME = "Game/PanelTimerBar";

    public tk2dSlicedSprite TimeBar;
    public TextMesh Bonus;

    public Vector2 MaxDimensions;
    public float MaxBordLeft;
    public float MaxBordRight;
    public float MaxBordTop;
    public float MaxBordButtom;

    public static float MaxCountdownTime = 1f;
    public static float CountDownTime = 1f;
    public static bool StartCountDown= false;

    public static float Rate
    {
        get { return (CountDownTime / MaxCountdownTime); }
    }

    public static int Percent
    {
        // Example: 2.5 of 10 seconds left gives Rate 0.25 and Percent 25; a negative remainder
        // clamps to 0.
        get { return Mathf.Clamp((int)(Rate * 100f) , 0 , 100); }
    }

    protected override void OnAwake()
    {
        // Captured once as the full-length state that OnShow restores and FixedUpdate scales down.
        MaxDimensions = TimeBar.dimensions;
        MaxBordLeft = TimeBar.borderLeft;
        MaxBordRight = TimeBar.borderRight;
        MaxBordTop = TimeBar.borderTop;
        MaxBordButtom = TimeBar.borderBottom;

    }

    protected override void OnShow(object data)
    {
        TimeBar.dimensions = MaxDimensions;
        TimeBar.SetBorder(MaxBordLeft, MaxBordButtom, MaxBordRight, MaxBordTop);

        // Unboxes data as a float, so the caller must pass one, as ShowMe does.
        MaxCountdownTime = (float)data;
        CountDownTime = MaxCountdownTime;

        StartCountDown = true;

        Bonus.gameObject.SetActive(false);

    }

    protected override void OnHide()
    {
        StartCountDown = false;
    }

    void FixedUpdate()
    {
        if (StartCountDown)
        {
            if (CountDownTime > 0)
            {
                CountDownTime -= Time.deltaTime;

                // Example: full width 400 and rate 0.25 give width 100 with left and right borders
                // at a quarter; top and bottom borders stay full.
                float rate = Mathf.Clamp(CountDownTime / MaxCountdownTime,0f,1f);

                Vector2 newDimension = MaxDimensions;
                newDimension.x *= rate;

                float newLeft = MaxBordLeft * rate;
                float newRight = MaxBordRight * rate;

                TimeBar.dimensions = newDimension;
                TimeBar.SetBorder(newLeft, MaxBordButtom, newRight, MaxBordTop);
                
            }
            else
            {
                // Runs on the step after the remaining time reaches zero or below.
                StartCountDown = false;
                GameManager.Instance.SendMessage("TimerEnd");
                Hide();
            }
        }
    }


    public static void ShowMe(float inTimer)
    {
         GameManager.GetFramework<UIManager>().ShowPanel(NAME, "AnchorBottom", inTimer);
    }

    public static int Pause()
    {
        StartCountDown = false;
        return PanelTimerBar.Percent;
    }

    public static void HideMe()
    {
         GameManager.GetFramework<UIManager>().HidePanel(NAME);
    }
}
