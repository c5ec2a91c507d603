// Stand-in for 2D Toolkit's tk2dUIManager: raises OnInputUpdate every frame, and lets the host press,
// drag and release a UI item with touch 0.
using System;
using UnityEngine;

public class tk2dUIManager : MonoBehaviour
{
    private static tk2dUIManager instance;

    public event Action OnInputUpdate;
#pragma warning disable 67 // no scroll wheel on a touch screen
    public event Action<float> OnScrollWheelChange;
#pragma warning restore 67

    private tk2dUIItem pressedItem;
    private bool clickCancelled;

    /// <summary>The manager, made on its own object kept across scenes if there is none.</summary>
    public static tk2dUIManager Instance
    {
        get
        {
            if (Instance__NoCreate == null)
            {
                GameObject go = new GameObject("tk2dUIManager");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<tk2dUIManager>();
            }
            return instance;
        }
    }

    public static tk2dUIManager Instance__NoCreate
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<tk2dUIManager>();
            }
            return instance;
        }
    }

    void Update()
    {
        OnInputUpdate?.Invoke();
    }

    public Camera GetUICameraForControl(GameObject control)
    {
        Camera[] cameras = Camera.allCameras;
        return cameras.Length > 0 ? cameras[0] : null;
    }

    /// <summary>A drag on the given item took over: a pressed item under it gets no click on release.</summary>
    public void OverrideClearAllChildrenPresses(tk2dUIItem item)
    {
        if (pressedItem != null && pressedItem != item && pressedItem.transform.IsChildOf(item.transform))
        {
            clickCancelled = true;
        }
    }

    /// <summary>Puts touch 0 on the item at that screen position and sends its down. False if the
    /// item cannot be touched (inactive, disabled, or its collider is off).</summary>
    public bool Press(tk2dUIItem item, Vector2 screenPos)
    {
        Release();
        BoxCollider col = item.GetComponent<BoxCollider>();
        if (!item.isActiveAndEnabled || (col != null && !col.enabled))
        {
            return false;
        }
        EngineHost.SetTouch(screenPos);
        pressedItem = item;
        clickCancelled = false;
        item.SetTouchPosition(screenPos);
        item.SendDown();
        return true;
    }

    /// <summary>Moves touch 0 (and the pressed item's touch).</summary>
    public void Drag(Vector2 screenPos)
    {
        EngineHost.SetTouch(screenPos);
        if (pressedItem != null)
        {
            pressedItem.SetTouchPosition(screenPos);
        }
    }

    /// <summary>Sends the pressed item's release, then its click, and lifts touch 0.</summary>
    public void Release()
    {
        tk2dUIItem item = pressedItem;
        pressedItem = null;
        if (item != null)
        {
            item.SendRelease();
            if (!clickCancelled)
            {
                item.SendClick();
            }
        }
        EngineHost.ClearTouch();
    }
}
