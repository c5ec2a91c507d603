using System;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("2D Toolkit/UI/tk2dUIScrollablePage")]
public class tk2dUIScrollablePage : MonoBehaviour
{
    /// <summary>
    /// Selects which local axis SetContentPosition and the drag code move; the page snapping
    /// handlers only ever move x.
    /// </summary>
    public enum Axes
    {
        XAxis,
        YAxis,
    }
    
    /// <summary>
    /// Reference to the scrollbar associated with this scroll area.
    /// </summary>
    public tk2dUIScrollbar scrollBar;
	
	/// <summary>
	/// Reference to the background button's UI item.  This is only required to enable swipe or click scrolling.
	/// </summary>
    public tk2dUIItem backgroundUIItem;
	
    /// <summary>
    /// Invoked by SendPageChangedEvent with the zero-based page, mCurPageIndex - 1, after a snap
    /// lands on a new page or SetCurrentPage is called.
    /// </summary>
    public tk2dUIScrollablePage.PageChangedCallback OnPageChangedCB;
    /// <summary>
    /// Asked by CheckIfChangePageValid with the one-based current and target pages; returning false
    /// cancels the queued snap and puts the content back on the current page.
    /// </summary>
    public tk2dUIScrollablePage.PrePageChangedCallback OnPrePageChangeCB;
    /// <summary>
    /// When true, a swipe past either end eases onto a clone of the opposite end page and then
    /// jumps to the real page, instead of bouncing back.
    /// </summary>
    public bool IsLoop = false;
	
	/// <summary>
	/// The axes to scroll in.  x-axis scrolls left and right.  y-axis scrolls up and down.
	/// </summary>
    public Axes scrollAxes = Axes.YAxis;

    /// <summary>
    /// Allow content to be scrolled by swiping.
    /// </summary>
    public bool allowSwipeScrolling = true;
	
	/// <summary>
	/// Allow the mouse scroll wheel to scroll the content.
	/// </summary>
    public bool allowScrollWheel = true;

    /// <summary>
    /// The container that holds all the scrolling content.
    /// </summary>
    public GameObject contentContainer;
    
	/// <summary>
	/// Layout UI component to determine the thickness of the scroll area.  The thickness is measured perpendicular to the scroll axes.
	/// </summary>
    [SerializeField][HideInInspector]
    private tk2dUILayout backgroundLayoutItem;
    
	/// <summary>
	/// Layout container belonging to the content container game object.
	/// When determining the length of the content, it checks for a tk2dUILayoutContainer component on the object.  
	/// If a component is found, it uses that to determine the length of the content.  
	/// Otherwise, it checks the previous frame's layout information and uses Camera.WorldToScreenPoint to calculate the length occupied on the screen.  
	/// Renderers are ignored even if they are present.
	/// </summary>
    [SerializeField][HideInInspector]
    private tk2dUILayoutContainer contentLayoutContainer;

    /// <summary>
    /// Set while the background item is pressed with swipe scrolling allowed; together with
    /// isSwipeScrollingInProgress it tells whether BackgroundOverUpdate is still subscribed to the
    /// manager.
    /// </summary>
    private bool isBackgroundButtonDown = false;
    /// <summary>
    /// Tracks whether the scroll wheel handler is subscribed, so hover out and OnDisable remove it
    /// only once.
    /// </summary>
    private bool isBackgroundButtonOver = false;
    /// <summary>
    /// Becomes true once the drag passes SWIPE_SCROLLING_FIRST_SCROLL_THRESHOLD; it keeps
    /// BackgroundOverUpdate running after the release, so the release branch can choose a page.
    /// </summary>
    private bool isSwipeScrollingInProgress = false;

    /// <summary>
    /// Touch position at press time in this object's local space; every drag delta is measured from
    /// it.
    /// </summary>
    private Vector3 swipeScrollingPressDownStartLocalPos = Vector3.zero;

    /// <summary>
    /// Content offset at press time; the dragged destination is this value plus the drag delta.
    /// </summary>
    private Vector3 swipeScrollingContentStartLocalPos = Vector3.zero;
    /// <summary>
    /// Destination offset in ContentContainerOffset terms; it is written by the drag, pulled back
    /// by the edge resistance, and afterwards animated along x by the page handlers.
    /// </summary>
    private Vector3 swipeScrollingContentDestLocalPos = Vector3.zero;
    /// <summary>
    /// Touch position from the previous update, used to get the per-update movement.
    /// </summary>
    private Vector3 swipePrevScrollingContentPressLocalPos = Vector3.zero;
    /// <summary>
    /// Per-update touch movement along the scroll axis, with the sign flipped on x; reset to zero
    /// on press and on disable.
    /// </summary>
    private float swipeCurrVelocity = 0;

    /// <summary>
    /// Scroll fraction of the range contentLength - visibleAreaLength. The drag and snap code write
    /// it directly, so it can leave 0..1 during an overshoot; the Value getter clamps it on read.
    /// </summary>
    private float percent = 0.0f;

    /// <summary>
    /// One-based current page; page n starts at x = (n - 1) * 640, so page 1 sits at offset 0.
    /// </summary>
    private int mCurPageIndex = 1;
    
    /// <summary>
	/// If this is set to anything other than an empty string, when the content scrolls,
	/// a message will be sent to the target game object.
	/// </summary>
    public string SendMessageOnScrollMethodName = string.Empty;
	
#region get set properties
    
    /// <summary>
    /// Raised by the Value setter only when the clamped value changes; dragging and page snapping
    /// write percent directly and do not raise it.
    /// </summary>
    public event Action<tk2dUIScrollablePage> OnScroll;
	
	[SerializeField]
	private float contentLength = 1.0f;
	
