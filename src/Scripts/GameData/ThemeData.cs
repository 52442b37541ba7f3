/*
 * Holds one theme's table info, saved state and stages, and answers stage queries by linear scan.
 * IsNextStage relies on GetStageByIndex finding the stage index plus one.
 */
using UnityEngine;

public class ThemeData 
{
	public int index;
	public bool isShowClearEffect;

	public TableThemeInfo themeInfo;
	public SaveThemeInfoData saveData;

	public StageData[] stages;

	public ThemeData(int index, TableThemeInfo themeInfo, SaveThemeInfoData saveData)
	{
		this.index = index;
		this.themeInfo = themeInfo;
		this.saveData = saveData;
	}

	public StageData GetStageByIndex(int stageIndex)
	{
		for(int i = 0, max = stages.Length; i < max; i++)
		{
			if(stages[i].index == stageIndex)
			{
				return stages[i];
			}
		}

		return null;
	}

	public StageData GetLastOpenStage()
	{
		for(int i = 0, max = stages.Length; i < max; i++)
		{
			//재 시작
			if(stages[i].stageSaveData.isOpen && !stages[i].stageSaveData.isClear)
			{
				return stages[i];
			}
		}

		// When no stage is open and uncleared, the last stage is returned, so stages must not be
		// empty here.
		return stages[stages.Length - 1];
	}

	public bool IsNextStage(StageData stage)
	{
		if(GetStageByIndex(stage.index + 1) == null)
		{
			return false;
		}

		return true;
	}

	public int GetClearStageCount()
	{
		for(int i = 0, max = stages.Length; i < max; i++)
		{
			if(!stages[i].stageSaveData.isClear)
			{
				return i;
			}
		}

		// Counts only the leading run of cleared stages: flags clear, clear, unclear, clear give
		// 2.
		return stages.Length;
	}
}
