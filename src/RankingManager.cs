/*
 * Fetches leaderboard data: the server ranking through WWWManager, then, when logged into
 * Facebook, the app's scores through FB.API and each player's picture. Both lists are sorted by
 * score from highest and re-ranked from 1. Pictures are cached by FB id in m_FBPictureMap, and the
 * ranking panel is refreshed as each one arrives. A Facebook score for the current user above the
 * stored high score replaces it in UserManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SyreVik.UI;
using SyreVik.Util;
using SyreVik.Framework;
using SimpleJson;

public class RankData
{
    public string _id = string.Empty;
	public int Rank = 1;
	public string Name = string.Empty;
	public int Score = 0;
	public string FB = string.Empty;
    public Texture2D Image = null;
	
	public override string ToString()
	{
		return Name + " Score:" + Score + " FB:" + FB;
	}
}

public class RankDataContainer
{
	/// <summary>
	/// The player's own rank as sent by the server; it is copied to UserRank.
	/// </summary>
	public int Rank = 0;
	public List<RankData> Rankings = new List<RankData>();
}

class RankingManager : GameFramework
{
    public List<RankData> m_FBRankDataList = new List<RankData>();
	public List<RankData> m_ServerRankDataList = new List<RankData>();
	public Dictionary<string, Texture2D> m_FBPictureMap = new Dictionary<string, Texture2D>();
	
	public int UserRank = 0;
	
	/// <summary>
	/// Loads the server ranking first. When logged into FB, the callback runs only after the FB
	/// scores are also handled. On a request error the callback still runs, and the server list
	/// and UserRank keep their previous values.
	/// </summary>
	public void QueryRankInfo(Action inCallback)
	{
		JsonObject parameter = new JsonObject();
		parameter["_id"] = GameManager.GetFramework<UserManager>().ServerID;
		GameManager.GetFramework<WWWManager>().Request("OneballHandler.LoadRanking", parameter, (WWWError inError, JsonObject inResult) =>
		{	
			if (inError != null)
			{
				inCallback.Invoke();
				return;
			}

			RankDataContainer container = JsonSerializer.s_JsonSerializer.Deserialize<RankDataContainer>(inResult);
			
			UserRank = container.Rank;
			m_ServerRankDataList = container.Rankings;
			
			// Re-ranking replaces the Rank values sent by the server with list positions.
			SortRank(m_ServerRankDataList);
			
			if (FB.IsLoggedIn == false)
			{
				inCallback.Invoke();
			}
			else
			{
				QueryFBRank(inCallback);
			}
		});
	}
	
	private void SortRank(List<RankData> inServerRankDataList)
	{
		// Subtracting A from B sorts by highest score first. Ties still get distinct ranks: scores
		// 80, 50, 80 become 80 rank 1, 80 rank 2 and 50 rank 3.
		inServerRankDataList.Sort((inA, inB) => inB.Score - inA.Score);
		
		for (int i = 0; i < inServerRankDataList.Count; i++)
		{
			inServerRankDataList[i].Rank = i + 1;
		}
	}
	
	private void QueryFBRank(Action inCallback)
	{
		FB.API("/app/scores", HttpMethod.GET, inResult =>
		{
			if (String.IsNullOrEmpty(inResult.Error) == false)
			{
				inCallback.Invoke();
				return;
			}

			JsonObject data = SimpleJson.SimpleJson.DeserializeObject(inResult.Text) as JsonObject;
			if (data == null)
			{
				inCallback.Invoke();
				return;
			}
			
            // Cleared only after a successful parse, so an earlier failure keeps the previous
            // list.
            m_FBRankDataList.Clear();
			
			JsonArray dataArray = data["data"] as JsonArray;
            foreach (JsonObject scoreInfo in dataArray)
			{  
				RankData info = new RankData();	
				info.Score = int.Parse(scoreInfo["score"].ToString());
								
				info.Name = (scoreInfo["user"] as JsonObject)["name"].ToString();
                info.FB = (scoreInfo["user"] as JsonObject)["id"].ToString();
				
				m_FBRankDataList.Add(info);
                
                if (FB.UserId == info.FB && (info.Score > GameManager.GetFramework<UserManager>().HighScore))
                {
                    // Goes through the HighScore setter, which saves locally and uploads to the
                    // server and to Facebook.
                    GameManager.GetFramework<UserManager>().HighScore = info.Score;
                }
            }
			
			SortRank(m_FBRankDataList);
			
			// Picture requests are not awaited, so the callback runs before images arrive; each
			// image refreshes the panel when it lands.
			QueryAllImage();
			
			inCallback.Invoke();
		});
	}
	
	private void QueryAllImage()
	{
        foreach (RankData it in m_FBRankDataList)
		{
			QueryImage(it);
        }
	}
	
	private void QueryImage(RankData inData)
	{
        if (FB.IsLoggedIn)
        {
            // The current user's stored picture is put into the cache, so no request is made for
            // it.
            if (GameManager.GetFramework<UserManager>().FBPicture != null)
            {
                m_FBPictureMap[FB.UserId] = GameManager.GetFramework<UserManager>().FBPicture;
            }
        }
        
		// A cached id returns here without setting inData.Image.
		if (m_FBPictureMap.ContainsKey(inData.FB))
			return;
		
		FB.API("/" + inData.FB + "/picture", HttpMethod.GET, inResult => 
		{
			if (inResult.Texture != null)
			{
				m_FBPictureMap[inData.FB] = inResult.Texture;
                inData.Image = inResult.Texture;
				
				RankingUI ui = GameManager.GetFramework<UIManager>().GetPanel("Ranking/RankingUI") as RankingUI;			
				if (ui != null)
				{
					ui.RefleshAllImage();
				}
                
                if (FB.UserId == inData.FB)
                {
                    GameManager.GetFramework<UserManager>().FBPicture = inData.Image;
                }
			}
		});
	}
}
