/*
 * Serializable saved state for one daily mission; ResetData clears the clear and reward-effect
 * flags but keeps type, open state and rewardHint.
 */
using System;

[Serializable]
public class SaveDailyMissionEntityData 
{
	public DAILY_MISSION_TYPE type;
	public bool isOpen;
	public bool isClear;
	public bool isShowRewardEffect;

	public int rewardHint;

    public SaveDailyMissionEntityData() { }

	public SaveDailyMissionEntityData(DAILY_MISSION_TYPE type, bool isOpen)
	{
		this.type = type;
		this.isOpen = isOpen;

		ResetData();
	}

	public void ResetData()
	{
		isClear = false;
		isShowRewardEffect = false;
	}
}
