/*
 * Loads the "StageList" table on first access into a dictionary keyed by each row's Index, and
 * returns null from GetStageData for an index that is not present.
 */
using UnityEngine;
using SyreVik.Util;
using System.Collections.Generic;

public class StageDataLoader
{
    private static Dictionary<int, StageData> sStageDatas;
    public static Dictionary<int, StageData> StageDatas
    {
        get
        {
            if (sStageDatas == null)
            {
                // The dictionary must exist before LoadTable runs, because LoadTable adds to it.
                // If loading throws partway, the partly filled dictionary stays and is not
                // reloaded.
                sStageDatas = new Dictionary<int, StageData>();
                LoadTable();
            }
            return sStageDatas;
        }
    }
    private static void LoadTable()
    {
        var datas = FileReader.CreateDataObjectByTable<StageData>("StageList");
        foreach (var data in datas)
        {
            // Dictionary.Add throws ArgumentException if two rows share an Index.
            sStageDatas.Add(data.Index, data);
        }
    }


    public static StageData GetStageData(int index)
    {
        StageData stageData = null;
        StageDatas.TryGetValue(index, out stageData);
        return stageData;
    }
}
