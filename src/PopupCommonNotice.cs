/*
 * A generic notice popup whose content comes from DataManager. m_noticeText fills the message, and
 * m_noticeCommonType chooses between a single OK button and a Yes/No pair, so both fields must be
 * set before the popup is enabled. Each button handler, and the back key, records a choice in
 * m_selectButton and then starts Close. The choice is read only in OnCompleteCloseAniamtion, and
 * only YES runs the caller-supplied m_actionClickYes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PopupCommonNotice : PopupBaseAnimation
{
    public Text m_textNotice;
    public Button m_btnOK;
    public Button m_btnYes;
    public Button m_btnNo;

    /// <summary>
    /// Runs after the close animation callback when Yes was chosen; a null value is allowed and is
    /// skipped.
    /// </summary>
    public UnityAction m_actionClickYes;

    private enum SELECT_BUTTON_TYPE
    {
        OK = 0,
        YES,
        NO,
    }

    /// <summary>
    /// Written just before every Close call and read in OnCompleteCloseAniamtion; before any write
    /// it holds OK, the enum value 0.
    /// </summary>
    private SELECT_BUTTON_TYPE m_selectButton;
   
    public override void AndroidBackKey()
    {
        if(popupState != POPUP_ANIMATION_STATE.OPEN_COMPLETE)
        {
           return;
        }

        // The back key counts as No, so m_actionClickYes does not run.
        m_selectButton = SELECT_BUTTON_TYPE.NO;
        Close();
        base.AndroidBackKey();
    }

    protected override void OnEnable()
    {
        SetContents();
        SetButton();
        base.OnEnable();
    }
    
    protected override void OnCompleteOpenAniamtion()
    {    
        AddButtonEvent();
        base.OnCompleteOpenAniamtion();
    }

    protected override void OnCompleteCloseAniamtion()
    {
        // The Yes action waits until this callback instead of running in OnClickYes, so it runs
        // after the popup has finished closing; OK and NO do nothing extra.
        switch(m_selectButton)
        {
            case SELECT_BUTTON_TYPE.OK:
            break;

            case SELECT_BUTTON_TYPE.YES:
            {
                if(m_actionClickYes != null)
                {
                    m_actionClickYes();
                }
            }
            break;

            case SELECT_BUTTON_TYPE.NO:
            break;
        }
        base.OnCompleteCloseAniamtion();
    }

    public override void Close()
    {
        RemoveButtonEvent();
        base.Close();
    }

    void AddButtonEvent()
    {
         m_btnOK.onClick.AddListener(OnClickOK);
         m_btnYes.onClick.AddListener(OnClickYes);
         m_btnNo.onClick.AddListener(OnClickNo);
    }

    void RemoveButtonEvent()
    {
        m_btnOK.onClick.RemoveListener(OnClickOK);
        m_btnYes.onClick.RemoveListener(OnClickYes);
        m_btnNo.onClick.RemoveListener(OnClickNo);
    }

    void OnClickOK()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
        m_selectButton = SELECT_BUTTON_TYPE.OK;
        Close();
    }

    void OnClickYes()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
        m_selectButton = SELECT_BUTTON_TYPE.YES;
        Close();
    }

    void OnClickNo()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.CANCEL);
        m_selectButton = SELECT_BUTTON_TYPE.NO;
        Close();
    }

    void SetContents()
    {
        m_textNotice.text = Singleton<DataManager>.Instance.m_noticeText;
    }

    void SetButton()
    {
        // OK shows only m_btnOK, and YES_NO shows m_btnYes and m_btnNo; any other type leaves all
        // three buttons hidden.
        m_btnOK.gameObject.SetActive(Singleton<DataManager>.Instance.m_noticeCommonType == NOTICE_COMMOM_TYPE.OK);
        m_btnYes.gameObject.SetActive(Singleton<DataManager>.Instance.m_noticeCommonType == NOTICE_COMMOM_TYPE.YES_NO);
        m_btnNo.gameObject.SetActive(Singleton<DataManager>.Instance.m_noticeCommonType == NOTICE_COMMOM_TYPE.YES_NO);
    }
}
