using System.Collections.Generic;
using UnityEngine;

public class TableManager : Singleton<TableManager>
{
	[DataNode]
	public ThemeInfoTableData themeInfo { get; private set; }
	[DataNode]
	public DailyGiftTableData dailyGift { get; private set; }
	[DataNode]
	public DailyMissionTableData dailyMission { get; private set; }
	[DataNode]
	public InappTableData inapp { get; private set; }
	[DataNode]
	public MissionTableData mission { get; private set; }
	[DataNode]
	public SkinTableData skin { get; private set; }
	[DataNode]
	public SoundTableData sound { get; private set; }
	[DataNode]
	public MyPageTableData mypage { get; private set; }
	[DataNode]
	public PluginTableData plugin { get; private set; }

	public class ThemeInfoTableData
	{
		public TableMode[] m_arrayMode;
		public TableThemeInfo[] m_arrayThemeInfo;

		public TableThemeInfo[] GetTableThemeInfosByMode(MODE_TYPE mode)
		{
			List<TableThemeInfo> list = new List<TableThemeInfo>();

			for(int i = 0, max = m_arrayThemeInfo.Length; i < max; i++)
			{
				if(m_arrayThemeInfo[i].mode == mode)
				{
					list.Add(m_arrayThemeInfo[i]);
				}
			}

			return list.ToArray();
		}
	}

	public class DailyGiftTableData
	{
		public TableDailyGift[] m_arrayDailyGift;

		public TableDailyGift GetRandomDailyGiftByFeeling(DAILY_GIFT_FEELING feeling)
		{
			List<TableDailyGift> list = new List<TableDailyGift>();

			for(int i = 0, max = m_arrayDailyGift.Length; i < max; i++)
			{
				if(m_arrayDailyGift[i].feeling == feeling)
				{
					list.Add(m_arrayDailyGift[i]);
				}
			}

			return list[Random.Range(0, list.Count)];
		}
	}

	public class DailyMissionTableData
	{
		public TableDailyMission[] m_arrayDailyMission;
		public TableDailyMissionInfo[] m_arrayDailyMissionInfo;

		public TableDailyMission GetDailyMissionByIndex(int index)
		{
			for(int i = 0, max = m_arrayDailyMission.Length; i < max; i++)
			{
				if(m_arrayDailyMission[i].index == index)
				{
					return m_arrayDailyMission[i];
				}
			}

			return null;
		}

		// index = type * 100 + n
		public List<TableDailyMission> GetDailyMissionByType(DAILY_MISSION_TYPE type)
		{
			List<TableDailyMission> list = new List<TableDailyMission>();

			for(int i = 0, max = m_arrayDailyMission.Length; i < max; i++)
			{
				if(m_arrayDailyMission[i].index / 100 == (int)type)
				{
					list.Add(m_arrayDailyMission[i]);
				}
			}

			return list;
		}
	}

	public class InappTableData
	{
		public TableInappConsumable[] m_arrayConsume;
		public TableInappNonConsumable[] m_arrayNonConsume;

		public TableInappConsumable GetConsumeInappDataByIndex(int index)
		{
			for(int i = 0, max = m_arrayConsume.Length; i < max; i++)
			{
				if(m_arrayConsume[i].index == index)
				{
					return m_arrayConsume[i];
				}
			}

			return null;
		}

		public TableInappNonConsumable GetNotConsumeInappDataByIndex(int index)
		{
			for(int i = 0, max = m_arrayNonConsume.Length; i < max; i++)
			{
				if(m_arrayNonConsume[i].index == index)
				{
					return m_arrayNonConsume[i];
				}
			}

			return null;
		}
	}

	public class MissionTableData
	{
		public TableMission[] m_arrayMission;
	}

	public class SkinTableData
	{
		public TableSkin[] m_arraySkin;
	}

	public class SoundTableData
	{
		public TableSound[] m_arraySound;
	}

	public class MyPageTableData
	{
		public TableMyPage[] m_arrayMyPage;
	}

	public class PluginTableData
	{
		public PluginSetting pluginSetting;
	}
}
