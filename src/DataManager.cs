using System;

using System.Collections.Generic;
using UnityEngine;

using System.Xml.Serialization;
using UnityEngine.Purchasing;

public partial class DataManager : Singleton<DataManager>
{
    public const string KEY_GOOGLE_LOGIN_ENABLE = "KEY_GOOGLE_LOGIN_ENABLE";
    public const string KEY_GET_LOAD_CLEAR_DATA = "KEY_GET_LOAD_CLEAR_DATA";
    public const string KEY_GET_LANGUAGE = "KEY_GET_LANGUAGE";
    public const string KEY_GET_BGM_ON = "KEY_GET_BGM_ON";
    public const string KEY_GET_SFX_ON = "KEY_GET_SFX_ON";
    public const string KEY_GET_SKIN_SELECT = "KEY_GET_SKIN_SELECT";
    public const string KEY_GET_SOUND_SELECT = "KEY_GET_SOUND_SELECT";
    public const string KEY_IS_SHOW_REVIEW = "KEY_IS_SHOW_REVIEW";
    public const string KEY_CLEAR_TUTORIAL_FIRST = "KEY_CLEAR_TUTORIAL_FIRST";
    public const string KEY_CLEAR_TUTORIAL_SECOND = "KEY_CLEAR_TUTORIAL_SECOND";
    public const string KEY_REMOVE_AD = "KEY_REMOVE_AD";
    public const string KEY_CHECK_TERM_USE = "KEY_CHECK_TERM_USE";

    public EventInteger event_change_star = new EventInteger();

    public EventInteger event_change_hint = new EventInteger();
    public EventInteger event_change_hintRefillTime = new EventInteger();
    float hintRefillCheckTime;

    public EventInteger event_change_allHint = new EventInteger();
    public EventInteger event_change_allHintRefillTime = new EventInteger();
    float allHintRefillCheckTime;



    public EventVoid event_change_sound_onoff = new EventVoid();
    public EventVoid event_change_languege = new EventVoid();
    public EventVoid event_change_saveResult = new EventVoid();

    public EventVoid event_change_skin = new EventVoid();
    public EventVoid event_change_sound = new EventVoid();
    #region [DataNode] Data

    [DataNode]
    public GameDailyGifData dailygift
    {
        get;
        private set;
    }

    [DataNode]
    public GameDailyMissionData dailyMission
    {
        get;
        private set;
    }

    [DataNode]
    public GameBoostInfoData gameboost
    {
        get;
        private set;
    }

    [DataNode]
    public GameInGameData ingame
    {
        get;
        private set;
    }

    [DataNode]
    public GameMissionData mission
    {
        get;
        private set;
    }

    [DataNode]
    public GameMyPageData mypage
    {
        get;
        private set;
    }

    [DataNode]
    public GameShopData shop
    {
        get;
        private set;
    }

    [DataNode]
    public GameSkinData skin
    {
        get;
        private set;
    }

    [DataNode]
    public GameSoundData sound
    {
        get;
        private set;
    }

    [DataNode]
    public GameStageData stage
    {
        get;
        private set;
    }
    #endregion

    #region [Action] User Info
    public int star
    {
        get;
        private set;
    }

    public int hint
    {
        get;
        private set;
    }

    public int hintRefillTime
    {
        get;
        private set;
    }
    public float hintZeroTime
    {
        get;
        private set;
    }

    public int allHint
    {
        get;
        private set;
    }

    public int allHintRefillTime
    {
        get;
        private set;
    }

    public bool isSaveResult
    {
        get;
        private set;
    }

    public bool isPlayBGM
    {
        get;
        private set;
    }

    public bool isPlaySFX
    {
        get;
        private set;
    }

	public SOUND_TYPE soundType
	{
		get;
		private set;
	}

	public SKIN_TYPE skinType
	{
		get;
		private set;
	}

    public SystemLanguage m_language
    {
        get;
        private set;
    }

    public NOTICE_COMMOM_TYPE m_noticeCommonType
    {
        get;
        set;
    }

    public string m_noticeText
    {
        get;
        set;
    }

    public bool isRemoveAD
	{
		get;
		private set;
	}

    public DateTime refreshTime
    {
        get;
        set;
    }

    public bool isShowReview
    {
        get;
        private set;
    }

    public bool isTutorial
    {
        get;
        set;
    }
    #endregion

    public void Init()
    {
        SetSaveResult(PlayerPrefs.GetInt(KEY_GET_LOAD_CLEAR_DATA, 1) != 0);
        SetLanguage((SystemLanguage)PlayerPrefs.GetInt(KEY_GET_LANGUAGE, (int)GetDefaultLanguage()));

        SetPlayBGM(PlayerPrefs.GetInt(KEY_GET_BGM_ON, 1) != 0);
        SetPlaySFX(PlayerPrefs.GetInt(KEY_GET_SFX_ON, 1) != 0);

        SetSkinType((SKIN_TYPE)PlayerPrefs.GetInt(KEY_GET_SKIN_SELECT, 0));
        SetSoundType((SOUND_TYPE)PlayerPrefs.GetInt(KEY_GET_SOUND_SELECT, 0));

        PlayerPrefs.SetInt(KEY_IS_SHOW_REVIEW, 0);
        SetShowReview(PlayerPrefs.GetInt(KEY_IS_SHOW_REVIEW, 0) != 0);

        SetRemoveAD(PlayerPrefs.GetInt(KEY_REMOVE_AD, 0) != 0);
    }

    public void SetRemoveAD(bool isRemove)
    {
        isRemoveAD = isRemove;
        PlayerPrefs.SetInt(KEY_REMOVE_AD, isRemoveAD ? 1 : 0);
    }

    public void SetData()
    {
        SetHint(Singleton<SaveDataManager>.Instance.saveGameData.hint);
        SetAllHint(Singleton<SaveDataManager>.Instance.saveGameData.allHint);
        SetStar(Singleton<SaveDataManager>.Instance.saveGameData.star);
        refreshTime = Singleton<SaveDataManager>.Instance.saveGameData.refreshTime;

        hintRefillTime = Singleton<SaveDataManager>.Instance.saveGameData.hintRefillTime;
        allHintRefillTime = Singleton<SaveDataManager>.Instance.saveGameData.allHintRefillTime;
    }

