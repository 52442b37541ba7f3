using System;
using System.Collections.Generic;

public class SaveMissionData 
{
	public DateTime m_refreshTime;
	public List<SaveMissionItemData> m_listSaveMissionDatas = new List<SaveMissionItemData>();

	public SaveMissionData() { }
}

public class SaveMissionItemData 
{
	public int index;
	public int currentCount;
	public int getRewardCount;
	public bool isGetReward;

	public SaveMissionItemData() { }
}
