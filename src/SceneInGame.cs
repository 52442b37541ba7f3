/*
 * Drives the in-game screen's buttons and header. On enable it wires the buttons, opens the result
 * popup that matches the current game state, and subscribes to hint, refill-time, mission and
 * no-input events. It also fills the hint counters, stage numbers, theme title and header position
 * from the current game type. Most buttons do nothing unless the state is PLAYING and no tutorial
 * runs. A hint is spent only when the GameManager call reports success, and with no hints left the
 * hint button opens the shop.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneInGame : SceneBase
{
    public Transform m_transMap;

    public Transform m_transOutLineFirst;
    public Transform m_transOutLineSecond;
    public Transform m_transMapTile;
    public Transform m_transWaitBlock;
    public Transform m_transHintBlock;
    public Transform m_transShadowBlock;
    public Transform m_transPutBlock;
    public Transform m_transSelectBlock;

    public Transform m_transEffect;
    
    public ImageNumber m_numCurrentStage;
    public ImageNumber m_numTotalStage;

    public Transform m_tranStageSlash;

    public Button m_btnMission;
    public GameObject m_objMissionNotice;
    public Button m_btnBack;
    public Button m_btnOption;

    public Button m_btnViewAd;
    public Button m_btnViewAll;
    public Button m_btnHint;

    public GameObject m_objViewAllTime;
    /// <summary>
    /// Shows the all-hint count or its refill countdown, whichever was set last.
    /// </summary>
    public Text m_textViewAllTime;

    /// <summary>
    /// Shared by the hint count and the refill countdown; whichever event fires last sets the text.
    /// </summary>
    public Text m_textHintCount;

    public Animator m_animNoInputHintIcon;
    public Transform m_rootHintIcon;

    public Transform m_transStageInfo;

    public Text m_textTheme;
    public Text m_textStage;
    public Transform m_transStage;

    public override void AndroidBackKey()
    {
        // The back key uses the same guards as the back button plus a no-fade check; it is ignored
        // outside play and during the tutorial.
        if (UIManager.Instance.m_fade_type != UIManager.FADE_TYPE.NONE)
            return;
        if (DataManager.Instance.ingame.gameState != INGAME_STATE.PLAYING)
            return;
        if (DataManager.Instance.isTutorial == true)
            return;

        OnClickBack();
        base.AndroidBackKey();
    }

    private void OnEnable()
    {
        AddButtonEvent();

        // Checked on each enable, so returning to this scene in a result state reopens the
        // matching popup.
        CheckGameState();

        DataManager.Instance.event_change_hint.AddListener(SetHintCount);
        DataManager.Instance.event_change_hintRefillTime.AddListener(SetHintRefillTime);

        DataManager.Instance.mission.m_eventAnyClearMission.AddListener(SetMissionNotice);

        SetMissionNotice(DataManager.Instance.mission.IsEnableClearMission());

        // With hints left the label shows the count, otherwise the refill countdown; the all-hint
        // label below follows the same rule.
        if (DataManager.Instance.hint > 0)
        {
            SetHintCount(DataManager.Instance.hint);
        }
        else
        {
            SetHintRefillTime(DataManager.Instance.hintRefillTime);
        }

        DataManager.Instance.event_change_allHint.AddListener(SetAllHintCount);
        DataManager.Instance.event_change_allHintRefillTime.AddListener(SetAllHintRefillTime);

        if (DataManager.Instance.allHint > 0)
        {
            SetAllHintCount(DataManager.Instance.allHint);
        }
        else
        {
            SetAllHintRefillTime(DataManager.Instance.allHintRefillTime);
        }

        DataManager.Instance.ingame.m_eventChangeNoInput.AddListener(SetNoInputAlert);
        // Starts with the alert off, whatever the current no-input state is, until the event next
        // fires.
        SetNoInputAlert(false);

        // These read gameType, so it must be set before the scene is enabled.
        SetStageInfo();
        SetThemeImage();
        SetStageInfoPosition();
    }

    private void OnDisable()
    {
        DataManager.Instance.event_change_hint.RemoveListener(SetHintCount);
        DataManager.Instance.event_change_hintRefillTime.RemoveListener(SetHintRefillTime);

        DataManager.Instance.event_change_allHint.RemoveListener(SetAllHintCount);
        DataManager.Instance.event_change_allHintRefillTime.RemoveListener(SetAllHintRefillTime);

        DataManager.Instance.ingame.m_eventChangeNoInput.RemoveListener(SetNoInputAlert);

        DataManager.Instance.mission.m_eventAnyClearMission.RemoveListener(SetMissionNotice);

        RemoveButtonEvent();
    }

    private void AddButtonEvent()
    {
        m_btnMission.onClick.AddListener(OnClickMission);
        m_btnBack.onClick.AddListener(OnClickBack);
        m_btnOption.onClick.AddListener(OnClickOption);

        m_btnViewAd.onClick.AddListener(OnClickShowAD);
        m_btnViewAll.onClick.AddListener(OnClickViewAll);
        m_btnHint.onClick.AddListener(OnClickHint);
    }

    private void RemoveButtonEvent()
    {
        m_btnMission.onClick.RemoveListener(OnClickMission);
        m_btnBack.onClick.RemoveListener(OnClickBack);
        m_btnOption.onClick.RemoveListener(OnClickOption);

        m_btnViewAd.onClick.RemoveListener(OnClickShowAD);
        m_btnViewAll.onClick.RemoveListener(OnClickViewAll);
        m_btnHint.onClick.RemoveListener(OnClickHint);
    }

    private void OnClickMission()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);

        // The sound plays before the guards, so a blocked press still gives feedback.
        if (DataManager.Instance.ingame.gameState != INGAME_STATE.PLAYING)
            return;

        if (DataManager.Instance.isTutorial == true)
            return;

        UIManager.Instance.OepnSceneClosePreScene<SceneMission>();
    }

    private void OnClickBack()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.CANCEL);

        if (DataManager.Instance.ingame.gameState != INGAME_STATE.PLAYING)
            return;

        if (DataManager.Instance.isTutorial == true)
            return;

        // Any type other than NORMAL gets the daily mission pause popup.
        if (DataManager.Instance.ingame.gameType == GAME_TYPE.NORMAL)
        {
            UIManager.Instance.OpenPopup<PopupPause>();
        }
        else
        {
            UIManager.Instance.OpenPopup<PopupPauseDailyMission>();
        }
    }

    private void OnClickOption()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);

        if (DataManager.Instance.ingame.gameState != INGAME_STATE.PLAYING)
            return;

        if (DataManager.Instance.isTutorial == true)
            return;

        UIManager.Instance.OepnSceneClosePreScene<SceneSetting>();
    }

    private void OnClickShowAD()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);

        if (DataManager.Instance.ingame.gameState != INGAME_STATE.PLAYING)
            return;

        if (DataManager.Instance.isTutorial == true)
            return;

        // The result callback is set before ShowRewarded so the outcome reaches
        // CallBackShowADResult.
        AdManager.Instance.SetShowResultAction(CallBackShowADResult);
        AdManager.Instance.ShowRewarded();
    }

    private void OnClickViewAll()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);

        if (DataManager.Instance.ingame.gameState != INGAME_STATE.PLAYING)
            return;

        if (DataManager.Instance.isTutorial == true)
            return;

        if (DataManager.Instance.allHint <= 0)
            return;

        // An all-hint is taken only if AllHintBlock returns true, so a failed attempt costs
        // nothing.
        if (GameManager.Instance.AllHintBlock() == true)
        {
            DataManager.Instance.AddAllHint(-1);
        }
    }

    private void OnClickHint()
    {
        if (DataManager.Instance.ingame.gameState != INGAME_STATE.PLAYING)
            return;

        if (DataManager.Instance.isTutorial == true)
            return;

        // With no hints left, the press opens the shop instead.
        if (DataManager.Instance.hint > 0)
        {
            if (GameManager.Instance.HintBlock() == true)
            {
                DataManager.Instance.AddHint(-1);
            }
        }
        else
        {
            UIManager.Instance.OepnSceneClosePreScene<SceneShop>();
        }
    }

    private void CallBackShowADResult(bool isSuccess)
    {
        // Success adds three hints; a false result changes nothing.
        if (isSuccess == true)
        {
            DataManager.Instance.AddHint(3);
            UIManager.Instance.OpenPopup<PopupShowADReward>();
        }
    }

    private void CheckGameState()
    {
        // PLAYING and any unlisted state open no popup; skin and sound rewards share one popup.
        switch (DataManager.Instance.ingame.gameState)
        {
            case INGAME_STATE.PLAYING:
                break;

            case INGAME_STATE.RESULT_REWARD_SKIN:
            case INGAME_STATE.RESULT_REWARD_SOUND:
                UIManager.Instance.OpenPopup<PopupResultGetReward>();
                break;

            case INGAME_STATE.RESULT_REWARD_HINT:
                UIManager.Instance.OpenPopup<PopupResultGetHint>();
                break;

            case INGAME_STATE.RESULT_CLEAR_THEME:
                UIManager.Instance.OpenPopup<PopupResultClearTheme>();
                break;

            case INGAME_STATE.RESULT_CLEAR_STAGE:
                UIManager.Instance.OpenPopup<PopupResultClearStage>();
                break;

            case INGAME_STATE.REUSLT_DAILY_MISSION_COMPLETE:
                UIManager.Instance.OpenPopup<PopupDailyMissionClear>();
                break;
        }
    }

    private void SetStageInfo()
    {
        m_textStage.text = TranslateManager.Instance.GetTranslateText("Stage_page1");
        // The stage number block starts 10 units before the end of the label text, so it follows
        // the label's translated width.
        m_transStage.localPosition = new Vector3(m_textStage.preferredWidth - 10.0f, -16.0f, 0.0f);

        int stageIndex = 0;
        int totalStageCount = 0;

        // Other game types leave both numbers at 0.
        if (DataManager.Instance.ingame.gameType == GAME_TYPE.NORMAL)
        {
            stageIndex = DataManager.Instance.stage.m_selectStageData.index;
            totalStageCount = DataManager.Instance.stage.m_selectThemeData.stages.Length;
        }
        else if (DataManager.Instance.ingame.gameType == GAME_TYPE.DAILY_MISSION)
        {
            // Only the last two digits of the stage index are shown: index 203 shows as 3.
            stageIndex = DataManager.Instance.dailyMission.m_selectDailyMissionStage.index % 100;
            totalStageCount = DataManager.Instance.dailyMission.m_selectDailyMission.m_arrayDailyMissionStages.Length;
        }

        m_numCurrentStage.SetNumber(stageIndex);
        m_numTotalStage.SetNumber(totalStageCount);

        float totalWitdh = m_numCurrentStage.GetTotalWitdh();

        // The slash sits 7 units left of the current number's right edge and the total 14 units
        // right of it; for a width of 40 they land at 33 and 54.
        m_tranStageSlash.localPosition = new Vector3(totalWitdh - 7.0f, 0.0f, 0.0f);
        m_numTotalStage.transform.localPosition = new Vector3(totalWitdh + 14.0f, 0.0f, 0.0f);
    }

    private void SetHintCount(int hint)
    {
        m_textHintCount.text = hint.ToString();
    }

    private void SetHintRefillTime(int refillTime)
    {
        // A refill time of 125 becomes 2:05; seconds are padded to two digits, minutes are not.
        int min = refillTime / 60;
        int sec = refillTime % 60;

        m_textHintCount.text = string.Format("{0}:{1:D2}", min, sec);
    }

    private void SetAllHintCount(int hint)
    {
        m_textViewAllTime.text = hint.ToString();
    }

    private void SetAllHintRefillTime(int refillTime)
    {
        int min = refillTime / 60;
        int sec = refillTime % 60;

        m_textViewAllTime.text = string.Format("{0}:{1:D2}", min, sec);
    }

    private void SetNoInputAlert(bool isNoInput)
    {
        // Disabling the animator stops the icon's motion wherever it is, so the root is put back
        // at its origin.
        m_animNoInputHintIcon.enabled = isNoInput;
        if (isNoInput == false)
        {
            m_rootHintIcon.transform.localPosition = Vector3.zero;
        }
    }

    private void SetThemeImage()
    {
        // Daily missions hide the theme title; types other than NORMAL and DAILY_MISSION leave it
        // unchanged.
        if (DataManager.Instance.ingame.gameType == GAME_TYPE.NORMAL)
        {
            m_textTheme.text = TranslateManager.Instance.GetTranslateText(DataManager.Instance.stage.m_selectThemeData.themeInfo.translate);
            m_textTheme.gameObject.SetActive(true);

        }
        else if (DataManager.Instance.ingame.gameType == GAME_TYPE.DAILY_MISSION)
        {
            m_textTheme.gameObject.SetActive(false);
        }
    }

    private void SetMissionNotice(bool isActive)
    {
        m_objMissionNotice.SetActive(isActive);
    }

    private void SetStageInfoPosition()
    {
        // Daily missions place the header 15 units higher than normal play; other types keep the
        // current position.
        if (DataManager.Instance.ingame.gameType == GAME_TYPE.NORMAL)
        {
            m_transStageInfo.localPosition = new Vector3(-280.0f, 550.0f, 0.0f);
        }
        else if (DataManager.Instance.ingame.gameType == GAME_TYPE.DAILY_MISSION)
        {
            m_transStageInfo.localPosition = new Vector3(-280.0f, 565.0f, 0.0f);
        }
    }
}