	/// <summary>
	/// Gets and sets the content length.  Changing the content length will update the scrollbar value.
	/// </summary>
	public float ContentLength {
		get { return contentLength; }
		// Goes through ContentLengthVisibleAreaLengthChange, so the scroll position in content
		// units is kept and the scrollbar visibility is refreshed.
		set { ContentLengthVisibleAreaLengthChange( contentLength, value, visibleAreaLength, visibleAreaLength ); }
	}
	
	[SerializeField]
	private float visibleAreaLength = 1.0f;
	
	/// <summary>
	/// Gets and sets the visible area length.  Changing the visible area length will update the scrollbar value.
	/// </summary>
	public float VisibleAreaLength {
		get { return visibleAreaLength; }
		set { ContentLengthVisibleAreaLengthChange( contentLength, contentLength, visibleAreaLength, value); }
	}
	
	/// <summary>
	/// Gets and sets the background layout component.
	/// </summary>
	public tk2dUILayout BackgroundLayoutItem {
		get { return backgroundLayoutItem; }
		set {
			// Moves the OnReshape subscription from the old layout to the new one; assigning the
			// same instance does nothing, so it is not subscribed twice.
			if (backgroundLayoutItem != value) {
				if (backgroundLayoutItem != null) {
					backgroundLayoutItem.OnReshape -= LayoutReshaped;
				}
				backgroundLayoutItem = value;
				if (backgroundLayoutItem != null) {
					backgroundLayoutItem.OnReshape += LayoutReshaped;
				}
			}
		}
	}
	
	/// <summary>
	/// Gets and sets the content layout container.
	/// </summary>
	public tk2dUILayoutContainer ContentLayoutContainer {
		get { return contentLayoutContainer; }
		set {
			// Same hand-over as BackgroundLayoutItem, for the OnChangeContent subscription.
			if (contentLayoutContainer != value) {
				if (contentLayoutContainer != null) {
					contentLayoutContainer.OnChangeContent -= ContentLayoutChangeCallback;
				}
				contentLayoutContainer = value;
				if (contentLayoutContainer != null) {
					contentLayoutContainer.OnChangeContent += ContentLayoutChangeCallback;
				}
			}
		}
	}
    /// <summary>
    /// Incremented by AddContent for each page; the snapping math and the loop clones read it.
    /// </summary>
    public int PageCount { get; set; }
    
	/// <summary>
	/// Gets and sets the send message target. An instance of this class will be sent as a message when content is scrolled.
	/// 
	/// Deprecated.  Use the OnScroll event instead.
	/// </summary>
    public GameObject SendMessageTarget {
        get {
            // Stored on backgroundUIItem, so without that item the getter returns null and the
            // setter does nothing.
            return (backgroundUIItem != null)?backgroundUIItem.sendMessageTarget:null;
        }
        set {
            if (backgroundUIItem != null && backgroundUIItem.sendMessageTarget != value) {
                backgroundUIItem.sendMessageTarget = value;
            }
        }
    }
    
	/// <summary>
	/// Gets and sets the percent content scrolled.  Notification is sent on change.
	/// </summary>
    public float Value {
        get {
            return Mathf.Clamp01(percent);
        }
        set {
            // Clamped first. OnScroll, the gesture cancel and the message send run only when the
            // clamped value differs from percent, but the scrollbar sync and the repositioning run
            // on every set.
            float newScrollPercent = Mathf.Clamp(value, 0, 1.0f);
            if (newScrollPercent != percent) {
                UnpressAllUIItemChildren();
                percent = newScrollPercent;
                if (OnScroll != null) {
                    OnScroll(this);
                }
                // A programmatic change during a press or drag ends that gesture and drops the
                // input update subscription, so the drag cannot overwrite the new value.
                if (isBackgroundButtonDown || isSwipeScrollingInProgress) {
                    if (tk2dUIManager.Instance__NoCreate != null) {
                        tk2dUIManager.Instance.OnInputUpdate -= BackgroundOverUpdate;
                    }
                    isBackgroundButtonDown = false;
                    isSwipeScrollingInProgress = false;
                }
				TargetOnScrollCallback();
            }
            if (scrollBar != null) {
                scrollBar.SetScrollPercentWithoutEvent(percent);
            }
            SetContentPosition();
        }
    }
	
	/// <summary>
	/// Sets the percent content scrolled without sending a notification.
	/// </summary>
	public void SetScrollPercentWithoutEvent(float newScrollPercent) {
        // Same clamping and positioning as the Value setter, without OnScroll, the message target
        // or ending a gesture in progress.
        percent = Mathf.Clamp(newScrollPercent, 0, 1.0f);
        UnpressAllUIItemChildren();
		if (scrollBar != null) {	
        	scrollBar.SetScrollPercentWithoutEvent(percent);
		}
        SetContentPosition();
	}
	
#endregion
	
	/// <summary>
	/// Offset in scroll terms: x is negated, so a larger offset moves the content left and brings
	/// later pages into view. Example: an offset of (1280, 0, z) puts the container at local x
	/// -1280, so page 3 (starting at 1280) sits at the origin.
	/// </summary>
	private Vector3 ContentContainerOffset {
		get {
			return Vector3.Scale(new Vector3(-1, 1, 1), contentContainer.transform.localPosition);
		}
		set {
			contentContainer.transform.localPosition = Vector3.Scale(new Vector3(-1, 1, 1), value);
		}
	}
	
