/*
 * Loads batter rows from the Tables/TableBatter text asset on the first access of BatterDatas and
 * keys them by Id. GetData returns a BatterData with default values for an unknown id.
 */
using System.Collections.Generic;
using UnityEngine;
using SyreVik.Util;

public class BatterData
{
	public int Id = 0;
	public string TextureName = "Texture/che/che01";
	public string HeadName = "che01_head";
    
    private static Dictionary<int, BatterData> _stBatterDatas = null;
	public static Dictionary<int, BatterData> BatterDatas {
        get
        {
            if (_stBatterDatas == null)
            {
                Init();
            }
            return _stBatterDatas;
        }
    }

	/// <summary>
	/// When the asset is missing, the dictionary stays null and the next BatterDatas access runs
	/// Init again.
	/// </summary>
	public static void Init()
    {
		TextAsset file = Resources.Load("Tables/TableBatter") as TextAsset;
        if (file == null)
        {
			Debug.LogWarning("Tables/TableBatters not found");
            return;
        }
        
        _stBatterDatas = new Dictionary<int, BatterData>();
		DataTable dataTable = new DataTable(file.text);
		
		BatterData[] datas = dataTable.CreateDataObjectByTable<BatterData>();
		
		foreach (BatterData data in datas)
		{	
			// A duplicate Id replaces the earlier row.
			_stBatterDatas[data.Id] = data;
		}
    }
    
    public static BatterData GetData(int inId)
    {
        BatterData result;
        if (BatterDatas.TryGetValue(inId, out result))
        {
            return result;
        }
        return new BatterData();
    }
}