    public void SetSaveResult(bool value)
    {
        isSaveResult = value;
        PlayerPrefs.SetInt(KEY_GET_LOAD_CLEAR_DATA, isSaveResult ? 1 : 0);

        event_change_saveResult.Invoke();
    }

    private SystemLanguage GetDefaultLanguage()
    {
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Indonesian:
            case SystemLanguage.Italian:
            case SystemLanguage.Japanese:
            case SystemLanguage.Korean:
            case SystemLanguage.Portuguese:
            case SystemLanguage.Russian:
            case SystemLanguage.Spanish:
            case SystemLanguage.Thai:
            case SystemLanguage.Vietnamese:
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.ChineseTraditional:
            case SystemLanguage.French:
            case SystemLanguage.German:
                return Application.systemLanguage;
            default:
                return SystemLanguage.English;
        }
    }

    public void SetLanguage(SystemLanguage language)
    {
        if (m_language != language)
        {
            m_language = language;
            Singleton<TranslateManager>.Instance.SetLanguageData(language);
            PlayerPrefs.SetInt(KEY_GET_LANGUAGE, (int)language);

            event_change_languege.Invoke();
        }
    }

    public void SetPlayBGM(bool isPlay)
    {
        isPlayBGM = isPlay;
        PlayerPrefs.SetInt(KEY_GET_BGM_ON, isPlayBGM ? 1 : 0);

        event_change_sound_onoff.Invoke();
    }

    public void SetPlaySFX(bool isPlay)
    {
        isPlaySFX = isPlay;
        PlayerPrefs.SetInt(KEY_GET_SFX_ON, isPlaySFX ? 1 : 0);

        event_change_sound_onoff.Invoke();
    }

    // 별
    public void SetStar(int value)
    {
        star = value;
        event_change_star.Invoke(star);
    }

    public void AddStar(int count)
    {
        if (count > 0)
        {
            mypage.AddGetStar(count);
            mission.AddGathering(GameMissionData.MISSION_GATHERING_TYPE.GATHERING_STAR, count);
        }
        else
        {
            mypage.AddUseStar(count);
        }

        star += count;
        event_change_star.Invoke(star);
    }

    // 힌트
    public void SetHint(int value)
    {
        hint = value;
        event_change_hint.Invoke(hint);
    }

    public void AddHint(int count)
    {
        hint += count;
        event_change_hint.Invoke(hint);

        if (hint == 0 && count != 0)
        {
            hintRefillTime = 10 * 60;
            hintRefillCheckTime = 0;

            event_change_hintRefillTime.Invoke(hintRefillTime);
        }
    }

    public void CheckRefillHint()
    {
        if (hint == 0)
        {
            hintRefillCheckTime += Time.unscaledDeltaTime;
            if (hintRefillCheckTime >= 1.0f)
            {
                hintRefillCheckTime -= 1.0f;
                hintRefillTime--;
                event_change_hintRefillTime.Invoke(hintRefillTime);

                if (hintRefillTime <= 0)
                {
                    AddHint(1);
                }
            }
        }
    }

    public void SetAllHint(int value)
    {
        allHint = value;
        event_change_allHint.Invoke(allHint);
    }

    public void AddAllHint(int count)
    {
        allHint += count;
        event_change_allHint.Invoke(allHint);

        if (allHint == 0 && count != 0)
        {
            allHintRefillTime = 10 * 60;
            allHintRefillCheckTime = 0;

            event_change_allHintRefillTime.Invoke(allHintRefillTime);
        }
    }

    public void CheckRefillAllHint()
    {
        if (allHint == 0)
        {
            allHintRefillCheckTime += Time.unscaledDeltaTime;
            if (allHintRefillCheckTime >= 1.0f)
            {
                allHintRefillCheckTime -= 1.0f;
                allHintRefillTime--;
                event_change_allHintRefillTime.Invoke(allHintRefillTime);

                if (allHintRefillTime <= 0)
                {
                    AddAllHint(1);
                }
            }
        }
    }

	public void SetSoundType(SOUND_TYPE type)
	{
		SoundData soundData = sound.GetSoundDataByType(type);

		soundType = type;

		PlayerPrefs.SetInt(KEY_GET_SOUND_SELECT, (int)type);

		event_change_sound.Invoke();
	}

	public void SetSkinType(SKIN_TYPE type)
	{
		if (!skin.m_dicSkin[type].isGet)
		{
			return;
		}
        
		skinType = type;

		PlayerPrefs.SetInt(KEY_GET_SKIN_SELECT, (int)type);

		event_change_skin.Invoke();
	}

    public void SetShowReview(bool isShow)
    {
        isShowReview = isShow;
        PlayerPrefs.SetInt(KEY_IS_SHOW_REVIEW, isShow ? 1 : 0);
    }

    public bool CheckNewDay()
    {
        var value = DateTime.Now - refreshTime;
        if (value.TotalHours >= 24.0)
        {
            refreshTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);

            RefreshDailyData();
            Singleton<SaveDataManager>.Instance.SaveGameData();
            return true;
        }

        return false;
    }

    private void RefreshDailyData()
    {
        dailyMission.RefreshData();
        mission.RefreshData();
        dailygift.RefreshData();
    }

}

#region [Class] Data
public partial class DataManager
{
    public class GameDailyGifData
    {
        public SaveDailyGiftData saveDailyGiftData;

        public int rewardHintCount;

        readonly int minRewardHint = 1;
        readonly int maxRewardHint = 2;

        public void SetData()
        {
            saveDailyGiftData 
                = Singleton<SaveDataManager>.Instance.dailygift.saveDailyGiftData;
        }

        public void RefreshData()
        {
            saveDailyGiftData.m_isEnableReward = true;
        }

        public bool IsEnableDailyGift()
        {
            return saveDailyGiftData.m_isEnableReward;
        }

        public void GetDailyGift()
        {
            saveDailyGiftData.m_isEnableReward = false;

            rewardHintCount = UnityEngine.Random.Range(minRewardHint, maxRewardHint + 1);
            Singleton<DataManager>.Instance.AddHint(rewardHintCount);

            Singleton<DataManager>.Instance.mypage.AddVisitGame();

            Singleton<SaveDataManager>.Instance.dailygift.Save();
        }
    }