	/// <summary>
	/// Sign patterns for the eight corners of a box; GetRendererBoundsInChildren scales a mesh's
	/// extents by each one to reach every corner.
	/// </summary>
	private static readonly Vector3[] boxExtents = new Vector3[8] {
            new Vector3(-1, -1, -1), new Vector3(1, -1, -1), new Vector3(-1, 1, -1), new Vector3(1, 1, -1),
            new Vector3(-1, -1,  1), new Vector3(1, -1,  1), new Vector3(-1, 1,  1), new Vector3(1, 1,  1)
        };
		
		
	/// <summary>
	/// Calculates the length of the content container by enumerating all the visible renderers inside the content container.
	/// It can be used to calculate an appropriate value for the <see cref="ContentLength"/> parameter to set.
	/// Currently it only looks at MeshFilter bounds.
	/// </summary>
	/// <returns>
	/// The measured content length.
	/// </returns>
	public float MeasureContentLength() {
        // Seeded with inverted extremes so the first corner found replaces both; if no mesh is
        // found they stay unchanged, which the test below detects.
        Vector3 boundsMax = new Vector3(float.MinValue, float.MinValue, float.MinValue);
        Vector3 boundsMin = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
        Vector3[] minMax = new Vector3[2] { boundsMin, boundsMax };

        Transform root = this.contentContainer.transform;
        GetRendererBoundsInChildren(root.worldToLocalMatrix, minMax, root);

        if (minMax[0] != boundsMin && minMax[1] != boundsMax)
        {
            // The container origin is always included, so content lying wholly on one side is
            // still measured from zero. Example: meshes spanning y 2 to 10 give a length of 10,
            // not 8.
            minMax[0] = Vector3.Min(minMax[0], Vector3.zero);
            minMax[1] = Vector3.Max(minMax[1], Vector3.zero);
            return (scrollAxes == Axes.YAxis)?(minMax[1].y - minMax[0].y):(minMax[1].x - minMax[0].x);
        }
        else
        {
            Debug.LogError("Unable to measure content length");
            // Slightly shorter than the visible area, so if the result is assigned to
            // ContentLength the content fits and the scrollbar stays hidden.
            return this.VisibleAreaLength * 0.9f;
        }
	}
    
    /// <summary>
    /// Subscribes to the scrollbar, the background item and both layout components; OnDisable
    /// removes the same handlers.
    /// </summary>
    private void OnEnable()
    {
        if (scrollBar != null) {
            scrollBar.OnScroll += ScrollBarMove;
        }
        if (backgroundUIItem != null) {
            backgroundUIItem.OnDown += BackgroundButtonDown;
            backgroundUIItem.OnRelease += BackgroundButtonRelease;
            backgroundUIItem.OnHoverOver += BackgroundButtonHoverOver;
            backgroundUIItem.OnHoverOut += BackgroundButtonHoverOut;
        }
        if (backgroundLayoutItem != null) {
            backgroundLayoutItem.OnReshape += LayoutReshaped;
        }
		if (contentLayoutContainer != null) {
			contentLayoutContainer.OnChangeContent += ContentLayoutChangeCallback;
		}
    }
	
    /// <summary>
    /// Besides undoing OnEnable, it drops the manager subscriptions that hover and press added and
    /// clears their flags, touching the manager only when Instance__NoCreate is non-null.
    /// </summary>
    private void OnDisable()
    {
        if (scrollBar != null) {
            scrollBar.OnScroll -= ScrollBarMove;
        }
        if (backgroundUIItem != null) {
            backgroundUIItem.OnDown -= BackgroundButtonDown;
            backgroundUIItem.OnRelease -= BackgroundButtonRelease;
            backgroundUIItem.OnHoverOver -= BackgroundButtonHoverOver;
            backgroundUIItem.OnHoverOut -= BackgroundButtonHoverOut;
        }
       
        if (isBackgroundButtonOver) {
            if (tk2dUIManager.Instance__NoCreate != null) {            
                tk2dUIManager.Instance.OnScrollWheelChange -= BackgroundHoverOverScrollWheelChange;
            }
            isBackgroundButtonOver = false;
        }
        
        if (isBackgroundButtonDown || isSwipeScrollingInProgress) {
            if (tk2dUIManager.Instance__NoCreate != null) {
                tk2dUIManager.Instance.OnInputUpdate -= BackgroundOverUpdate;
            }
            isBackgroundButtonDown = false;
            isSwipeScrollingInProgress = false;
        }
		
		if (backgroundLayoutItem != null) {
			backgroundLayoutItem.OnReshape -= LayoutReshaped;
		}
		if (contentLayoutContainer != null) {
			contentLayoutContainer.OnChangeContent -= ContentLayoutChangeCallback;
		}
        
        swipeCurrVelocity = 0;
    }
    
	private void Start()
	{
        // Hides the scrollbar at start when the content already fits the visible area.
        UpdateScrollbarActiveState();
	}
    
    /// <summary>
    /// A positive wheel change moves back toward the start. With a scrollbar its fixed step is
    /// used; otherwise Value moves by 0.1 of the range per call, clamped by the setter.
    /// </summary>
    private void BackgroundHoverOverScrollWheelChange(float mouseWheelChange) {
        if (mouseWheelChange > 0) {
            if (scrollBar) {
                scrollBar.ScrollUpFixed();
            } else {
                Value -= 0.1f;
            }
        } else if (mouseWheelChange < 0) {
            if (scrollBar) {
                scrollBar.ScrollDownFixed();
            } else {
                Value += 0.1f;
            }
        }
    }
    
    /// <summary>
    /// A scrollbar drag wins over a background gesture: its value is taken, the swipe flag is
    /// cleared and any held press is released.
    /// </summary>
    private void ScrollBarMove(tk2dUIScrollbar scrollBar) {
        this.Value = scrollBar.Value;
        isSwipeScrollingInProgress = false;
        if (isBackgroundButtonDown == true) {
            BackgroundButtonRelease();
        }
    }
	
    private void SetContentPosition()
    {
        Vector3 localPos = ContentContainerOffset;
        // Only the scroll-axis component changes, floored at 0 when the content is shorter than
        // the view. Example: content 1923, visible 640 and Value 0.5 give 1283 * 0.5 = 641.5.
        float offset = (contentLength-visibleAreaLength) * Value;
        if (offset < 0.0f) offset = 0.0f;
        if (scrollAxes == Axes.XAxis) {
            localPos.x = offset;
        }else if (scrollAxes == Axes.YAxis) {
            localPos.y = offset;
        }
        ContentContainerOffset = localPos;
    }

