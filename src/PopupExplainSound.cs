/*
 * A single-button popup that shows the translated "MyPage(1)" text. It closes on OK, or on the
 * Android back key once popupState is OPEN_COMPLETE.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupExplainSound : PopupBaseAnimation
{
    public Button m_btnOK;

    public Text m_textExplain;

    public override void AndroidBackKey()
    {
        if(popupState != POPUP_ANIMATION_STATE.OPEN_COMPLETE)
        {
           return;
        }

        // Close removes the OK listener before base.AndroidBackKey runs; a back press that arrives
        // before OPEN_COMPLETE changes nothing.
        Close();
        base.AndroidBackKey();
    }

    protected override void OnEnable()
    {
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

    void AddButtonEvent()
    {
         m_btnOK.onClick.AddListener(OnClickOK);
    }

    void RemoveButtonEvent()
    {
        m_btnOK.onClick.RemoveListener(OnClickOK);
    }

    void OnClickOK()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
        Close();
    }

    void SetText()
    {
        m_textExplain.text = Singleton<TranslateManager>.Instance.GetTranslateText("MyPage(1)");
    }
}