    public class GameDailyMissionData
    {
        public TableStage m_selectDailyGameStage;
        public DailyMissionData[] m_arrayDailyMissions;

        public DailyMissionStageData m_selectDailyMissionStage { get; private set; }
        public DailyMissionData m_selectDailyMission { get; private set; }

        public EventVoid m_eventChangeDailyMission = new EventVoid();
       
        public void SetData()
        {
            m_arrayDailyMissions
                = new DailyMissionData[Singleton<TableManager>.Instance.dailyMission.m_arrayDailyMissionInfo.Length];

            for(int i=0, cnt = m_arrayDailyMissions.Length; i< cnt; i++ )
            {
                var type = (DAILY_MISSION_TYPE)(i + 1);

                m_arrayDailyMissions[i] 
                    = new DailyMissionData(type, Singleton<TableManager>.Instance.dailyMission.m_arrayDailyMissionInfo[i]);

                m_arrayDailyMissions[i].m_saveMissionData
                    = Singleton<SaveDataManager>.Instance.dailyMission.dailyMission.GetDailyMissionEntityByType(type);

                SetGameDailyMissionStageData(m_arrayDailyMissions[i], type);
            }
        }

        void SetGameDailyMissionStageData(DailyMissionData missionData, DAILY_MISSION_TYPE type)
        {
            var tableMissionList = Singleton<TableManager>.Instance.dailyMission.GetDailyMissionByType(type);

            missionData.m_arrayDailyMissionStages = new DailyMissionStageData[tableMissionList.Count];
            for (int i = 0, cnt = missionData.m_arrayDailyMissionStages.Length; i < cnt; i++)
            {
                missionData.m_arrayDailyMissionStages[i] = new DailyMissionStageData();
                missionData.m_arrayDailyMissionStages[i].index = tableMissionList[i].index;
                missionData.m_arrayDailyMissionStages[i].m_tableData
                    = tableMissionList[i];
                missionData.m_arrayDailyMissionStages[i].m_saveData
                    = Singleton<SaveDataManager>.Instance.dailyMission.dailyMission.GetDailyStageDataByIndex(missionData.m_arrayDailyMissionStages[i].index);
            }

            missionData.requestStar = missionData.m_arrayDailyMissionStages[0].m_tableData.required_star;
        }
        
        public void RefreshData()
        {
            for(int i=0, cnt = m_arrayDailyMissions.Length; i<cnt; i++)
            {
                m_arrayDailyMissions[i].m_saveMissionData.ResetData();

                var stageDatas = m_arrayDailyMissions[i].m_arrayDailyMissionStages;
                for (int j = 0, cnt2 = stageDatas.Length; j < cnt2; j++ )
                {
                    var tableStage = Singleton<TableManager>.Instance.dailyMission.GetDailyMissionByIndex(stageDatas[j].index);

                    stageDatas[j].m_saveData.themeIndex
                        = GetDailyMissionThemeIndex(tableStage.theme);
                    stageDatas[j].m_saveData.stageIndex
                        = GetDailyMissionStageIndex(stageDatas[j].m_saveData.themeIndex);
                    stageDatas[j].m_saveData.isLast = j == cnt2 - 1;

                    if (stageDatas[j].m_saveData.isLast)
                    {
                        m_arrayDailyMissions[i].m_saveMissionData.rewardHint
                            = UnityEngine.Random.Range(stageDatas[j].m_tableData.rewardmin, stageDatas[j].m_tableData.rewardmax + 1);
                    }
                }
            }

            Singleton<SaveDataManager>.Instance.dailyMission.Save();
        }

        public void SetSelectDailyMissionStage(DailyMissionStageData selectMissin)
        {
            m_selectDailyMissionStage = selectMissin;

            var theme = Singleton<DataManager>.Instance.stage.GetThemeDataByIndex(m_selectDailyMissionStage.m_saveData.themeIndex);
            var stage = theme.GetStageByIndex(m_selectDailyMissionStage.m_saveData.stageIndex);
            m_selectDailyGameStage = stage.GetMapData();
        }

        public void SetSelectDailyMission(DAILY_MISSION_TYPE type)
        {
            m_selectDailyMission = GetDailyMissionDataByType(type);
        }

        public void SetNextDailyMissionStage()
        {
            var nextdata = GetNextMissionStageData((DAILY_MISSION_TYPE)(m_selectDailyMissionStage.index / 100), m_selectDailyMissionStage.index + 1);
            SetSelectDailyMissionStage(nextdata);
        }

        public void OpenMissionByStar(DAILY_MISSION_TYPE type)
        {
            var missionData = GetDailyMissionDataByType(type);

            Singleton<DataManager>.Instance.AddStar(-missionData.requestStar);
            missionData.Open();

            m_eventChangeDailyMission.Invoke();

            Singleton<SaveDataManager>.Instance.dailyMission.Save();
        }

        public void OpenMissionByPurchase(DAILY_MISSION_TYPE type)
        {
            var missionData = GetDailyMissionDataByType(type);
            missionData.Open();

            m_eventChangeDailyMission.Invoke();

            Singleton<SaveDataManager>.Instance.dailyMission.Save();
        }

        public void ClearMission()
        {
            if (Singleton<DataManager>.Instance.CheckNewDay())
                return;

            if (m_selectDailyMissionStage.m_saveData.isLast)
            {
                
                Singleton<DataManager>.Instance.AddHint(m_selectDailyMission.m_saveMissionData.rewardHint);

                m_selectDailyMission.m_saveMissionData.isClear = true;
                m_selectDailyMission.m_saveMissionData.isShowRewardEffect = true;

                Singleton<DataManager>.Instance.mission.ClearDailyMission();
                Singleton<DataManager>.Instance.mypage.AddDailyMission();

                Singleton<SaveDataManager>.Instance.dailyMission.Save();
            }
        }

        public DailyMissionStageData GetNextMissionStageData(DAILY_MISSION_TYPE type, int index)
        {
            var missionData = GetDailyMissionDataByType(type);
            return missionData.GetDailyMissionStageDataByIndex(index);
        }