	/// <summary>
	/// True from a release that starts a page snap until the handler finishes or a veto cancels it;
	/// presses are ignored meanwhile.
	/// </summary>
	private bool mIsScrolling = false;
    
    private void BackgroundButtonDown()
    {
		if (mIsScrolling)
			return;
		
        if (allowSwipeScrolling == true && contentLength > visibleAreaLength) {
            // Subscribes only if no gesture is already live, so repeated presses do not add
            // BackgroundOverUpdate twice.
            if (isBackgroundButtonDown == false && isSwipeScrollingInProgress == false) {
                tk2dUIManager.Instance.OnInputUpdate += BackgroundOverUpdate;
            }
            // Touch and content positions are recorded at press time; later updates measure the
            // drag against them.
            swipeScrollingPressDownStartLocalPos = this.transform.InverseTransformPoint(CalculateClickWorldPos(backgroundUIItem));
            swipePrevScrollingContentPressLocalPos = swipeScrollingPressDownStartLocalPos;

            swipeScrollingContentStartLocalPos = ContentContainerOffset;
            swipeScrollingContentDestLocalPos = swipeScrollingContentStartLocalPos;
            isBackgroundButtonDown = true;
            swipeCurrVelocity = 0.0f;            
        }
    }
    
    /// <summary>
    /// Movement along the scroll axis, in local units, before a press turns into a drag; at that
    /// point child presses are cleared so a drag does not also click an element on the page.
    /// </summary>
    private static float SWIPE_SCROLLING_FIRST_SCROLL_THRESHOLD = 0.02f;
    private void UpdateSwipeScrollDestintationPosition()
    {        
        Vector3 currLocalPos = this.transform.InverseTransformPoint(CalculateClickWorldPos(backgroundUIItem));
        Vector3 clickDragDelta = currLocalPos-swipeScrollingPressDownStartLocalPos;
        // Negated to match the negated x of ContentContainerOffset: dragging left gives a positive
        // delta, which raises the offset and moves toward later pages.
        clickDragDelta.x *= -1.0f;
        float dragDeltaPercentage = 0.0f; // should be positive if the mouse goes up or left
        if (scrollAxes == Axes.XAxis)
        {
            dragDeltaPercentage = clickDragDelta.x;
            swipeCurrVelocity = -(currLocalPos.x - swipePrevScrollingContentPressLocalPos.x);
        }
        else if (scrollAxes == Axes.YAxis)
        {
            dragDeltaPercentage = clickDragDelta.y;
            swipeCurrVelocity = (currLocalPos.y - swipePrevScrollingContentPressLocalPos.y);
        }       
 
        if (isSwipeScrollingInProgress == false && Mathf.Abs(dragDeltaPercentage) > SWIPE_SCROLLING_FIRST_SCROLL_THRESHOLD)
        {
            isSwipeScrollingInProgress = true;
            tk2dUIManager.Instance.OverrideClearAllChildrenPresses(backgroundUIItem);
        }     
        
        if (isSwipeScrollingInProgress == true)
        {       
            // Only the scroll-axis component follows the finger; the other components are kept
            // from the current offset.
            Vector3 pos = swipeScrollingContentStartLocalPos+clickDragDelta;
            pos.z = ContentContainerOffset.z;
            if (scrollAxes == Axes.XAxis){
                pos.y = ContentContainerOffset.y;
            }else if (scrollAxes == Axes.YAxis){
                pos.x = ContentContainerOffset.x;
            }
            pos.z = ContentContainerOffset.z;
            swipeScrollingContentDestLocalPos = pos;
            swipePrevScrollingContentPressLocalPos = currLocalPos;
        }
    }
    
    private void BackgroundButtonRelease()
    {
        // If the press never became a drag, the update handler is dropped here. If it did,
        // BackgroundOverUpdate stays subscribed so its next call sees the released press and
        // chooses a page.
        if (allowSwipeScrolling == true) {
            if (isBackgroundButtonDown == true && isSwipeScrollingInProgress == false) {
                tk2dUIManager.Instance.OnInputUpdate -= BackgroundOverUpdate;
            }
            isBackgroundButtonDown = false;
        }
    }

