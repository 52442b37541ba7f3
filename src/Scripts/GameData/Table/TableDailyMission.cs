public class TableDailyMission
{
	public int index;
	public string theme;
	public int required_star;
	public int rewardmin;
	public int rewardmax;
	public int inapp;
}

public class TableDailyMissionInfo
{
	public string translate;
}
