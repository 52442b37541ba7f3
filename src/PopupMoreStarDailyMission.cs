/*
 * Shows how many more stars the selected daily mission needs and offers an Unlock button to buy it
 * instead. Both numbers come from the first stage of DataManager's selected mission: its
 * required_star minus the player's current star. Unlock only sets isPurchase and closes. The
 * purchase itself starts in OnCompleteCloseAniamtion, and its callback opens
 * PopupOpenDailyMission. OK and the back key close without buying.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupMoreStarDailyMission : PopupBaseAnimation
{
    public Button m_btnOK;
    public Button m_btnUnlock;

    public Text m_textExplainTop;
    public Text m_textExplainBottom;

    /// <summary>
    /// Cleared in each OnEnable, so an Unlock from an earlier opening never starts a purchase on a
    /// later close.
    /// </summary>
    bool isPurchase;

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
        isPurchase = false;
        SetText();
        
        base.OnEnable();
    }
    
    protected override void OnCompleteOpenAniamtion()
    {    
        AddButtonEvent();
        base.OnCompleteOpenAniamtion();
    }

    public override void Close()
    {
        RemoveButtonEvent();
        base.Close();
    }

    protected override void OnCompleteCloseAniamtion()
    {
        if(isPurchase)
        {
            // The in-app entry is looked up from the inapp index of the first stage's table data,
            // so m_arrayDailyMissionStages must hold at least one element.
            var  idata =Singleton<TableManager>.Instance.inapp.GetNotConsumeInappDataByIndex(Singleton<DataManager>.Instance.dailyMission.m_selectDailyMission.m_arrayDailyMissionStages[0].m_tableData.inapp);

            // base.OnCompleteCloseAniamtion runs right after this call is issued;
            // PopupOpenDailyMission opens only from inside the callback.
            InAppManager.Instance.Puchase(idata.id, ()=>{
                UIManager.Instance.OpenPopup<PopupOpenDailyMission>();
            });
        }

        base.OnCompleteCloseAniamtion();
    }

    void AddButtonEvent()
    {
        m_btnOK.onClick.AddListener(OnClickOK);
        m_btnUnlock.onClick.AddListener(OnClickUnLock);
    }

    void RemoveButtonEvent()
    {
        m_btnOK.onClick.RemoveListener(OnClickOK);
        m_btnUnlock.onClick.RemoveListener(OnClickUnLock);
    }

    void OnClickOK()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
        Close();
    }

    void OnClickUnLock()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
       
        isPurchase = true;
        Close();
    }


    void SetText()
    {
        // For example, a required_star of 30 with 18 stars held gives 12, which fills the
        // "DailyMission(6)" text inside a color tag.
        var reQuiredStar = Singleton<DataManager>.Instance.dailyMission.m_selectDailyMission.m_arrayDailyMissionStages[0].m_tableData.required_star - Singleton<DataManager>.Instance.star;

    
        m_textExplainTop.text = Singleton<TranslateManager>.Instance.GetTranslateText("DailyMission(5)");
        m_textExplainBottom.text = string.Format(Singleton<TranslateManager>.Instance.GetTranslateText("DailyMission(6)"), string.Format("<color=#FAACF7FF>{0}</color>",reQuiredStar));
    }
}
