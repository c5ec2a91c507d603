/*
 * Plays the batter's idle and swing animations and reports when a swing ends. Awake registers for
 * BatterSwingTriggered, which BallTrack sends, and the handler starts the bat_hit swing. Update
 * watches animator layer 0 and moves Swing and Swing02 to SwingEnd, which sends BatterSwingEnd.
 * Reset swaps the texture and returns to idle.
 */
using System;
using UnityEngine;
using SyreVik.Framework;

public class Batter : MonoBehaviour
{      
    public enum eStatus
    {
        Idle,
        Swing,
        Swing01,
        SwingBattle,
        Swing02,
        SwingEnd
    }
    
    private eStatus _status = eStatus.Idle;
    
    public static readonly int BatterCount = 35;
    
    public static int RandomBatterId
    {
        get
        {
            // Random.Range with ints excludes the maximum, so ids run from 1 to 35.
            return UnityEngine.Random.Range(0, BatterCount) + 1;
        }
    }
    
    public eStatus Status {
        get { return _status; }
    }

    public Animator TheAnimator;
    public MeshRenderer TheRenderer;

    void Awake()
    {
        // Registered on this instance and removed with the same key in OnDestroy.
        GameManager.Instance.RegisterEvent("BatterSwingTriggered", this, OnGameEventBatterSwingTriggered);
    }
    
    void OnDestroy()
    {
        GameManager.Instance.UnRegisterEvent("BatterSwingTriggered", this);
    }

    void Start()
    {
        Idle();
    }

    void Update()
    {
        // Only Swing and Swing02 finish here, when layer 0 passes 99% of its state. Swing01 and
        // SwingBattle never reach SwingEnd from this check. Until the animator starts the swing,
        // layer 0 still reports the looping idle, whose time is not the swing's.
        AnimatorStateInfo stateInfo = TheAnimator.GetCurrentAnimatorStateInfo(0);
        if (!stateInfo.IsName("bat_idle") && stateInfo.normalizedTime > 0.99)
        {
            switch (_status)
            {
                case eStatus.Swing:
                    SwingEnd();
                    break;
                case eStatus.Swing02:
                    SwingEnd();
                    break;
            }
        }
    }

    public void Reset(string inTextureName)
    {
        Debug.Log("Batter SwapTexture " + inTextureName);
        SwapTexture(inTextureName);
        Idle();
    }

    public void Swing()
    {
        Debug.Log("Batter.Swing");
        _status = eStatus.Swing;
        TheAnimator.Play("bat_hit");
        // Swing and Swing01 send BatterSwing; Swing02 sends nothing when it starts.
        GameManager.Instance.SendMessage("BatterSwing");
    }

    public void Swing01()
    {
        Debug.Log("Batter.Swing01");
        _status = eStatus.Swing01;
        TheAnimator.Play("bat_hit01");
        GameManager.Instance.SendMessage("BatterSwing");
    }

    public void Swing02()
    {
        Debug.Log("Batter.Swing02");
        _status = eStatus.Swing02;
        TheAnimator.Play("bat_hit02");
    }

    private void SwingEnd()
    {
        Debug.Log("Batter swing end");
        _status = eStatus.SwingEnd;
        GameManager.Instance.SendMessage("BatterSwingEnd");
    }

    public void Idle()
    {
        _status = eStatus.Idle;
        TheAnimator.Play("bat_idle");
    }

    public void SwapTexture(string inTextureName)
    {
        // Resources.Load returns null for a missing name, and that null is still assigned. Writing
        // sharedMaterial changes every renderer that uses the material.
        Texture2D tex = (Texture2D)Resources.Load(inTextureName, typeof(Texture2D));
        if (TheRenderer != null && TheRenderer.sharedMaterial != null)
        {
            TheRenderer.sharedMaterial.mainTexture = tex;
        }
    }

    private void OnGameEventBatterSwingTriggered(object data)
    {
        Debug.Log("Batter.onGameEventBatterHitTriggered");
        Swing();
    }
}
