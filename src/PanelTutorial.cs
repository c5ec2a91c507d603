/*
 * Shows the tutorial panel through the UI manager and runs the caller's callback when the panel
 * hides.
 */
using UnityEngine;
using SyreVik.Framework;
using System;
using SyreVik.UI;

public class PanelTutorial : UIBasePanel
{
  private const string NEW_USER_KEY = "NEW_USER_KEY";
  public const string NAME = "Title/PanelTutorial";
  public TextMesh MessageLabel;

  private Action _actionOnHide;

  public static bool ShowIfIsNewUser(Action inActionOnHide)
  {
    if (PlayerPrefs.HasKey(NEW_USER_KEY))
      return false;

    // The key is written before showing, so only the first call ever returns true.
    PlayerPrefs.SetInt(NEW_USER_KEY, 1);
    ShowMe(inActionOnHide);
    return true;
  }

  protected override void OnAwake()
  {
  }

  public static void ShowMe(Action inActionOnHide)
  {
    GameManager.GetFramework<UIManager>().ShowPanel(NAME, "AnchorCenter", inActionOnHide);
  }

  protected override void OnShow(object data)
  {
    // The show data must be an Action or null, or the cast throws.
    this._actionOnHide = (Action)data;
  }

  protected override void OnHide()
  {
    if (_actionOnHide != null)
      _actionOnHide();

    // Cleared so the callback runs once per show.
    _actionOnHide = null;
  }

  void OnBackgroundClicked()
  {
    Hide();
  }
}