        public DailyMissionData GetDailyMissionDataByType(DAILY_MISSION_TYPE type)
        {
            for(int i=0, cnt = m_arrayDailyMissions.Length; i<cnt; i++)
            {
                if (m_arrayDailyMissions[i].m_saveMissionData.type == type)
                    return m_arrayDailyMissions[i];
            }

            return null;
        }

        public bool isEnableOpenDailyMission(DAILY_MISSION_TYPE type)
        {
            var mission = GetDailyMissionDataByType(type);
            return mission.m_arrayDailyMissionStages[0].m_tableData.required_star <= Singleton<DataManager>.Instance.star;
        }

        public bool IsAnyEnterDailyMission()
        {
            for(int i=0, cnt = m_arrayDailyMissions.Length; i<cnt; i++)
            {
                if (m_arrayDailyMissions[i].m_saveMissionData.isOpen
                    && !m_arrayDailyMissions[i].m_saveMissionData.isClear)
                {
                    return true;
                }
            }

            return false;
        }

        int GetDailyMissionThemeIndex(string strTheme)
        {
            var themes = strTheme.Trim().Split(',');
            if(themes == null || themes.Length == 0)
            {
                UnityEngine.Debug.LogError("StrTheme = " + strTheme);
                return -1;
            }

            string strResult = themes[UnityEngine.Random.Range(0, themes.Length)];

            int result = 0;

            if (int.TryParse(strResult, out result))
                return result;

            UnityEngine.Debug.LogError("strResult = " + strResult);
            return -1;
        }

        int GetDailyMissionStageIndex(int themeIndex)
        {
            var theme = Singleton<DataManager>.Instance.stage.GetThemeDataByIndex(themeIndex);

            var randomStage = UnityEngine.Random.Range(1, theme.themeInfo.stages);

            return randomStage + 1;
        }
    }
   


    public class GameBoostInfoData
    {
        public GameBoostData gameboostData;

        public GameBoostInHouseData GetRandomInhouseData()
        {
            return gameboostData.androad[UnityEngine.Random.Range(0, gameboostData.androad.Length)];
        }
    }

    public class GameInGameData
    {
        public int m_playGameTime { get; private set; }

        public GAME_TYPE gameType { get; private set; }
        public INGAME_STATE gameState { get; private set; }

        public bool isGetRewardHint { get; set; }
        public bool isClearTheme { get; set; }

        public SkinPieceData m_rewardSkin { get; set; }
        public SoundData m_rewardSound { get; set; }

        public int m_allHintWaitCount { get; private set; }

        public bool m_isNoInputAlert { get; private set; }

        float m_startGameTime = 0f;

        public EventInteger m_eventChangeAllHintWaitCount = new EventInteger();
        public EventBool m_eventChangeNoInput = new EventBool();
        public EventVoid m_eventChangeGameState = new EventVoid();

        public void StartGame()
        {
            m_startGameTime = Time.realtimeSinceStartup;

            SetGameState(INGAME_STATE.PLAYING);

            isGetRewardHint = false;
            isClearTheme = false;
            m_rewardSkin = null;
            m_rewardSound = null;
        }

        public void EndGame()
        {
            m_playGameTime = (int)(Time.realtimeSinceStartup - m_startGameTime);
        }

        public void SetGameType(GAME_TYPE type)
        {
            gameType = type;
        }

        public void SetGameState(INGAME_STATE state)
        {
            gameState = state;
            m_eventChangeGameState.Invoke();
        }

        public void SetAllHintWaitCount(int value)
        {
            m_allHintWaitCount = value;
            m_eventChangeAllHintWaitCount.Invoke(m_allHintWaitCount);
        }

        public void SetNoInputAlert(bool value)
        {
            if (m_isNoInputAlert != value)
            {
                m_isNoInputAlert = value;
                m_eventChangeNoInput.Invoke(m_isNoInputAlert);
            }
        }
    }

    public class GameMissionData
    {
        public enum MISSION_VISIT_TYPE
        {
            VISIT_MYPAGE = 2,
            VISIT_MOREGAME = 3,
            VISIT_SHOP = 4,
            VISIT_LINK = 5,
            VISIT_VIEWADS = 6            
        }

        public enum MISSION_GATHERING_TYPE
        {
            GATHERING_STAR = 7,
            GATHERING_SKIN_ORANGE = 8,
            GATHERING_SKIN_YELLOW = 9,
            GATHERING_SKIN_GREEN = 10,
            GATHERING_SKIN_BLUE = 11,
            GATHERING_SOUND_XYLOPHONE = 12,
            GATHERING_SOUND_PIANO = 13,
            GATHERING_SOUND_GUITAR = 14,
            GATHERING_SOUND_ELECTRIC = 15,
        }

        public MissionData[] m_arrayMissionData;
        public MissionData m_selectMissionData{get; private set;}

        public EventBool m_eventAnyClearMission = new EventBool();

        public void SetData()
        {
            var tableMissions = Singleton<TableManager>.Instance.mission.m_arrayMission;
            m_arrayMissionData = new MissionData[tableMissions.Length];
            for(int i=0, cnt = m_arrayMissionData.Length; i<cnt; i++)
            {
                m_arrayMissionData[i] = new MissionData();

                m_arrayMissionData[i].index = tableMissions[i].index;

                m_arrayMissionData[i].m_tableMission = tableMissions[i];
                m_arrayMissionData[i].m_savedMission 
                    = Singleton<SaveDataManager>.Instance.mission.GetMissionDataByIndex(m_arrayMissionData[i].index);

                m_arrayMissionData[i].SetRewardType();
            }
        }

        public MissionData GetMissionDataByIndex(int index)
        {
            for(int i=0, cnt = m_arrayMissionData.Length; i<cnt; i++)
            {
                if (m_arrayMissionData[i].index == index)
                    return m_arrayMissionData[i];
            }

            return null;
        }
        public MissionData GetMissionDataByThemeIndex(int themeIndex)
        {
            var buff = themeIndex.ToString();
            for (int i = 0, cnt = m_arrayMissionData.Length; i < cnt; i++)
            {
                if (m_arrayMissionData[i].m_tableMission.name == buff)
                    return m_arrayMissionData[i];
            }

            return null;
        }

