using System.Collections.Generic;

public class SaveGoogleCloudData 
{
	public SaveGameData gameData;
	public SaveDailyGiftData dailyGiftData;
	public SaveDailyMissionData dailyMissionData;
	public SaveMissionData missionData;
	public List<SaveMyPageData> listMyPageData;
	public List<SaveSkinData> listSkinData;
	public List<SaveSoundData> listSoundData;
	public List<SaveThemeData> listThemeData;
	public bool isRemoveAD;

	public SaveGoogleCloudData() { }

	public SaveGoogleCloudData(bool isCurrentData)
	{
		if (!isCurrentData)
		{
			return;
		}

		SaveDataManager saveDataManager = Singleton<SaveDataManager>.Instance;

		saveDataManager.SaveGameData();

		gameData = saveDataManager.saveGameData;
		dailyGiftData = saveDataManager.dailygift.saveDailyGiftData;
		dailyMissionData = saveDataManager.dailyMission.dailyMission;
		missionData = saveDataManager.mission.m_missionData;
		listMyPageData = saveDataManager.mypage.m_listMyPageData;
		listSkinData = saveDataManager.skin.m_listSkin;
		listSoundData = saveDataManager.sound.m_listSound;
		listThemeData = saveDataManager.stage.saveStageDatas;
		isRemoveAD = Singleton<DataManager>.Instance.isRemoveAD;
	}

	public void SetData()
	{
		SaveDataManager saveDataManager = Singleton<SaveDataManager>.Instance;
		DataManager dataManager = Singleton<DataManager>.Instance;
		ModeData selectMode = dataManager.stage.m_selectModeData;
		StageData selectStage = dataManager.stage.m_selectStageData;
		DailyMissionData selectMission = dataManager.dailyMission.m_selectDailyMission;
		DailyMissionStageData selectMissionStage = dataManager.dailyMission.m_selectDailyMissionStage;

		saveDataManager.saveGameData = gameData;
		saveDataManager.dailygift.saveDailyGiftData = dailyGiftData;
		saveDataManager.dailyMission.dailyMission = dailyMissionData;
		saveDataManager.mission.SetGoogleCloudSaveData(missionData);
		saveDataManager.mypage.m_listMyPageData = listMyPageData;
		saveDataManager.skin.m_listSkin = listSkinData;
		saveDataManager.sound.m_listSound = listSoundData;
		saveDataManager.stage.saveStageDatas = listThemeData;

		saveDataManager.dailyMission.CheckSaveData();
		saveDataManager.mission.CheckSaveData();
		saveDataManager.skin.CheckSaveData();
		saveDataManager.sound.CheckSaveData();
		saveDataManager.mypage.CheckSaveData();

		dataManager.dailygift.SetData();
		dataManager.SetData();
		dataManager.stage.SetData();
		dataManager.dailyMission.SetData();
		dataManager.mission.SetData();
		dataManager.skin.SetData();
		dataManager.sound.SetData();
		dataManager.mypage.SetData();

		if (selectStage != null)
		{
			dataManager.stage.SelectModeType(selectMode.type);
			dataManager.stage.SelectThemeIndex(selectStage.themeIndex);
			dataManager.stage.SelectStageIndex(selectStage.index);
		}

		if (selectMission != null)
		{
			dataManager.dailyMission.SetSelectDailyMission(selectMission.type);
			dataManager.dailyMission.SetSelectDailyMissionStage(dataManager.dailyMission.m_selectDailyMission.GetDailyMissionStageDataByIndex(selectMissionStage.index));
		}

		dataManager.CheckNewDay();
		dataManager.SetRemoveAD(isRemoveAD || dataManager.isRemoveAD);

		saveDataManager.SaveTotalData();
	}
}
