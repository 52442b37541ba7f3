/// <summary>
/// Holds one daily mission: its type and translate text from the table row, plus saved state and
/// stages assigned later. Open marks the saved entry open, so m_saveMissionData must be set first.
/// </summary>
public class DailyMissionData
{
	public DAILY_MISSION_TYPE type;
	public int requestStar;
	public string translate;

	public SaveDailyMissionEntityData m_saveMissionData;
	public DailyMissionStageData[] m_arrayDailyMissionStages;

	public DailyMissionData(){}

	public DailyMissionData(DAILY_MISSION_TYPE type, TableDailyMissionInfo tableData)
	{
		this.type = type;
		translate = tableData.translate;
	}

	public void Open()
	{
		m_saveMissionData.isOpen = true;
	}

	public DailyMissionStageData GetDailyMissionStageDataByIndex(int index)
	{
		for(int i = 0, max = m_arrayDailyMissionStages.Length; i < max; i++)
		{
			if(m_arrayDailyMissionStages[i].index == index)
			{
				return m_arrayDailyMissionStages[i];
			}
		}

		// No stage carrying that index gives null.
		return null;
	}
}
