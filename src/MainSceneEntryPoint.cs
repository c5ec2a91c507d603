/*
 * Shows the user HUD, main menu and stage list once the optional enter transition ends, and on
 * leaving runs the optional exit transition before switching scene.
 */
using UnityEngine;
using SyreVik.Framework;
using SyreVik.UI;
using SyreVik.Transition;

/// <summary>
/// The main entry point of the main scene.
/// </summary>
public class MainSceneEntryPoint : BaseEntryPoint {
	public BaseTransition EnterTransition;
	public BaseTransition ExitTransition;
	
	protected override void OnAwake()
	{
	}

	private void Start()
	{
		if (EnterTransition != null)
		{
			EnterTransition.Enter(delegate() {
				InitUI();
			});
		}
		else
		{
			InitUI();
		}
	}

	private void InitUI()
	{
		GameManager.GetFramework<UIManager>().ShowPanel("Main/PanelUserHud", "AnchorTop");
		GameManager.GetFramework<UIManager>().ShowPanel("Main/PanelMainMenu", "AnchorBottom");
		GameManager.GetFramework<UIManager>().ShowPanel("Main/PanelStageList", "AnchorTop");
	}

	/// <summary>
	/// Without an exit transition the scene switches at once.
	/// </summary>
	protected override void OnGoToNextScene (string nextScene)
	{
		if (ExitTransition != null)
		{
			ExitTransition.Exit(delegate() {
				GoNextScene();
			});
		}
		else
		{
			GoNextScene();			
		}
	}
}