        public void SetSelectMissionData(int index)
        {
            m_selectMissionData =  GetMissionDataByIndex(index);
        }
        public void SetSelectMissionData(MissionData data)
        {
            m_selectMissionData = data;
        }

        

        public void RefreshData()
        {
            for (int i = 1; i <= (int)MISSION_VISIT_TYPE.VISIT_VIEWADS; i++)
            {
                var data = GetMissionDataByIndex(i);

                data.m_savedMission.currentCount = 0;
                data.m_savedMission.isGetReward = false;
            
                data.SetRewardType();
            }

            Singleton<SaveDataManager>.Instance.mission.Save();
        }
        
        public void ClearDailyMission()
        {
            Singleton<DataManager>.Instance.CheckNewDay();
            var missionData = GetMissionDataByIndex(1);
            missionData.m_savedMission.currentCount += 5;

            missionData.SetRewardType();

            m_eventAnyClearMission.Invoke(IsEnableClearMission());

            Singleton<SaveDataManager>.Instance.mission.Save();
        }

        public void ClearVisitPage(MISSION_VISIT_TYPE type)
        {
            Singleton<DataManager>.Instance.CheckNewDay();
            var missionData = GetMissionDataByIndex((int)type);
            if (missionData == null
                || missionData.m_savedMission.currentCount >= 1)
                return;

            missionData.m_savedMission.currentCount += 1;

            missionData.SetRewardType();

            m_eventAnyClearMission.Invoke(IsEnableClearMission());

            Singleton<SaveDataManager>.Instance.mission.Save();
        }

        public void AddGathering(MISSION_GATHERING_TYPE type, int count = 1)
        {
            Singleton<DataManager>.Instance.CheckNewDay();
            var missionData = GetMissionDataByIndex((int)type);
            missionData.m_savedMission.currentCount += count;

            missionData.SetRewardType();

            m_eventAnyClearMission.Invoke(IsEnableClearMission());

            Singleton<SaveDataManager>.Instance.mission.Save();
        }

        public void ClearTheme(int themeIndex)
        {
            Singleton<DataManager>.Instance.CheckNewDay();
            var missionData = GetMissionDataByThemeIndex(themeIndex);
            missionData.m_savedMission.currentCount += 1;

            missionData.SetRewardType();

            m_eventAnyClearMission.Invoke(IsEnableClearMission());

            Singleton<SaveDataManager>.Instance.mission.Save();
        }

        public void RewardMission(int missionIndex)
        {
            var missionData = GetMissionDataByIndex(missionIndex);

            if (missionData.rewardType == MissionData.REWARD_TYPE.REWARD_ENABLE)
            {
                Singleton<DataManager>.Instance.AddHint(missionData.m_tableMission.reward);
                missionData.GetReward();

                m_eventAnyClearMission.Invoke(IsEnableClearMission());

                Singleton<SaveDataManager>.Instance.mission.Save();
            }
        }

        public bool IsEnableClearMission()
        {
            for (int i = 0, cnt = m_arrayMissionData.Length; i < cnt; i++)
            {
                if (m_arrayMissionData[i].rewardType == MissionData.REWARD_TYPE.REWARD_ENABLE)
                    return true;
            }

            return false;
        }

    }

    public class GameMyPageData
    {
        public MyPageData[] m_arrayMyPage;

        public bool IsNewSkinSound { get; set; } 

        public void SetData()
        {
            var tableMyPage = Singleton<TableManager>.Instance.mypage.m_arrayMyPage;

            m_arrayMyPage = new MyPageData[tableMyPage.Length];
            for (int i = 0, cnt = m_arrayMyPage.Length; i < cnt; i++)
            {
                m_arrayMyPage[i] = new MyPageData();

                if (tableMyPage[i].index < (int)MYPAGE_TYPE.MYPAGE_END)
                    m_arrayMyPage[i].type = (MYPAGE_TYPE)tableMyPage[i].index;
                else
                    m_arrayMyPage[i].type = MYPAGE_TYPE.CLEAR_THEME;

                m_arrayMyPage[i].m_tableMyPageData = tableMyPage[i];
                m_arrayMyPage[i].m_saveMyPageData
                    = Singleton<SaveDataManager>.Instance.mypage.GetMyPageDataByIndex(tableMyPage[i].index);
            }
        }

        public MyPageData GetMyPageDataByType(MYPAGE_TYPE type)
        {
            for (int i = 0, cnt = m_arrayMyPage.Length; i < cnt; i++)
            {
                if (m_arrayMyPage[i].type == type)
                    return m_arrayMyPage[i];
            }

            return null;
        }

        public MyPageData GetMyPageDataByThemeIndex(int themeIndex)
        {
            for (int i = 0, cnt = m_arrayMyPage.Length; i < cnt; i++)
            {
                if (m_arrayMyPage[i].m_tableMyPageData.theme == themeIndex)
                    return m_arrayMyPage[i];
            }

            return null;
        }

        public void AddFeelingGood()
        {
            GetMyPageDataByType(MYPAGE_TYPE.GOOD_SUM).m_saveMyPageData.count++;
            Singleton<SaveDataManager>.Instance.mypage.Save();
        }

        public void AddFeelingNormal()
        {
            GetMyPageDataByType(MYPAGE_TYPE.NORMAL_SUM).m_saveMyPageData.count++;
            Singleton<SaveDataManager>.Instance.mypage.Save();
        }

        public void AddFeelingBad()
        {
            GetMyPageDataByType(MYPAGE_TYPE.BAD_SUM).m_saveMyPageData.count++;
            Singleton<SaveDataManager>.Instance.mypage.Save();
        }

        public void AddVisitGame()
        {
            GetMyPageDataByType(MYPAGE_TYPE.VISIT_SUM).m_saveMyPageData.count++;
            Singleton<SaveDataManager>.Instance.mypage.Save();
        }

        public void AddGetStar(int count)
        {
            GetMyPageDataByType(MYPAGE_TYPE.GET_STAR_SUM).m_saveMyPageData.count += count;
            Singleton<SaveDataManager>.Instance.mypage.Save();
        }

