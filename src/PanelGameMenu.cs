/*
 * A panel anchored top-left whose pause handler opens PanelPauseMenu in the centre; the static
 * ShowMe and HideMe open and close it by its path.
 */
using UnityEngine;

using SyreVik.UI;
using SyreVik.Framework;
using SyreVik.Util;

public class PanelGameMenu : UIBasePanel
{
    public const string NAME  = "Game/PanelGameMenu";

    private void OnPauseClicked()
    {
        OpenPanel(PanelPauseMenu.NAME, "AnchorCenter");    

    }

  

    public static void ShowMe()
    {
        GameManager.GetFramework<UIManager>().ShowPanel(NAME, "AnchorTopLeft");
    }

    public static void HideMe()
    {
        GameManager.GetFramework<UIManager>().HidePanel(NAME);
    }
}
