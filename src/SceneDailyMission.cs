/*
 * Builds and runs the daily mission list screen. Awake creates one item per entry in the daily
 * mission data array. Each enable redraws every item, the notice icon and the texts, and
 * subscribes to language and mission-change events so the screen refreshes while it is visible.
 * Selecting an item records the chosen mission and its first stage, then either opens the popup
 * that fits the mission's state or starts the game. The back button and the Android back key both
 * fade out to the lobby.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class SceneDailyMission : SceneBase
{
    public Transform m_tranMissions;

    public Button m_btnBack;

    public GameObject m_objNotice;

    public Text m_textExplain;
    public Text m_textTitle;
    public Text m_textTitleExplain;

    private DailyMissionItem[] m_arrayDailyMissionItems;

    public override void AndroidBackKey()
    {
        // Ignored while any fade runs, so a press during the fade to the lobby starts no second
        // transition.
        if (UIManager.Instance.m_fade_type != UIManager.FADE_TYPE.NONE)
            return;

        BackLobbyScene();
        base.AndroidBackKey();
    }

    private void Awake()
    {
        Create();
    }

    private void Create()
    {
        // Sized once from the data array; SetData later indexes this array by the data array's
        // length, so that count must not change while the scene exists.
        m_arrayDailyMissionItems = new DailyMissionItem[DataManager.Instance.dailyMission.m_arrayDailyMissions.Length];
        GameObject itemPrefab = Resources.Load<GameObject>("EntityItem/DailyMissionItem");

        for (int i = 0, count = m_arrayDailyMissionItems.Length; i != count; ++i)
        {
            DailyMissionItem dailyMissionItem = Instantiate(itemPrefab).GetComponent<DailyMissionItem>();
            dailyMissionItem.transform.SetParent(m_tranMissions);

            // Position, rotation and scale are reset after parenting so each item starts at the
            // container's origin with unit scale, whatever the prefab carried.
            dailyMissionItem.transform.localPosition = Vector3.zero;
            dailyMissionItem.transform.localEulerAngles = Vector3.zero;
            dailyMissionItem.transform.localScale = Vector3.one;

            dailyMissionItem.SetClickEvent(CallBackSelectDailyMission);

            m_arrayDailyMissionItems[i] = dailyMissionItem;
        }
    }

    private void BackLobbyScene()
    {
        // Closing the current scene and opening the lobby both run inside the fade callback.
        UIManager.Instance.ShowFadeInOut(0.1f,
            delegate
            {
                UIManager.Instance.CloseCurrentScene();
                UIManager.Instance.OpenLobby();
            }
        );
    }

    private void CallBackSelectDailyMission(DailyMissionData dailyMissionData)
    {
        // Selection is stored before any branch so the popups and the game start can read it; only
        // the first stage is chosen, so every mission needs at least one stage.
        DataManager.Instance.dailyMission.SetSelectDailyMission(dailyMissionData.type);
        DataManager.Instance.dailyMission.SetSelectDailyMissionStage(dailyMissionData.m_arrayDailyMissionStages[0]);

        // Locked: ask to open when isEnableOpenDailyMission allows it, else show the more-star
        // popup. Open: a cleared mission shows the already-cleared popup, and an uncleared one
        // switches the game type and starts play.
        if (dailyMissionData.m_saveMissionData.isOpen == false)
        {
            if (DataManager.Instance.dailyMission.isEnableOpenDailyMission(dailyMissionData.m_saveMissionData.type))
            {
                UIManager.Instance.OpenPopup<PopupQuestionDailyMission>();
            }
            else
            {
                UIManager.Instance.OpenPopup<PopupMoreStarDailyMission>();
            }
        }
        else
        {
            if (dailyMissionData.m_saveMissionData.isClear)
            {
                UIManager.Instance.OpenPopup<PopupAlreadyClearMission>();
            }
            else
            {
                DataManager.Instance.ingame.SetGameType(GAME_TYPE.DAILY_MISSION);
                GameManager.Instance.StartGame();
            }
        }
    }

    private void OnEnable()
    {
        // Listeners added here are removed in OnDisable, so a hidden screen gets no refreshes and
        // re-enabling adds no duplicates.
        DataManager.Instance.event_change_languege.AddListener(SetTranslateText);
        DataManager.Instance.event_change_languege.AddListener(SetExplain);
        SetTranslateText();

        DataManager.Instance.dailyMission.m_eventChangeDailyMission.AddListener(SetData);
        DataManager.Instance.dailyMission.m_eventChangeDailyMission.AddListener(SetNoticeIcon);

        SetData();

        SetNoticeIcon();
        SetExplain();

        AddButtonEvent();
    }

    private void OnDisable()
    {
        DataManager.Instance.event_change_languege.RemoveListener(SetTranslateText);
        DataManager.Instance.event_change_languege.RemoveListener(SetExplain);
        DataManager.Instance.dailyMission.m_eventChangeDailyMission.RemoveListener(SetData);
        DataManager.Instance.dailyMission.m_eventChangeDailyMission.RemoveListener(SetNoticeIcon);

        RemoveButtonEvent();
    }

    private void AddButtonEvent()
    {
        m_btnBack.onClick.AddListener(OnClickBack);
    }

    private void RemoveButtonEvent()
    {
        m_btnBack.onClick.RemoveListener(OnClickBack);
    }

    private void OnClickBack()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.CANCEL);
        BackLobbyScene();
    }

    private void SetData()
    {
        for (int i = 0, count = DataManager.Instance.dailyMission.m_arrayDailyMissions.Length; i != count; ++i)
        {
            m_arrayDailyMissionItems[i].SetData(DataManager.Instance.dailyMission.m_arrayDailyMissions[i]);
        }
    }

    private void SetNoticeIcon()
    {
        m_objNotice.SetActive(DataManager.Instance.dailyMission.IsAnyEnterDailyMission());
    }

    private void SetExplain()
    {
        m_textExplain.text = TranslateManager.Instance.GetTranslateText("DailyMission(1)");
    }

    private void SetTranslateText()
    {
        m_textTitle.text = TranslateManager.Instance.GetTranslateText("DailyMission");
        m_textTitleExplain.text = TranslateManager.Instance.GetTranslateText("Mission_page2");
    }
}
