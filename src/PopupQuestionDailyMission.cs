/*
 * A Yes/No popup whose text shows the first stage's required_star and the selected mission's type.
 * Yes sets isYes and closes. After the base close handling, DataManager's
 * dailyMission.OpenMissionByStar is called for that type and PopupOpenDailyMission is opened. No
 * and the back key close without acting.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupQuestionDailyMission : PopupBaseAnimation
{
    public Button m_btnYes;
    public Button m_btnNo;
    public Text m_textExplain;

    /// <summary>
    /// Reset to false on every OnEnable, so only a Yes in the current opening counts.
    /// </summary>
    bool isYes;

    public override void AndroidBackKey()
    {
        if(popupState != POPUP_ANIMATION_STATE.OPEN_COMPLETE)
        {
           return;
        }

        Close();
        base.AndroidBackKey();
    }

    protected override void OnEnable()
    {
        isYes = false;
        SetText();
        
        base.OnEnable();
    }
    
    protected override void OnCompleteOpenAniamtion()
    {    
        AddButtonEvent();
        base.OnCompleteOpenAniamtion();
    }
    protected override void OnCompleteCloseAniamtion()
    {
        // Here the base handling runs first, so the follow-up popup opens after it has finished,
        // the reverse of the order in the MoreStar popups.
        base.OnCompleteCloseAniamtion();

        if(isYes)
        {
             // This must run before PopupOpenDailyMission opens, because that popup reads the same
             // m_selectDailyMission for its text.
             Singleton<DataManager>.Instance.dailyMission.OpenMissionByStar(Singleton<DataManager>.Instance.dailyMission.m_selectDailyMission.m_saveMissionData.type);

            UIManager.Instance.OpenPopup<PopupOpenDailyMission>();
        }
    }

    public override void Close()
    {
        RemoveButtonEvent();
        base.Close();
    }

    void AddButtonEvent()
    {
        m_btnYes.onClick.AddListener(OnClickYes);
        m_btnNo.onClick.AddListener(OnClickNo);
    }

    void RemoveButtonEvent()
    {
        m_btnYes.onClick.RemoveListener(OnClickYes);
        m_btnNo.onClick.RemoveListener(OnClickNo);
    }

    void OnClickYes()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
        isYes = true;
        Close();
    }

    void OnClickNo()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.CANCEL);
        Close();
    }

    void SetText()
    {
    
        // "DailyMission(7)" gets two arguments, each in its own color tag: {0} is the required
        // stars and {1} is the mission type.
        m_textExplain.text = string.Format(Singleton<TranslateManager>.Instance.GetTranslateText("DailyMission(7)"),
                                            string.Format("<color=#FAACF7FF>{0}</color>",Singleton<DataManager>.Instance.dailyMission.m_selectDailyMission.m_arrayDailyMissionStages[0].m_tableData.required_star),string.Format("<color=#FAACF7FF>{0}</color>",Singleton<DataManager>.Instance.dailyMission.m_selectDailyMission.m_saveMissionData.type));
    }
}