    /// <summary>
    /// Runs on each input update during a gesture: first it refreshes the dragged destination, then
    /// it either applies it with edge resistance while held, or, once released, chooses a page and
    /// hands the motion to a snap handler.
    /// </summary>
    private void BackgroundOverUpdate()
    {
        if (isBackgroundButtonDown == true) {
            UpdateSwipeScrollDestintationPosition();
        }
        
        if (isSwipeScrollingInProgress == true) {
            float newPercent = percent;
            // update dragging state
            float destPosPercent = 0.0f;
            if (scrollAxes == Axes.XAxis) {
                destPosPercent = swipeScrollingContentDestLocalPos.x;
            }
            else if (scrollAxes == Axes.YAxis) {
                destPosPercent = swipeScrollingContentDestLocalPos.y;
            }                     
            
            // constrains value between [0, clipDist] (will ease the content into place too)
            float clipPosMin = 0;
            // The drag may cross 0 and this maximum, but each update pulls the overshoot back.
            float clipPosMax = contentLength - visibleAreaLength;
            if (isBackgroundButtonDown == true) {
                // Past either end the overshoot shrinks by overshoot / visibleAreaLength / 2 and
                // is clamped so it never crosses back. Example: with visible 640, a destination of
                // -320 becomes -320 + 320 / 640 / 2 = -319.75.
                if (destPosPercent < clipPosMin) {
                    destPosPercent += -destPosPercent/this.visibleAreaLength/2.0f;
                    if (destPosPercent > clipPosMin) {
                        destPosPercent = clipPosMin;
                    }
                }else if (destPosPercent > clipPosMax) {
                    destPosPercent -= (destPosPercent-clipPosMax)/this.visibleAreaLength/2.0f;
                    if (destPosPercent < clipPosMax) {
                        destPosPercent = clipPosMax;
                    }
                }
                if (scrollAxes == Axes.XAxis) {
                    swipeScrollingContentDestLocalPos.x = destPosPercent;
                }else if (scrollAxes == Axes.YAxis) {
                    swipeScrollingContentDestLocalPos.y = destPosPercent;
                }
                // Can fall below 0 or above 1 while the drag overshoots.
                newPercent = destPosPercent/(contentLength-visibleAreaLength);
            }else {
                // snap back to content
                isSwipeScrollingInProgress = false;
                tk2dUIManager.Instance.OnInputUpdate -= BackgroundOverUpdate;
				mIsScrolling = true;
                snapBackVelocity = 0.0f;
                // Pages are stepped by a fixed 640. Example: with PageCount 4 and mCurPageIndex 2,
                // maxDestPosX is 1920 and curDestPosX is 1280, the start of page 3.
                float maxDestPosX = (PageCount-1)*640f;
                float curDestPosX = mCurPageIndex*640f;
                int curPageIndex = mCurPageIndex;

                if (destPosPercent >= maxDestPosX) {
                    if (IsLoop) {
                        tk2dUIManager.Instance.OnInputUpdate += LoopToFirstUpdate;
                        // When looping, the target is one page beyond the last, where the cloned
                        // first page sits (placed at mContentWidth by SendPageChangedEvent);
                        // LoopToFirstUpdate then jumps to page 1.
                        mDestPosX = PageCount*640f;
                    }
                    else {
                        tk2dUIManager.Instance.OnInputUpdate += ScrollOutOfMaxUpdate;
                        mDestPosX = maxDestPosX;
                    }
                }
                else if (destPosPercent >= curDestPosX-550f) {
                    // Reached when the drag went more than 90 past the current page's start.
                    // Example: on page 2 (start 640) the threshold is 1280 - 550 = 730, so a
                    // release at 800 snaps to 1280 and moves to page 3.
                    tk2dUIManager.Instance.OnInputUpdate += ScrollNextUpdate;
                    mDestPosX = curDestPosX;
                    mCurPageIndex++;
                }
                else if (destPosPercent < 0) {
                    // The drag ended before the first page's start.
                    if (IsLoop) {
                        tk2dUIManager.Instance.OnInputUpdate += LoopToLastUpdate;
                        mDestPosX = -640f;
                    }
                    else {
                        tk2dUIManager.Instance.OnInputUpdate += ScrollOutOfMinUpdate;
                        mDestPosX = 0;
                    }
                }
                else {
                    tk2dUIManager.Instance.OnInputUpdate += ScrollPrevUpdate;
                    // Otherwise it goes back. Page 1 returns to 0, a drag still past the current
                    // page's start snaps back to that start, and anything else moves to the
                    // previous page. Example on page 3 (start 1280): a release at 1300 returns to
                    // 1280, and a release at 1000 goes to page 2 at 640.
                    if (mCurPageIndex == 1) {
                        mDestPosX = 0;
                    }
                    else if (destPosPercent > (mCurPageIndex-1)*640f) {
                        mDestPosX = (mCurPageIndex-1)*640f;
                    }
                    else {
                        mDestPosX = (mCurPageIndex-2)*640f;
                        mCurPageIndex--;
                    }
                }
                
                // Runs after the handler is subscribed, so a veto can unsubscribe it. For the end
                // and loop cases mCurPageIndex has not changed, so the target equals the current
                // page.
                CheckIfChangePageValid(curPageIndex, mCurPageIndex);
            }
            // Written directly rather than through Value, so OnScroll, the scrollbar and the
            // message target are not updated while dragging.
            if (newPercent != percent) {
                percent = newPercent;
                ContentContainerOffset = swipeScrollingContentDestLocalPos;
            }
        }
    }  
    
    private void CheckIfChangePageValid(int curPageIndex, int targetPageIndex)
    {
        if (OnPrePageChangeCB != null && !OnPrePageChangeCB(curPageIndex, targetPageIndex))
        {
            // The loop handlers are removed too, so a veto at a looped end stays on the page.
            tk2dUIManager.Instance.OnInputUpdate -= ScrollPrevUpdate;
            tk2dUIManager.Instance.OnInputUpdate -= ScrollNextUpdate;
            tk2dUIManager.Instance.OnInputUpdate -= ScrollOutOfMaxUpdate;
            tk2dUIManager.Instance.OnInputUpdate -= ScrollOutOfMinUpdate;
            tk2dUIManager.Instance.OnInputUpdate -= LoopToFirstUpdate;
            tk2dUIManager.Instance.OnInputUpdate -= LoopToLastUpdate;

            mCurPageIndex = curPageIndex;
            mDestPosX = 640*curPageIndex;
            // Jumps the content straight back to the original page without animation and raises
            // OnPageChangedCB for it.
            SetCurrentPage(mCurPageIndex);
            mIsScrolling = false;
        }
    }

    /// <summary>
    /// Pages in the order AddContent received them; index 0 is the first page, which the loop
    /// clones copy.
    /// </summary>
    private List<tk2dUILayout> mContents = new List<tk2dUILayout>();

    private float mContentWidth = 0;

