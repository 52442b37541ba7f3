/*
 * Shows the translated "Mode(4)" text with the selected theme's name filled in. It plays the
 * HINT_USE effect 0.2 seconds after being enabled and closes on OK or the back key.
 * PopupMoreStarTheme opens it from its purchase callback, and PopupQuestionOpenTheme opens it
 * after Yes.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupOpenTheme : PopupBaseAnimation
{
    public Button m_btnOK;
    public Text m_textExplain;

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
        SetText();
        // Invoke finds PlayOpenSound by its string name, so the method name and this string must
        // match.
        Invoke("PlayOpenSound",0.2f);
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
        // themeInfo.name is inserted as it is, inside a color tag, in place of {0}.
        m_textExplain.text = string.Format(Singleton<TranslateManager>.Instance.GetTranslateText("Mode(4)"),
                                            string.Format("<color=#3BF468FF>{0}</color>",Singleton<DataManager>.Instance.stage.m_selectThemeData.themeInfo.name));
    }

    void PlayOpenSound()
    {
        SoundManager.Instance.PlayEffectSound(SoundManager.SOUND_EFFECT_TYPE.HINT_USE);
    }
}
