/*
 * A stage's settings (boss flag, level, batter, target scale and speed), parsed from the
 * "Tables/TableStage" resource. The first read of StageInfos runs Init, which keys each row by
 * Level, so a later row with the same Level replaces an earlier one. GetData hands out copies, so
 * callers can change them without touching the table.
 */
using System.Collections.Generic;
using SyreVik.Util;

public class StageInfo {
	private static Dictionary<int, StageInfo> _stStageInfos = null;
	public static Dictionary<int, StageInfo> StageInfos{
		get{
			if(_stStageInfos == null){
				Init();
			}
			return _stStageInfos;
		}
	}

	public static void Init(){
		var textAsset = UnityEngine.Resources.Load("Tables/TableStage") as UnityEngine.TextAsset;
		// If the asset is missing, _stStageInfos stays null. Each later read of StageInfos then
		// retries Init and returns null, so Count and GetData throw NullReferenceException.
		if(textAsset == null){
			UnityEngine.Debug.LogWarning("Tables/TableStage not found");
			return;
		}

		var dataTable = new DataTable(textAsset.text);
		var stageInfoList = dataTable.CreateDataObjectByTable<StageInfo>();
		_stStageInfos = new Dictionary<int, StageInfo>();
		foreach(var stageInfo in stageInfoList){
			_stStageInfos[stageInfo.Level] = stageInfo;
		}
	}

	public static int Count{
		get{
			return StageInfos.Count;
		}
	}

	public static StageInfo GetData(int inLevelId){
		StageInfo result;
		if(StageInfos.TryGetValue(inLevelId, out result)){
			// MemberwiseClone is enough here, because every field is a value type, so the copy
			// shares no state with the stored entry.
			return result.Clone();
		}
		return null;
	}

    public bool Boss = false;
	public int Level = 1;
	public int BatterId = 1;
    public float TargetScale = 1f;
    public float TargetSpeed = 1f;

	public StageInfo Clone(){
		return (StageInfo)MemberwiseClone();
	}
}