    /// <summary>
    /// Pages are laid side by side along x, each starting where the previous one ends;
    /// mContentWidth is the running total width.
    /// </summary>
    public void AddContent(tk2dUILayout content)
    {
        Vector3 pos = content.transform.localPosition;
        content.transform.parent = contentContainer.transform;
        // The local z is the page's z from before reparenting. Example: with 640-wide pages the
        // first goes at x 0, the second at 640 and the third at 1280.
        content.transform.localPosition = new Vector3(mContentWidth, 0, pos.z);
        PageCount++;
        mContentWidth += (content.GetMaxBounds() - content.GetMinBounds()).x;
        // The setter keeps the current scroll offset in content units and refreshes the scrollbar
        // visibility; with three 640-wide pages this gives 1920 + 3 = 1923.
        ContentLength = mContentWidth + mbuffer;
        mContents.Add(content);
    }

    /// <summary>
    /// Extra length added to ContentLength beyond the last page.
    /// </summary>
    private float mbuffer = 3;

    /// <summary>
    /// Jumps without animation: page n's x is (n - 1) * 640 and percent is that x over the scroll
    /// range. Example: content 1923 and visible 640 put page 2 at 640 / 1283 ≈ 0.499. The scrollbar
    /// and OnScroll are not updated.
    /// </summary>
    public void SetCurrentPage(int pageIndex)
    {
        mCurPageIndex = pageIndex;
        swipeScrollingContentDestLocalPos.x = (mCurPageIndex-1)*640f;
        float newPercent = swipeScrollingContentDestLocalPos.x/(contentLength-visibleAreaLength);
        if (newPercent != percent) {
            percent = newPercent;
            ContentContainerOffset = swipeScrollingContentDestLocalPos;
        }
        SendPageChangedEvent();
    }
    
    private void SendPageChangedEvent()
    {
        // In loop mode it prepares the clone needed at the current end. Each clone is created once
        // with Instantiate and afterwards only toggled active.
        if (IsLoop)
        {
            if (mCurPageIndex == 1)
            {
                if (mTempLastItem == null)
                {
                    tk2dUILayout lastItem = mContents[PageCount-1];
                    // Minus the last page's width, so the clone ends at 0; for a 640-wide page
                    // that is -640, which is the target LoopToLastUpdate eases to.
                    float posX = 0-(lastItem.GetMaxBounds() - lastItem.GetMinBounds()).x;
                    mTempLastItem = Instantiate(lastItem) as tk2dUILayout;
                    mTempLastItem.transform.parent = contentContainer.transform;
                    mTempLastItem.transform.localPosition = new Vector3(posX, 0, lastItem.transform.localPosition.z);
                }
                else
                {
                    // Reuse path: shows the clone of the last page and hides the clone of the
                    // first page.
                    mTempLastItem.gameObject.SetActive(true);
                    if (mTempFirstItem != null)
                    {
                        mTempFirstItem.gameObject.SetActive(false);
                    }
                }
            }
            else if(mCurPageIndex == PageCount)
            {
                if (mTempFirstItem == null)
                {
                    tk2dUILayout firstItem = mContents[0];
                    mTempFirstItem = Instantiate(firstItem) as tk2dUILayout;
                    mTempFirstItem.transform.parent = contentContainer.transform;
                    // The clone of the first page is placed right after the last page, at the
                    // total width mContentWidth.
                    mTempFirstItem.transform.localPosition = new Vector3(mContentWidth, 0, firstItem.transform.localPosition.z);
                }
                else
                {
                    if (mTempLastItem != null)
                    {
                        mTempLastItem.gameObject.SetActive(false);
                    }
                    // Reuse path: shows the clone of the first page after hiding the clone of the
                    // last page.
                    mTempFirstItem.gameObject.SetActive(true);
                }
            }
        }

        if (OnPageChangedCB != null)
        {
            // The callback receives a zero-based index, one less than mCurPageIndex.
            OnPageChangedCB(mCurPageIndex-1);
        }
    }
    
    /// <summary>
    /// Clones created lazily by SendPageChangedEvent for loop mode; null until the first visit to
    /// the last or first page.
    /// </summary>
    private tk2dUILayout mTempFirstItem;
    private tk2dUILayout mTempLastItem;

    /// <summary>
    /// Target x for the snap handler that is running; handlers reset it when they finish.
    /// </summary>
    private float mDestPosX;
    
    /// <summary>
    /// Each input update eases x toward mDestPosX with SmoothDamp (smooth time 0.03, shared
    /// snapBackVelocity). Within 0.01 of the target it lands exactly, unsubscribes, reports the
    /// page and clears mIsScrolling.
    /// </summary>
    private void ScrollNextUpdate()
    {
        if (mDestPosX >= 0)
        {
            float newPercent = percent;
            if (swipeScrollingContentDestLocalPos.x < mDestPosX - 0.01f)
            {
                float destPosPercent = Mathf.SmoothDamp(swipeScrollingContentDestLocalPos.x, mDestPosX, ref snapBackVelocity, 0.03f, Mathf.Infinity, tk2dUITime.deltaTime);
                swipeScrollingContentDestLocalPos.x = destPosPercent;
                newPercent = swipeScrollingContentDestLocalPos.x/(contentLength-visibleAreaLength);
            }
            else
            {
                swipeScrollingContentDestLocalPos.x = mDestPosX;
                mDestPosX = 0;
                tk2dUIManager.Instance.OnInputUpdate -= ScrollNextUpdate;
                SendPageChangedEvent();
                mIsScrolling = false;
            }
            if (newPercent != percent) {
                percent = newPercent;
                ContentContainerOffset = swipeScrollingContentDestLocalPos;
            }
        }
    }

