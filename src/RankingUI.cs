/*
 * Ranking panel switching between a Facebook friends list and a world server list, plus a row for
 * the current user. It queries RankingManager only when an update event arrived since the last
 * query, otherwise redrawing cached lists; each redraw destroys and rebuilds all rows.
 */
using UnityEngine;
using SyreVik.UI;
using SyreVik.Framework;
using System.Collections.Generic;


public class RankingUI : UIBasePanel {
	public const string NAME = "Ranking/RankingUI";

	public RankItem RankItemPrefab;
	public GameObject ListContent;
	public RankItem UserRankItem;

	public GameObject FBButton;
	public GameObject WorldButton;

	List<RankItem> RankItemList = new List<RankItem>();

	/// <summary>
	/// Both start true, so the first show queries the server and opens on the Facebook tab.
	/// </summary>
	bool m_IsFBState = true;
	bool m_IsDataUpdated = true;

	void SetIsFBState(bool inIsFB)
	{
	    m_IsFBState = inIsFB;

		// Without a Facebook login the world list is forced and the Facebook button is disabled.
		if(!FB.IsLoggedIn)
			m_IsFBState = false;

		// The button of the list now shown gets false and the other one true.
		if(m_IsFBState)
		{
			UICommon.SetEnableRadioButton(FBButton,false);
			UICommon.SetEnableRadioButton(WorldButton,true);
		}
		else
		{
			UICommon.SetEnableRadioButton(FBButton,true);
			UICommon.SetEnableRadioButton(WorldButton,false);
		}

		if(!FB.IsLoggedIn)
		{
			UICommon.SetEnableButton(FBButton,false);
		}
		RefreshItem();
	}

	protected override void OnShow(object data)
	{
		
		if(!m_IsDataUpdated)
		{
			SetIsFBState(true);
			return;
		}
		m_IsDataUpdated = false;
		GameManager.GetFramework<RankingManager>().QueryRankInfo(()=>
		{
			
			
			SetIsFBState(true);
		});
	}

	// Use this for initialization
	void Awake () {

		RankData data = new RankData();
		data.Score = GameManager.GetFramework<UserManager>().HighScore;
		data.Name = GameManager.GetFramework<UserManager>().Name;
		data.Rank = GameManager.GetFramework<RankingManager>().UserRank;

		UserRankItem.RankData = data;

		RankItemPrefab.transform.parent = this.transform;
		RankItemPrefab.gameObject.SetActive(false);

		// Any update event, from any sender, marks the data stale for the next show.
		ObjectEventControl.Instance.OnUpdataEvent += OnUserUpdataEvent;
	}

	void OnDestroy()
	{
		ObjectEventControl.Instance.OnUpdataEvent -= OnUserUpdataEvent;
	}

	void OnUserUpdataEvent(object inSender, object inData)
	{
		m_IsDataUpdated = true;
	}

	void Start () {
	
	}


	public void RefleshAllImage()
	{
		UserRankItem.RefleshAllImage();
		foreach(RankItem rankItem in RankItemList)
		{
			rankItem.RefleshAllImage();
		}
	}

	void RefreshItem()
	{
		foreach(RankItem rankItem  in RankItemList)
		{
			// Detaching first matters because Destroy only takes effect at the end of the frame,
			// so old rows would otherwise still sit under ListContent when the new rows are
			// sorted.
			rankItem.transform.parent = null;
			Destroy(rankItem.gameObject);
		}

		RankItemList.Clear();
		RankingManager rankMgr = GameManager.GetFramework<RankingManager>();



		List<RankData> rankDataList = rankMgr.m_FBRankDataList;
		if(!m_IsFBState)
			rankDataList = rankMgr.m_ServerRankDataList;

		foreach(RankData item in rankDataList)
		{
			RankItem rankItem = Object.Instantiate(RankItemPrefab) as RankItem;
			rankItem.gameObject.SetActive(true);
			
			rankItem.RankData = item;

			rankItem.transform.parent = ListContent.transform;
			rankItem.transform.localPosition = Vector3.zero;
			RankItemList.Add(rankItem);
		}
		UICommon.SortScrollableAreaGridItem(ListContent.transform,0,5);

		UserRankItem.RankData.Score = GameManager.GetFramework<UserManager>().HighScore;
		UserRankItem.RankData.Name = GameManager.GetFramework<UserManager>().Name;
		// Rank 0 hides the user's rank marker unless a match is found; on the Facebook tab the
		// rank comes from the entry whose FB id equals the signed-in user's.
		UserRankItem.RankData.Rank = 0;
		if(m_IsFBState)
		{
			foreach(RankData rankData in rankDataList)
			{
				if(rankData.FB == FB.UserId)
				{
					UserRankItem.RankData.Rank = rankData.Rank;
					break;
				}
			}
		}
		else
		{
			UserRankItem.RankData.Rank = GameManager.GetFramework<RankingManager>().UserRank;
		}

		if(FB.IsLoggedIn)
		{
			UserRankItem.RankData.FB = FB.UserId;
		}

		// Self-assignment runs the RankItem setter so the fields edited above are drawn.
		UserRankItem.RankData = UserRankItem.RankData;
	}

	void OnExit()
	{
		Hide();
	}

	void OnFBClick()
	{
		SetIsFBState(true);
	}
	void OnWorldClick()
	{
		SetIsFBState(false);
	}
}
