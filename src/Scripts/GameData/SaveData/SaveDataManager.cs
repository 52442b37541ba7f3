/*
 * Central save layer: each nested node class owns one slice of player data and writes it as JSON
 * to its own file under persistentDataPath/Data. SaveTotalData writes every node in turn and then
 * the shared game.data counters. The nodes' CheckSaveData methods reconcile saved lists with the
 * game tables, appending a default record for each table index that has none, so later lookups by
 * index find an entry. The mission node can also take in a cloud copy of its data while keeping
 * some entries local.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public class SaveDataManager : Singleton<SaveDataManager>
{
    public SaveGameData saveGameData;

    [DataNode]
    public DailyGiftSaveData dailygift { get; private set; }
	[DataNode]
	public DailyMissionSaveData dailyMission { get; private set; }
	[DataNode]
	public MissionSaveData mission { get; private set; }
	[DataNode]
	public MyPageSaveData mypage { get; private set; }
    [DataNode]
    public SkinSaveData skin { get; private set; }
    [DataNode]
    public SoundSaveData sound { get; private set; }
    [DataNode]
    public StageSaveData stage { get; private set; }

	/// <summary>
	/// Writes the seven node files, then game.data last, which pulls its values fresh from
	/// DataManager.
	/// </summary>
	public void SaveTotalData()
	{
		dailygift.Save();

		dailyMission.Save();

		mission.Save();

		mypage.Save();

		skin.Save();

		sound.Save();

		stage.Save();

        SaveGameData();
	}

    public void SaveGameData()
    {
        // Copies the live counters from DataManager into the save record before serializing, so
        // the file reflects current values rather than those loaded at start.
        saveGameData.star = DataManager.Instance.star;

        saveGameData.hint = DataManager.Instance.hint;

        saveGameData.allHint = DataManager.Instance.allHint;

        saveGameData.refreshTime = DataManager.Instance.refreshTime;
        saveGameData.hintRefillTime = DataManager.Instance.hintRefillTime;
        saveGameData.allHintRefillTime = DataManager.Instance.allHintRefillTime;


        string path = string.Format("{0}/{1}/game.data", Application.persistentDataPath, "Data");

        string writeData = JsonConvert.SerializeObject(saveGameData);

        FileInOut.WriteFile(path, writeData, true);
    }

    public class DailyGiftSaveData
    {
        public SaveDailyGiftData saveDailyGiftData;

        public void Save()
        {
            // The file name string is used exactly as written; changing it would write to a
            // different file than any existing save.
            string path = string.Format("{0}/{1}/dilayGift.data", Application.persistentDataPath, "Data");

            string writeData = JsonConvert.SerializeObject(saveDailyGiftData);

            FileInOut.WriteFile(path, writeData, true);
        }
    }
    public class DailyMissionSaveData
	{
		public SaveDailyMissionData dailyMission;
		
		public void Save()
		{
			string path = string.Format("{0}/{1}/dailymission.data", Application.persistentDataPath, "Data");

			string writeData = JsonConvert.SerializeObject(dailyMission);

			FileInOut.WriteFile(path, writeData, true);
		}

		/// <summary>
		/// Fills gaps in this order: one entity per difficulty type, then one stage record per
		/// table mission.
		/// </summary>
		public void CheckSaveData()
		{
			CheckDailyMissionEntity();

			CheckDailyMissionStageData();
		}

		private void CheckDailyMissionEntity()
		{
			// Iterates the numeric range from EASY to HARD inclusive, casting each int back to the
			// enum type.
			for(int i = (int)DAILY_MISSION_TYPE.EASY, max = (int)DAILY_MISSION_TYPE.HARD; i <= max; i++)
			{
				DAILY_MISSION_TYPE type = (DAILY_MISSION_TYPE)i;

				SaveDailyMissionEntityData saveEntityData = dailyMission.GetDailyMissionEntityByType(type);

				if(saveEntityData == null)
				{
					// The first mission of a type has table index type*100+1, so a type whose
					// value is 2 looks up 201. A newly created type starts open when that mission
					// requires zero stars.
					TableDailyMission firstData = Singleton<TableManager>.Instance.dailyMission.GetDailyMissionByIndex(((int)type * 100) + 1);

					dailyMission.CreateDailyMissionEntity(type, firstData.required_star == 0);
				}
			}
		}

		private void CheckDailyMissionStageData()
		{
			// Creates a stage record for each table mission index that lacks one; existing records
			// are left untouched.
			TableDailyMission[] arrayTableMission = Singleton<TableManager>.Instance.dailyMission.m_arrayDailyMission;

			for(int i = 0, max = arrayTableMission.Length; i < max; i++)
			{
				SaveDailyMissionStageData saveMissionStageData = dailyMission.GetDailyStageDataByIndex(arrayTableMission[i].index);

				if(saveMissionStageData == null)
				{
					dailyMission.CreateDailyMissionStage(arrayTableMission[i].index);
				}
			}
		}

	}

	public class MissionSaveData
	{
		public SaveMissionData m_missionData;

		private readonly int notSaveIndexMin = 1;  //구글 클라우드에서 값을 지울경우에 fromJson에서 튕김..
		/// <summary>
		/// Together with the minimum, bounds mission indexes 1 to 5, which SetGoogleCloudSaveData
		/// takes from local data instead of the cloud copy.
		/// </summary>
		private readonly int notSaveIndexMax = 5;

		/// <summary>
		/// Adopts the given cloud record as the new mission data. Before that, it keeps the local
		/// refresh time and, for each index from 1 to 5, swaps the cloud entry for the local one.
		/// When the cloud list lacks that index, the Remove call removes nothing.
		/// </summary>
		public void SetGoogleCloudSaveData(SaveMissionData googleCloudData)
		{
			googleCloudData.m_refreshTime = this.m_missionData.m_refreshTime;

			for (int i = notSaveIndexMin; i <= notSaveIndexMax; i++)
			{
				SaveMissionItemData saveMissionData = GetMissionDataByIndex(googleCloudData, i);
				googleCloudData.m_listSaveMissionDatas.Remove(saveMissionData);
				saveMissionData = GetMissionDataByIndex(i);
				googleCloudData.m_listSaveMissionDatas.Add(saveMissionData);
			}

			this.m_missionData = googleCloudData;
		}

		public void Save()
		{
			string path = string.Format("{0}/{1}/mission.data", Application.persistentDataPath, "Data");

			string writeData = JsonConvert.SerializeObject(m_missionData);

			FileInOut.WriteFile(path, writeData, true);
		}
		public void CheckSaveData()
		{
			// Adds a zeroed item for each table mission index not yet saved; existing progress is
			// kept.
			TableMission[] arrayTableMission = Singleton<TableManager>.Instance.mission.m_arrayMission;

			for (int i = 0, max = arrayTableMission.Length; i < max; i++)
			{
				SaveMissionItemData saveMissionData = GetMissionDataByIndex(arrayTableMission[i].index);

				if (saveMissionData == null)
				{
					CreateMissionData(arrayTableMission[i].index);
				}
			}
		}

		public SaveMissionItemData GetMissionDataByIndex(int index)
		{
			for (int i = 0, max = m_missionData.m_listSaveMissionDatas.Count; i < max; i++)
			{
				if (m_missionData.m_listSaveMissionDatas[i].index == index)
				{
					return m_missionData.m_listSaveMissionDatas[i];
				}
			}

			return null;
		}

		/// <summary>
		/// Same search as the public overload, but over a given record; used on the cloud copy
		/// during the merge.
		/// </summary>
		private SaveMissionItemData GetMissionDataByIndex(SaveMissionData missionData, int index)
		{
			for (int i = 0, max = missionData.m_listSaveMissionDatas.Count; i < max; i++)
			{
				if (missionData.m_listSaveMissionDatas[i].index == index)
				{
					return missionData.m_listSaveMissionDatas[i];
				}
			}

			return null;
		}

		/// <summary>
		/// Starts the item at zero progress and zero claimed rewards and appends it without
		/// checking for an existing index, so callers check first.
		/// </summary>
		public SaveMissionItemData CreateMissionData(int index)
		{
			SaveMissionItemData saveData = new SaveMissionItemData();

			saveData.index = index;
			saveData.getRewardCount = 0;
			saveData.currentCount = 0;

			m_missionData.m_listSaveMissionDatas.Add(saveData);

			return saveData;
		}
	}

	public class MyPageSaveData
	{
		public List<SaveMyPageData> m_listMyPageData = new List<SaveMyPageData>();

		public void Save()
		{
			string path = string.Format("{0}/{1}/mypage.data", Application.persistentDataPath, "Data");

			string writeData = JsonConvert.SerializeObject(m_listMyPageData);

			FileInOut.WriteFile(path, writeData, true);
		}

		/// <summary>
		/// Appends a record for each table page index missing from the saved list; existing records
		/// are kept.
		/// </summary>
		public void CheckSaveData()
		{
			TableMyPage[] arrayTableMyPage = Singleton<TableManager>.Instance.mypage.m_arrayMyPage;

			for(int i = 0, max = arrayTableMyPage.Length; i < max; i++)
			{
				SaveMyPageData saveMyPageData = GetMyPageDataByIndex(arrayTableMyPage[i].index);

				if(saveMyPageData == null)
				{
					CreateMyPageData(arrayTableMyPage[i].index);
				}
			}
		}

		public SaveMyPageData GetMyPageDataByIndex(int index)
		{
			for(int i = 0, max = m_listMyPageData.Count; i < max; i++)
			{
				if(m_listMyPageData[i].index == index)
				{
					return m_listMyPageData[i];
				}
			}

			return null;
		}

		private void CreateMyPageData(int index)
		{
			SaveMyPageData data = new SaveMyPageData();

			data.index = index;
			// Indexes below MYPAGE_END map straight to the enum value with the same number; an
			// index equal to MYPAGE_END or above becomes REMOVEAD.
			data.type = (index < (int)MYPAGE_TYPE.MYPAGE_END) ? (MYPAGE_TYPE)index : MYPAGE_TYPE.REMOVEAD;

			m_listMyPageData.Add(data);
		}
	}

	public class SkinSaveData
	{
        public List<SaveSkinData> m_listSkin = new List<SaveSkinData>();

        public void Save()
        {
            string path = string.Format("{0}/{1}/skin.data", Application.persistentDataPath, "Data");

            string writeData = JsonConvert.SerializeObject(m_listSkin);

            FileInOut.WriteFile(path, writeData, true);
        }

        public SaveSkinData GetSkinDataByIndex(int index)
        {
            for (int i = 0, max = m_listSkin.Count; i < max; i++)
            {
                if (m_listSkin[i].index == index)
                {
                    return m_listSkin[i];
                }
            }

            return null;
        }

        public void CheckSaveData()
        {
            TableSkin[] arrayTableSkin = Singleton<TableManager>.Instance.skin.m_arraySkin;

            for (int i = 0, max = arrayTableSkin.Length; i < max; i++)
            {
                SaveSkinData saveSkinData = GetSkinDataByIndex(arrayTableSkin[i].index);

                if (saveSkinData == null)
                {
                    saveSkinData = CreateSkinData(arrayTableSkin[i].index);
                }

                // Items with theme 0 are marked owned on every check, including records already
                // saved with isGet false.
                if (arrayTableSkin[i].theme == 0)
                {
                    saveSkinData.isGet = true;
                }
            }
        }

        private SaveSkinData CreateSkinData(int index)
        {
			SaveSkinData data = new SaveSkinData();

			data.index = index;
			data.isGet = false;

            m_listSkin.Add(data);

            return data;
        }
	}

    public class SoundSaveData
    {
        public List<SaveSoundData> m_listSound = new List<SaveSoundData>();

        public void Save()
        {
            string path = string.Format("{0}/{1}/sound.data", Application.persistentDataPath, "Data");

            string writeData = JsonConvert.SerializeObject(m_listSound);

            FileInOut.WriteFile(path, writeData, true);
        }

        public SaveSoundData GetSoundDataByIndex(int index)
        {
            for (int i = 0, max = m_listSound.Count; i < max; i++)
            {
                if (m_listSound[i].index == index)
                {
                    return m_listSound[i];
                }
            }

            return null;
        }

		public void CheckSaveData()
		{
			TableSound[] arrayTableSound = Singleton<TableManager>.Instance.sound.m_arraySound;

			for(int i = 0, max = arrayTableSound.Length; i < max; i++)
			{
				SaveSoundData saveSoundData = GetSoundDataByIndex(arrayTableSound[i].index);

				if(saveSoundData == null)
				{
                    saveSoundData = CreateSoundData(arrayTableSound[i].index);
				}

                // Same rule as skins: theme-0 sounds are forced to owned on every check, whether
                // new or already saved.
                if(arrayTableSound[i].theme == 0)
                {
                    saveSoundData.isGet = true;
                }
			}
		}

		/// <summary>
		/// Only the index is set; isGet keeps whatever SaveSoundData starts with unless the theme-0
		/// rule in CheckSaveData sets it.
		/// </summary>
		private SaveSoundData CreateSoundData(int index)
		{
			SaveSoundData data = new SaveSoundData();

			data.index = index;

			m_listSound.Add(data);

			return data;
		}
	}

    public class StageSaveData
    {
		public List<SaveThemeData> saveStageDatas = new List<SaveThemeData>();

        /// <summary>
        /// Writes one file per theme, named by the theme's own index; for example, theme 3 goes to
        /// Data/theme_3.data.
        /// </summary>
        public void Save()
        {
            for(int i = 0, max = saveStageDatas.Count; i < max; i++)
            {
                string path = string.Format("{0}/{1}/theme_{2}.data", Application.persistentDataPath, "Data", saveStageDatas[i].saveThemeData.index);

                string writeData = JsonConvert.SerializeObject(saveStageDatas[i]);

                FileInOut.WriteFile(path, writeData, true);
            }
        }

        /// <summary>
        /// Saves a single theme and does nothing when no loaded theme has that index.
        /// </summary>
        public void Save(int themeIndex)
        {
			SaveThemeData saveData = GetSaveDataByModeAndThemeIndex(themeIndex);

            if(saveData == null)
            {
                return;
            }

			string path = string.Format("{0}/{1}/theme_{2}.data", Application.persistentDataPath, "Data", saveData.saveThemeData.index);

            string writeData = JsonConvert.SerializeObject(saveData);

			FileInOut.WriteFile(path, writeData, true);
		}

        /// <summary>
        /// Matches on the theme index alone and returns the first hit, or null.
        /// </summary>
        public SaveThemeData GetSaveDataByModeAndThemeIndex(int themeIndex)
        {
            for(int i = 0, max = saveStageDatas.Count; i < max; i++)
            {
                if(saveStageDatas[i].saveThemeData.index == themeIndex)
                {
                    return saveStageDatas[i];
                }
            }

            return null;
        }
    }
}