    /// <summary>
    /// Same easing as ScrollNextUpdate, aimed at the clone of the first page at PageCount * 640.
    /// </summary>
    private void LoopToFirstUpdate()
    {
        if (mDestPosX >= 0)
        {
            float newPercent = percent;
            if (swipeScrollingContentDestLocalPos.x < mDestPosX - 0.01f)
            {
                float destPosPercent = Mathf.SmoothDamp(swipeScrollingContentDestLocalPos.x, mDestPosX, ref snapBackVelocity, 0.03f, Mathf.Infinity, tk2dUITime.deltaTime);
                swipeScrollingContentDestLocalPos.x = destPosPercent;
                newPercent = swipeScrollingContentDestLocalPos.x/(contentLength-visibleAreaLength);
            }
            else
            {
                swipeScrollingContentDestLocalPos.x = mDestPosX;
                mDestPosX = 0;
                tk2dUIManager.Instance.OnInputUpdate -= LoopToFirstUpdate;
                // Having reached the clone of the first page past the end, the content jumps to
                // page 1 at offset 0, which looks the same; its percent is kept below.
                SetCurrentPage(1);
                newPercent = percent;
                mIsScrolling = false;
            }
            if (newPercent != percent) {
                percent = newPercent;
                ContentContainerOffset = swipeScrollingContentDestLocalPos;
            }
        }
    }

    /// <summary>
    /// Eases x down toward -640, the clone of the last page. Unlike the forward handlers it has no
    /// mDestPosX &gt;= 0 check, since this target is negative.
    /// </summary>
    private void LoopToLastUpdate()
    {
        float newPercent = percent;
        if (swipeScrollingContentDestLocalPos.x > mDestPosX + 0.01f)
        {
            float destPosPercent = Mathf.SmoothDamp(swipeScrollingContentDestLocalPos.x, mDestPosX, ref snapBackVelocity, 0.03f, Mathf.Infinity, tk2dUITime.deltaTime);
            swipeScrollingContentDestLocalPos.x = destPosPercent;
            newPercent = swipeScrollingContentDestLocalPos.x/(contentLength-visibleAreaLength);
        }
        else
        {
            swipeScrollingContentDestLocalPos.x = mDestPosX;
            mDestPosX = 0;
            tk2dUIManager.Instance.OnInputUpdate -= LoopToLastUpdate;
            // Having reached the clone of the last page before the start, the content jumps to the
            // real last page; its percent is kept below.
            SetCurrentPage(PageCount);
            newPercent = percent;
            mIsScrolling = false;
        }
        if (newPercent != percent) {
            percent = newPercent;
            ContentContainerOffset = swipeScrollingContentDestLocalPos;
        }
    }
    
    /// <summary>
    /// Eases x down to mDestPosX, which is either the previous page or the start of the current
    /// page when the drag did not go far enough; it reports the page when it lands.
    /// </summary>
    private void ScrollPrevUpdate()
    {
        float newPercent = percent;
        if (swipeScrollingContentDestLocalPos.x > mDestPosX + 0.01f)
        {
            float destPosPercent = Mathf.SmoothDamp(swipeScrollingContentDestLocalPos.x, mDestPosX, ref snapBackVelocity, 0.03f, Mathf.Infinity, tk2dUITime.deltaTime);
            swipeScrollingContentDestLocalPos.x = destPosPercent;
            newPercent = swipeScrollingContentDestLocalPos.x/(contentLength-visibleAreaLength);
        }
        else
        {
            swipeScrollingContentDestLocalPos.x = mDestPosX;
            mDestPosX = 0;
            tk2dUIManager.Instance.OnInputUpdate -= ScrollPrevUpdate;
            SendPageChangedEvent();
            mIsScrolling = false;
        }
        if (newPercent != percent) {
            percent = newPercent;
            ContentContainerOffset = swipeScrollingContentDestLocalPos;
        }
    }
    
    /// <summary>
    /// Eases an overshoot past the last page back to its start at (PageCount - 1) * 640; the page
    /// does not change, so no page event is sent.
    /// </summary>
    private void ScrollOutOfMaxUpdate()
    {
        float newPercent = percent;
        float destX = (PageCount-1)*640f;
        if (swipeScrollingContentDestLocalPos.x > destX + 0.01f)
        {
            float destPosPercent = Mathf.SmoothDamp(swipeScrollingContentDestLocalPos.x, mDestPosX, ref snapBackVelocity, 0.03f,
                Mathf.Infinity, tk2dUITime.deltaTime);
            swipeScrollingContentDestLocalPos.x = destPosPercent;
            newPercent = swipeScrollingContentDestLocalPos.x/(contentLength-visibleAreaLength);
        }
        else
        {
            swipeScrollingContentDestLocalPos.x = destX;
            mDestPosX = destX;
            tk2dUIManager.Instance.OnInputUpdate -= ScrollOutOfMaxUpdate;
            mIsScrolling = false;
        }
        if (newPercent != percent) {
            percent = newPercent;
            ContentContainerOffset = swipeScrollingContentDestLocalPos;
        }
    }
    
    /// <summary>
    /// Eases a negative overshoot back up to 0 without sending a page event.
    /// </summary>
    private void ScrollOutOfMinUpdate()
    {
        float newPercent = percent;
        if (swipeScrollingContentDestLocalPos.x < 0f - 0.01f)
        {
            float destPosPercent = Mathf.SmoothDamp(swipeScrollingContentDestLocalPos.x, mDestPosX, ref snapBackVelocity, 0.03f,
                Mathf.Infinity, tk2dUITime.deltaTime);
            swipeScrollingContentDestLocalPos.x = destPosPercent;
            newPercent = swipeScrollingContentDestLocalPos.x/(contentLength-visibleAreaLength);
        }
        else
        {
            swipeScrollingContentDestLocalPos.x = 0;
            mDestPosX = 0;
            tk2dUIManager.Instance.OnInputUpdate -= ScrollOutOfMinUpdate;
            mIsScrolling = false;
        }
        if (newPercent != percent) {
            percent = newPercent;
            ContentContainerOffset = swipeScrollingContentDestLocalPos;
        }
    }

    private void BackgroundButtonHoverOver()
    {
        if (allowScrollWheel == true) {
            if (isBackgroundButtonOver == false) {
                // Subscribes only on the first hover, so repeated hover-over events do not stack
                // the wheel handler.
                tk2dUIManager.Instance.OnScrollWheelChange += BackgroundHoverOverScrollWheelChange;
            }
            isBackgroundButtonOver = true;
        }
    }
    
