/*
 * Steps through stage data by index. NewGame resets to -1 and advances to 0. Each NextLevel sends
 * SetEnemy with that stage's Enemy, or calls GameOver when StageDataLoader has no data for the
 * index.
 */
using System;
using UnityEngine;
using SyreVik.Framework;

public class StageData
{
    public int Index = -1;
    public string Enemy; 
}

public class StageManager : GameFramework
{    
    /// <summary>
    /// Starts at -1 so the first NextLevel increment reads stage 0.
    /// </summary>
    private int mCurrentLevel = -1;
    
    public void NewGame()
    {
        Debug.Log("new game");
        mCurrentLevel = -1;
        NextLevel();
    }

    public void NextLevel()
    {
        // Logs the index from before the increment.
        Debug.Log("next level " + mCurrentLevel);
        mCurrentLevel++;
        
        StageData data = StageDataLoader.GetStageData(mCurrentLevel);
        if (data != null)
        {
            GameManager.Instance.SendMessage("SetEnemy", data.Enemy);
        }
        else
        {
            GameOver();
        }
    }
    
    public void GameOver()
    {
        Debug.Log("game over " + mCurrentLevel);
    }        
}
