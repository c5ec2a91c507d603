/*
 * Stage selection list: on each show it fills ListContent with one cell per StageDataLoader entry,
 * reusing cells from earlier shows, and clicking any cell changes the scene to GameScene.
 */
using UnityEngine;
using SyreVik.UI;
using SyreVik.Framework;
using System.Collections.Generic;

public class PanelStageList : UIBasePanel
{
    public const string NAME = "Main/PanelStageList";
	public UIStageItemCell StageItemPrefab;
	public GameObject ListContent;
    private List<UIStageItemCell> mItems = new List<UIStageItemCell>();


    protected override void OnAwake()
	{
		// The prefab serves as a hidden template under the panel; copies are activated when they
		// are made.
		StageItemPrefab.transform.parent = transform;
		StageItemPrefab.gameObject.SetActive(false);
	}


	protected override void OnShow(object data)
	{
		RefreshList();
	}
	
	void RefreshList()
	{
		int maxCount = StageDataLoader.StageDatas.Count;
		for(int n = 0; n < maxCount; n++ )
		{
			StageData data = StageDataLoader.GetStageData(n);
			UIStageItemCell item = null;
			// Cells are reused by index, and the click handler is attached only when a cell is
			// created, so it is never subscribed twice.
			if(n < mItems.Count)
			{
				item = mItems[n];
			}
			else
			{
				item = Object.Instantiate(StageItemPrefab) as UIStageItemCell;
                item.gameObject.SetActive(true);
				item.OnItemClicked += OnStageItemClicked;
                item.transform.parent = ListContent.transform;
                item.transform.localPosition = Vector3.zero;
                mItems.Add(item);
			}
			
			item.SetData(data);
		}
		
        UICommon.SortScrollableAreaGridItem(ListContent.transform, 0f, 60f);
	}

    void OnStageItemClicked(StageData data)
    {
        Debug.Log(string.Format("stage {0} is Clicked",data.Index));
		EntryPointHelper.SendEvent(EntryEvent.UI_GO_NEXT_SCENE,"GameScene");
    }
}