    private void BackgroundButtonHoverOut()
    {
        if (isBackgroundButtonOver == true) {
            tk2dUIManager.Instance.OnScrollWheelChange -= BackgroundHoverOverScrollWheelChange;
        }
        isBackgroundButtonOver = false;
    }
	
	private Vector3 CalculateClickWorldPos(tk2dUIItem btn) {
        Vector2 pos = btn.Touch.position;
        Camera cam = tk2dUIManager.Instance.GetUICameraForControl(this.gameObject);
        // Projects the touch's screen point at the button's depth from the UI camera, then forces
        // z to the button's z so points from different updates share one plane.
        Vector3 worldPos = cam.ScreenToWorldPoint(new Vector3(pos.x, pos.y, btn.transform.position.z-cam.transform.position.z));
        worldPos.z = btn.transform.position.z;
        return worldPos;
    }
	
    
    /// <summary>
    /// Turns off the scrollbar if necessary.
    /// </summary>
    private void UpdateScrollbarActiveState()
    {
        // The scrollbar is shown only when the content is longer than the visible area.
        bool activateScrollbar = contentLength > visibleAreaLength;
        if (scrollBar != null && scrollBar.gameObject.activeSelf != activateScrollbar) {
            tk2dUIBaseItemControl.ChangeGameObjectActiveState(scrollBar.gameObject, activateScrollbar);
        }
    }

    /// <summary>
    /// Do the legwork for changing the content length or the visible area length.
    /// </summary>
    private void ContentLengthVisibleAreaLengthChange(float prevContentLength, float newContentLength, float prevVisibleAreaLength, float newVisibleAreaLength)
    {
        float prevPercent;
        // This guard tests the same new lengths that the division uses.
        if (newContentLength-newVisibleAreaLength != 0) {
            // Keeps the same offset in content units: new Value = old range * old Value / new
            // range. Example: range 1283 at 0.5 is offset 641.5; adding a fourth 640-wide page
            // makes the range 1923, giving 641.5 / 1923 ≈ 0.334.
            prevPercent = (prevContentLength-prevVisibleAreaLength)*Value/(newContentLength-newVisibleAreaLength);
        }else {
            prevPercent = 0;
        }
        this.contentLength = newContentLength;
        this.visibleAreaLength = newVisibleAreaLength;
        this.UpdateScrollbarActiveState();
        // Lengths are stored first so SetContentPosition, reached through the setter, uses the new
        // range; OnScroll fires only if the clamped value changed.
        this.Value = prevPercent;
    }
    
    private void UnpressAllUIItemChildren() {
    }

    /// <summary>
    /// Will send a message to the named object when content scrolls.  Sends message if the value changes.
    /// Message will be in the format:
    ///     target.Send(methodName, SendMessageOptions.DontRequireReceiver);
    /// </summary>
    private void TargetOnScrollCallback() {
        // Sends only when a target exists and the method name is non-empty; DontRequireReceiver
        // means a target without that method raises no error.
        if (SendMessageTarget != null && SendMessageOnScrollMethodName.Length > 0) {
            SendMessageTarget.SendMessage(SendMessageOnScrollMethodName, this, SendMessageOptions.DontRequireReceiver);
        }
    }
	
	/// <summary>
	/// Walks the hierarchy depth first, skipping children whose own active flag is off. Each mesh's
	/// local bounds corners are mapped into root space through the root's worldToLocal times the
	/// child's localToWorld, widening minMax in place.
	/// </summary>
	private static void GetRendererBoundsInChildren(Matrix4x4 rootWorldToLocal, Vector3[] minMax, Transform t)
    {
        MeshFilter mf = t.GetComponent<MeshFilter>();
        if (mf != null && mf.sharedMesh != null) {
            Bounds lb = mf.sharedMesh.bounds;
            Matrix4x4 t2l = rootWorldToLocal*t.localToWorldMatrix;
            for (int c = 0; c < 8; ++c) {
                Vector3 v = lb.center + Vector3.Scale(lb.extents, boxExtents[c]);
                Vector3 v2 = t2l.MultiplyPoint(v);
                minMax[0] = Vector3.Min(minMax[0], v2);
                minMax[1] = Vector3.Max(minMax[1], v2);
            }
        }

        int cc = t.childCount;
        for (int c = 0; c < cc; ++c) {
            Transform ct = t.GetChild(c);
            if (ct.gameObject.activeSelf) {
                GetRendererBoundsInChildren(rootWorldToLocal, minMax, ct);
            }
        }
    }
    
    /// <summary>
    /// Callback for the background layout item.  Adjusts the visible area length in accordance to the scroll axis.
    /// </summary>
    private void LayoutReshaped(Vector3 dMin, Vector3 dMax) {
        // Width changes by dMax - dMin when the edges move by those deltas. Example: dMin.x of -10
        // and dMax.x of 10 widen the visible area by 20.
        this.VisibleAreaLength += (scrollAxes == Axes.XAxis)?(dMax.x-dMin.x):(dMax.y-dMin.y);
    }
    
    /// <summary>
    /// Callback for the content layout container.  Pushes the layout container measure into the content length field.
    /// </summary>
    private void ContentLayoutChangeCallback() {
        if (contentLayoutContainer != null) {
            // Uses the container's inner size along the scroll axis as the new content length.
            Vector2 measure = contentLayoutContainer.GetInnerSize();
            ContentLength = (scrollAxes == Axes.XAxis)?(measure.x):(measure.y);
        }
    }
    
    //snap back速度
    private float snapBackVelocity = 0.0f;

    public delegate void PageChangedCallback(int pageIndex);

    public delegate bool PrePageChangedCallback(int curPageIndex, int targetPageIndex);
}
