/*
 * Ad banner panel that only adds its lookup name to UIBasePanel.
 */
using UnityEngine;
using SyreVik.UI;

public class PanelAdBanner : UIBasePanel
{
    public const string NAME = "PanelAdBanner";
}
