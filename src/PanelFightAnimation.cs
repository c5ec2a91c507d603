/*
 * A panel type with no behaviour of its own, opened by PanelFight under
 * "Game/PanelFightAnimation".
 */
using UnityEngine;

using SyreVik.UI;
using SyreVik.Framework;
using SyreVik.Util;

public class PanelFightAnimation : UIBasePanel
{
}
