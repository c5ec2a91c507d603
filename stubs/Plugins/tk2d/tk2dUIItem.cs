// Stand-in for 2D Toolkit's tk2dUIItem: a touchable UI item. tk2dUIManager presses and releases it;
// it raises its events and sends its method names to sendMessageTarget.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
    public GameObject sendMessageTarget;
    public string SendMessageOnDownMethodName = "";
    public string SendMessageOnReleaseMethodName = "";
    public string SendMessageOnClickMethodName = "";

    public event Action OnDown;
    public event Action OnRelease;
    public event Action OnClick;
#pragma warning disable 67 // a touch screen has no hover
    public event Action OnHoverOver;
    public event Action OnHoverOut;
#pragma warning restore 67

    private tk2dUITouch touch;

    /// <summary>The finger on this item (its last position once lifted).</summary>
    public tk2dUITouch Touch
    {
        get { return touch; }
    }

    internal void SetTouchPosition(Vector2 position)
    {
        touch = new tk2dUITouch(position);
    }

    internal void SendDown()
    {
        Send(OnDown, SendMessageOnDownMethodName);
    }

    internal void SendRelease()
    {
        Send(OnRelease, SendMessageOnReleaseMethodName);
    }

    internal void SendClick()
    {
        Send(OnClick, SendMessageOnClickMethodName);
    }

    /// <summary>Raises the event and sends the method name; an exception is logged, as Unity does.</summary>
    void Send(Action handler, string methodName)
    {
        try
        {
            handler?.Invoke();
        }
        catch (Exception e)
        {
            Debug.LogError(e.ToString());
        }
        if (sendMessageTarget != null && !string.IsNullOrEmpty(methodName))
        {
            sendMessageTarget.SendMessage(methodName);
        }
    }
}
