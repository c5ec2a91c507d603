/*
 * A debug IMGUI menu named "TestMenu" with two buttons that call StageManager.NewGame and
 * StageManager.GameOver.
 */
using UnityEngine;
using SyreVik.Util;
using SyreVik.Framework;

public class TestMenu : BaseGUIMenu
{
    public TestMenu()
        : base("TestMenu")
    {
    }

    public override void OnGUI()
    {
        // The two 100×40 buttons are stacked at y 40 and y 80 on the left edge.
        if(GUI.Button(new Rect(0,40,100,40), "new game"))
        {
            GameManager.GetFramework<StageManager>().NewGame();
        }

        if(GUI.Button(new Rect(0,80,100,40), "game over"))
        {
            GameManager.GetFramework<StageManager>().GameOver();
        }
    }
}