        public void AddUseStar(int count)
        {
            GetMyPageDataByType(MYPAGE_TYPE.USE_STAR_SUM).m_saveMyPageData.count -= count;
            Singleton<SaveDataManager>.Instance.mypage.Save();
        }

        public void AddViewAD()
        {
            GetMyPageDataByType(MYPAGE_TYPE.VIEW_AD_SUM).m_saveMyPageData.count++;
            Singleton<SaveDataManager>.Instance.mypage.Save();
        }

        public void AddGetBlock(int count)
        {
            GetMyPageDataByType(MYPAGE_TYPE.GET_BLOCK_SUM).m_saveMyPageData.count += count;
            Singleton<SaveDataManager>.Instance.mypage.Save();
        }

        public void AddPlayTime(float time)
        {
            GetMyPageDataByType(MYPAGE_TYPE.PLAY_TIME).m_saveMyPageData.count += (int)time;
            Singleton<SaveDataManager>.Instance.mypage.Save();
        }

        public void AddDailyMission()
        {
            GetMyPageDataByType(MYPAGE_TYPE.DAILY_MISSION_SUM).m_saveMyPageData.count++;
            Singleton<SaveDataManager>.Instance.mypage.Save();
        }

        public void GetSound(SOUND_TYPE type)
        {
            switch (type)
            {
                case SOUND_TYPE.XYLOPHONE:
                    GetMyPageDataByType(MYPAGE_TYPE.GET_SOUND_XYLOPHONE).m_saveMyPageData.count++;
                    break;
                case SOUND_TYPE.PIANO:
                    GetMyPageDataByType(MYPAGE_TYPE.GET_SOUND_PIANO).m_saveMyPageData.count++;
                    break;
                case SOUND_TYPE.GUITAR:
                    GetMyPageDataByType(MYPAGE_TYPE.GET_SOUND_GUITAR).m_saveMyPageData.count++;
                    break;
                case SOUND_TYPE.PANPIPES:
                    break;
                case SOUND_TYPE.ELECTRIC:
                    GetMyPageDataByType(MYPAGE_TYPE.GET_SOUND_ELECTRIC).m_saveMyPageData.count++;
                    break;
            }

            IsNewSkinSound = true;
            Singleton<SaveDataManager>.Instance.mypage.Save();
        }

        public void GetSkin(SKIN_TYPE type)
        {
            switch(type)
            {
                case SKIN_TYPE.SKYBLUE:
                    break;
                case SKIN_TYPE.ORANGE:
                    GetMyPageDataByType(MYPAGE_TYPE.GET_SKIN_ORANGE).m_saveMyPageData.count++;
                break;
                case SKIN_TYPE.YELLOW:
                    GetMyPageDataByType(MYPAGE_TYPE.GET_SKIN_YELLOW).m_saveMyPageData.count++;
                    break;
                case SKIN_TYPE.GREEN:
                    GetMyPageDataByType(MYPAGE_TYPE.GET_SKIN_GREEN).m_saveMyPageData.count++;
                    break;
                case SKIN_TYPE.VIOLET:
                    GetMyPageDataByType(MYPAGE_TYPE.GET_SKIN_VIOLET).m_saveMyPageData.count++;
                    break;
                case SKIN_TYPE.MAX:
                    break;
                default:
                    break;
            }

            IsNewSkinSound = true;
            Singleton<SaveDataManager>.Instance.mypage.Save();
            return;
        }

        public void ClearTheme(int themeIndex)
        {
            GetMyPageDataByThemeIndex(themeIndex).m_saveMyPageData.count++;
            Singleton<SaveDataManager>.Instance.mypage.Save();
        }
    }

    public class GameShopData
    {
        public List<ShopData> m_listShop = new List<ShopData>();

        public void SetData()
        {
            ShopData data = null;

            for(int i=0, cnt = 5; i<cnt; i++)
            {
                data = new ShopData();

                var tableInapp = Singleton<TableManager>.Instance.inapp.GetConsumeInappDataByIndex(i+1);

                data.index = i + 1;
                data.inappIndex = i + 1;
                data.hint = tableInapp.hint;
                data.bonusPercent = tableInapp.bonus_percent;
                data.price = tableInapp.price;
                data.type = ShopData.SHOP_TYPE.HINT;

                data.inappID = tableInapp.id;

                m_listShop.Add(data);
            }

            var noninapp = Singleton<TableManager>.Instance.inapp.GetNotConsumeInappDataByIndex(20);
            data = new ShopData();
            data.index = 6;
            data.inappIndex = 20;
            data.type = ShopData.SHOP_TYPE.REMOVE_AD;

            data.price = noninapp.price;
            data.inappID = noninapp.id;

            m_listShop.Add(data);

            data = new ShopData();
            data.index = 7;
            data.inappIndex = 0;
            data.hint = 3;
            data.type = ShopData.SHOP_TYPE.SHOW_AD;

            m_listShop.Add(data);
        }


        public ShopData GetShopDataByInAppID(string id)
        {
            for(int i=0, cnt = m_listShop.Count; i<cnt; i++)
            {
                if (m_listShop[i].inappID == id)
                    return m_listShop[i];
            }

            return null;
        }

        public ShopData GetShopDataByType(ShopData.SHOP_TYPE type)
        {
            for(int i=0, cnt = m_listShop.Count; i<cnt; i++)
            {
                if (m_listShop[i].type == type)
                    return m_listShop[i];
            }

            return null;
        }

    }

    public class GameSkinData
    {
        public Dictionary<SKIN_TYPE, SkinData> m_dicSkin = new Dictionary<SKIN_TYPE, SkinData>();

        public void SetData()
        {
            m_dicSkin.Clear();

            var tableSkin = Singleton<TableManager>.Instance.skin.m_arraySkin;
            SkinPieceData[] pieceDatas = new SkinPieceData[tableSkin.Length];
            for (int i = 0, cnt = tableSkin.Length; i < cnt; i++ )
            {
                pieceDatas[i] = new SkinPieceData();

                pieceDatas[i].index = tableSkin[i].index;
                pieceDatas[i].type = tableSkin[i].skin;

                pieceDatas[i].m_tableSkinData = tableSkin[i];
                pieceDatas[i].m_saveSkinData
                    = Singleton<SaveDataManager>.Instance.skin.GetSkinDataByIndex(tableSkin[i].index);

                this.AddPieceData(pieceDatas[i]);
            }

            // 메인 스킨 획득 여부 처리
            foreach (KeyValuePair<SKIN_TYPE, SkinData> item in m_dicSkin)
            {
                item.Value.CheckGetSkin();
            }
        }

