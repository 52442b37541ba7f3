/*
 * Serializable per-mission stage record keyed by index; the constructor sets only index and leaves
 * theme, stage and isLast at their defaults.
 */
using System;

[Serializable]
public class SaveDailyMissionStageData 
{
	public int index;
	public int themeIndex;
	public int stageIndex;
	public bool isLast;

    public SaveDailyMissionStageData() { }

	public SaveDailyMissionStageData(int index)
	{
		this.index = index;
	}
}
