/// <summary>
/// Links one daily mission stage's index to its table row and saved progress.
/// </summary>
public class DailyMissionStageData
{
	public int index;

	public TableDailyMission m_tableData;
	public SaveDailyMissionStageData m_saveData;
}