        void AddPieceData(SkinPieceData pieceData)
        {
            if (!m_dicSkin.ContainsKey(pieceData.type))
            {
                m_dicSkin[pieceData.type] = new SkinData();
                m_dicSkin[pieceData.type].type = pieceData.type;
            }
            
            m_dicSkin[pieceData.type].skinPieces.Add(pieceData);
        }

        public void ClearTheme(int themeIndex)
        {
            var skinPiece = GetPieceSkinByThemeIndex(themeIndex);
            if (skinPiece == null)
                return;
            
            if (!skinPiece.m_saveSkinData.isGet)
            {
                GetSkin(skinPiece);

                Singleton<DataManager>.Instance.mission.AddGathering((DataManager.GameMissionData.MISSION_GATHERING_TYPE)((skinPiece.m_tableSkinData.skin) + 7), 1);

                Singleton<DataManager>.Instance.ingame.m_rewardSkin = skinPiece;

                Singleton<SaveDataManager>.Instance.skin.Save();
            }
        }

        public SkinPieceData GetPieceSkinByThemeIndex(int themeIndex)
        {
            foreach (KeyValuePair<SKIN_TYPE, SkinData> item in m_dicSkin)
            {
                SkinPieceData data = item.Value.GetPieceSkinByThemeIndex(themeIndex);
                if (data != null)
                    return data;
            }

            return null;
        }

        void GetSkin(SkinPieceData pieceSkin)
        {
            pieceSkin.m_saveSkinData.isGet = true;
            if (m_dicSkin[pieceSkin.type].CheckGetSkin())
                Singleton<DataManager>.Instance.mypage.GetSkin(pieceSkin.type);
            
        }
        
    }

    public class GameSoundData
    {
        public SoundData[] m_arraySoundData;

        public void SetData()
        {
            var tableSound = Singleton<TableManager>.Instance.sound.m_arraySound;
            m_arraySoundData = new SoundData[tableSound.Length];
            for (int i = 0, cnt = m_arraySoundData.Length; i < cnt; i++ )
            {
                m_arraySoundData[i] = new SoundData();
                m_arraySoundData[i].index = tableSound[i].index;

                m_arraySoundData[i].m_tableSoundData = tableSound[i];
                m_arraySoundData[i].m_saveSoundData
                    = Singleton<SaveDataManager>.Instance.sound.GetSoundDataByIndex(tableSound[i].index);
            }
        }

        public SoundData GetSoundDataByType(SOUND_TYPE type)
        {
            for (int i = 0, cnt = m_arraySoundData.Length; i < cnt; i++)
            {
                if (m_arraySoundData[i].m_tableSoundData.sound == type)
                    return m_arraySoundData[i];
            }

            Debug.LogError("No SoundData = " + type);

            return null;
        }

        public SoundData GetSoundDataByThemeIndex(int themeIndex)
        {
            for (int i = 0, cnt = m_arraySoundData.Length; i < cnt; i++)
            {
                if (m_arraySoundData[i].m_tableSoundData.theme == themeIndex)
                    return m_arraySoundData[i];
            }

            return null;
        }

        public void ClearTheme(int themeIndex)
        {
            var soundData = GetSoundDataByThemeIndex(themeIndex);
            if (soundData == null)
                return;

            if (!soundData.m_saveSoundData.isGet)
            {
                soundData.m_saveSoundData.isGet = true;
                Singleton<DataManager>.Instance.mission.AddGathering((DataManager.GameMissionData.MISSION_GATHERING_TYPE)((soundData.m_tableSoundData.sound) + 11), 1);
                Singleton<DataManager>.Instance.mypage.GetSound(soundData.m_tableSoundData.sound);
                Singleton<DataManager>.Instance.ingame.m_rewardSound = soundData;

                Singleton<SaveDataManager>.Instance.sound.Save();
            }
        }
    }

    public class GameStageData
    {// 실제 사용될 데이터를 처리합니다. 
        public ModeData[] m_arrayMode;

        public ModeData m_selectModeData { get; private set; }
        public ThemeData m_selectThemeData { get; private set; }
        public StageData m_selectStageData { get; private set; }
        
        public EventVoid m_eventChangeMode = new EventVoid();

        public EventVoid m_eventOpenTheme = new EventVoid();

        public void SetData()
        {
            m_arrayMode = new ModeData[Singleton<TableManager>.Instance.themeInfo.m_arrayMode.Length];

            for (int i = 0, cnt = m_arrayMode.Length; i < cnt; i++)
            {
                ModeData mode = new ModeData((MODE_TYPE)(i + 1), Singleton<TableManager>.Instance.themeInfo.m_arrayMode[i]);
                m_arrayMode[i] = mode;

                var tableThemes = Singleton<TableManager>.Instance.themeInfo.GetTableThemeInfosByMode((MODE_TYPE)(i + 1));

                mode.themes = new ThemeData[tableThemes.Length];
                for (int j = 0, cnt2 = mode.themes.Length; j < cnt2; j++)
                {
                    var themeIndex = tableThemes[j].index;
                    var tableTheme = tableThemes[j];
                    var saveTheme = Singleton<SaveDataManager>.Instance.stage.GetSaveDataByModeAndThemeIndex(themeIndex).saveThemeData;

                    mode.themes[j] = new ThemeData(themeIndex, tableTheme, saveTheme);

                    SetGameStageMapData(mode.type, mode.themes[j]);
                }
            }

            m_selectModeData = null;
            m_selectThemeData = null;
            m_selectStageData = null;
        }

