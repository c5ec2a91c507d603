/*
 * Credits panel that hides itself when its click handler runs.
 */
using UnityEngine;
using SyreVik.UI;


public class PanelCredit : UIBasePanel
{
    public const string NAME = "Main/PanelCredit";


    void OnClikced()
    {
        Hide();
    }
}
