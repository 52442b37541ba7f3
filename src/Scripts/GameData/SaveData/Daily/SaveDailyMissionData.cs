/*
 * Serializable save record for daily missions: one entry per difficulty type and one stage record
 * per table mission index. Each is found by linear search, and the Create methods append a new one
 * without checking whether it already exists.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class SaveDailyMissionData 
{
    public List<SaveDailyMissionEntityData> listMissionDatas = new List<SaveDailyMissionEntityData>();
	public List<SaveDailyMissionStageData> listStageDatas = new List<SaveDailyMissionStageData>();

	public SaveDailyMissionEntityData GetDailyMissionEntityByType(DAILY_MISSION_TYPE type)
	{
		for(int i = 0, max = listMissionDatas.Count; i < max; i++)
		{
			if(listMissionDatas[i].type == type)
			{
				return listMissionDatas[i];
			}
		}

		return null;
	}

    /// <summary>
    /// Returns the first record whose index matches, or null, which callers use to decide whether
    /// to create one.
    /// </summary>
    public SaveDailyMissionStageData GetDailyStageDataByIndex(int dailyMissionIndex)
	{
		for(int i = 0, max = listStageDatas.Count; i < max; i++)
		{
			if(listStageDatas[i].index == dailyMissionIndex)
			{
				return listStageDatas[i];
			}
		}

		return null;
	}

	public void CreateDailyMissionEntity(DAILY_MISSION_TYPE type, bool isOpen)
	{
        SaveDailyMissionEntityData saveData = new SaveDailyMissionEntityData(type, isOpen);

		listMissionDatas.Add(saveData);
	}

    public void CreateDailyMissionStage(int dailyMissionIndex)
    {
        SaveDailyMissionStageData saveData = new SaveDailyMissionStageData(dailyMissionIndex);

        listStageDatas.Add(saveData);
    }
}