        private void SetGameStageMapData(MODE_TYPE mode, ThemeData theme)
        {
            var datas = Singleton<SaveDataManager>.Instance.stage.GetSaveDataByModeAndThemeIndex(theme.index).saveStageDatas;

            theme.stages = new StageData[datas.Length];

            for(int i=0, cnt = theme.stages.Length; i<cnt; i++)
            {
                theme.stages[i] = new StageData(i + 1, theme.index, datas[i]);
            }
        }

        public void SelectModeData(ModeData mode)
        {
            if(m_selectModeData != mode)
            {
                SelectThemeData(mode.GetLastOpenTheme());
            }

            m_selectModeData = mode;
            m_eventChangeMode.Invoke();
        }

        public void SelectThemeData(ThemeData theme)
        {
            if (m_selectThemeData != theme)
            {
                if (theme.themeInfo.open)
                {
                    SelectStageData(theme.GetLastOpenStage());
                }
            }

            m_selectThemeData = theme;
        }

        public void SelectStageData(StageData stage)
        {
            m_selectStageData = stage;
        }


        public void SelectModeType(MODE_TYPE type)
        {
            SelectModeData(GetModeDataByType(type));
        }

        public void SelectThemeIndex(int themeIndex)
        {
            SelectThemeData(m_selectModeData.GetThemeDataByIndex(themeIndex));
        }

        public void SelectStageIndex(int stageIndex)
        {
            SelectStageData(m_selectThemeData.GetStageByIndex(stageIndex));
        }

        public bool isEnableHintBonus()
        {
            if (!m_selectStageData.stageSaveData.isClear
                && (m_selectStageData.stageSaveData.index % 25) == 0)
                return true;

            return false;
        }

        public void ClearStage()
        {
            if (!m_selectStageData.stageSaveData.isClear)
            {
                if((m_selectStageData.stageSaveData.index % 25) == 0)
                {
                    Singleton<DataManager>.Instance.AddHint(1);
                    Singleton<DataManager>.Instance.ingame.isGetRewardHint = true;
                }
                Singleton<DataManager>.Instance.AddStar(1);
                Singleton<DataManager>.Instance.mypage.AddGetBlock(m_selectStageData.GetBlockTileCount());

                m_selectStageData.stageSaveData.isClear = true;

                if (!OpenNextStage(m_selectStageData.index + 1))
                {
                    Singleton<DataManager>.Instance.ingame.isClearTheme = true;

                    GPGSManager.Instance.ClearThemeAchievement(this.m_selectModeData.type, this.m_selectThemeData.index);
                    ClearTheme();
                }
            }
            else
            {
                if (!OpenNextStage(m_selectStageData.index + 1))
                {
                    GPGSManager.Instance.ClearThemeAchievement(this.m_selectModeData.type, this.m_selectThemeData.index);
                    Singleton<DataManager>.Instance.ingame.isClearTheme = true;
                }
            }

            AdManager.Instance.AddConditionAd_StageClear();
            GPGSManager.Instance.ClearStageAchievement(m_selectModeData.type, m_selectThemeData.index, m_selectStageData.index);
        }

        public void SetNextStage()
        {
            SelectStageIndex(m_selectStageData.index + 1);
        }

        private bool OpenNextStage(int nextStageIndex)
        {
            var stage = m_selectThemeData.GetStageByIndex(nextStageIndex);

            if (stage != null)
            {
                stage.stageSaveData.isOpen = true;
                return true;
            }

            return false;
        }

        private void ClearTheme()
        {
            m_selectThemeData.saveData.isClear = true;
            m_selectThemeData.isShowClearEffect = true;

            Singleton<DataManager>.Instance.mission.ClearTheme(m_selectThemeData.index);
            Singleton<DataManager>.Instance.skin.ClearTheme(m_selectThemeData.index);
            Singleton<DataManager>.Instance.sound.ClearTheme(m_selectThemeData.index);
            Singleton<DataManager>.Instance.mypage.ClearTheme(m_selectThemeData.index);
        }

        public bool isEnableOpenTheme(ThemeData theme)
        {
            return theme.themeInfo.requiredStar <= Singleton<DataManager>.Instance.star;
        }

        public void OpenThemeByStar(ThemeData theme)
        {
            theme.saveData.isOpen = true;
            theme.stages[0].stageSaveData.isOpen = true;

            Singleton<DataManager>.Instance.AddStar(-theme.themeInfo.requiredStar);
            Singleton<SaveDataManager>.Instance.stage.Save(theme.index);

            m_eventOpenTheme.Invoke();
        }

        public void OpenThemeByPurchase(int themeIndex)
        {
            var theme = GetThemeDataByIndex(themeIndex);

            theme.saveData.isOpen = true;
            theme.stages[0].stageSaveData.isOpen = true;

            Singleton<SaveDataManager>.Instance.stage.Save(theme.index);

            m_eventOpenTheme.Invoke();
        }

        public ModeData GetModeDataByType(MODE_TYPE type)
        {
            for (int i = 0, cnt = m_arrayMode.Length; i < cnt; i++)
            {
                if (m_arrayMode[i].type == type)
                    return m_arrayMode[i];
            }

            return null;
        }

        /// <summary>																                
        /// 테마 인덱스를 통해서 ThemeData 클래스 객체를 반환합니다.
        /// 인덱스숫자 맨 앞의 숫자를 통해 모드를 판단합니다.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public ThemeData GetThemeDataByIndex(int index)
        {
            MODE_TYPE type = (MODE_TYPE)(index / 100);

            ModeData mode = GetModeDataByType(type);
            ThemeData theme = mode.GetThemeDataByIndex(index);

            return theme;
        }

		/// <summary>
		/// 테마 인 앱 인덱스를 통해서 ThemeData 클래스 객체를 반환합니다.
		/// 인덱스숫자 맨 앞의 숫자를 통해 모드를 판단합니다.
		/// </summary>
		/// <param name="inAppIndex"></param>
		/// <returns></returns>
		public ThemeData GetThemeDataByInAppIndex(int inAppIndex)
        {
            for (int i = 0, cnt = m_arrayMode.Length; i < cnt; i++)
            {
                ModeData mode = m_arrayMode[i];
                ThemeData theme = mode.GetThemeDataByInAppIndex(inAppIndex);
                
                if (theme != null)
                {
                    return theme;
                }
            }

            return null;
        }
    }

    #endregion
}
