/*
 * Grants one bonus hint after a stage, labelled with the stage position. Closing it by OK or the
 * back key leads, once the close animation ends and a 0.1 second delay passes, to CloseAction.
 * CloseAction sets the in-game state to theme clear or stage clear according to isClearTheme and
 * opens the matching result popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupResultGetHint : PopupBaseAnimation
{
    public Animator m_animTitle;
    public Button m_btn_ok;
    public Text m_textExplain;
    public Text m_textHint;

    public override void AndroidBackKey()
    {
        if (popupState != POPUP_ANIMATION_STATE.OPEN_COMPLETE)
            return;

        Close();
        base.AndroidBackKey();
    }

    protected override void OnEnable()
    {
        SoundManager.Instance.PlayEffectSound(SoundManager.SOUND_EFFECT_TYPE.GET_ITEM);

        m_animTitle.Update(0);
        m_animTitle.enabled = false;

        SetHintCount();
        SetTranslateLanguage();
        base.OnEnable();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
    }

    protected override void OnCompleteOpenAniamtion()
    {
        AddButtonEvent();
        base.OnCompleteOpenAniamtion();
    }


    public void PlayTitleAnimation()
    {
        m_animTitle.enabled = true;
    }

    protected override void OnCompleteCloseAniamtion()
    {
        base.OnCompleteCloseAniamtion();
        // Turns the popup backdrop on before the next result popup is opened after the delay.
        MonoSingleTon<UIManager>.Instance.SetActivePopupBack(true);
        // Invoke finds CloseAction by its name string, so renaming that method silently breaks the
        // chain without a compile error.
        Invoke("CloseAction", 0.1f);
    }

    private void CloseAction()
    {
        // In each branch the state is set before OpenPopup, so it already names the popup being
        // opened.
        if (Singleton<DataManager>.Instance.ingame.isClearTheme)
        {
            Singleton<DataManager>.Instance.ingame.SetGameState(INGAME_STATE.RESULT_CLEAR_THEME);
            MonoSingleTon<UIManager>.Instance.OpenPopup<PopupResultClearTheme>();
        }
        else
        {
            Singleton<DataManager>.Instance.ingame.SetGameState(INGAME_STATE.RESULT_CLEAR_STAGE);
            MonoSingleTon<UIManager>.Instance.OpenPopup<PopupResultClearStage>();
        }
    }

    public override void Close()
    {
        RemoveButtonEvent();
        base.Close();
    }

    private void AddButtonEvent()
    {
        m_btn_ok.onClick.AddListener(OnClickOK);
    }

    private void RemoveButtonEvent()
    {
        m_btn_ok.onClick.RemoveListener(OnClickOK);
    }

    private void OnClickOK()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
        Close();
    }

    private void SetHintCount()
    {
        // The count is fixed at one and shows as "x1".
        m_textHint.text = string.Format("x{0}", 1);
    }

    private void SetTranslateLanguage()
    {
        // Stage XX/XX
        m_textExplain.text = string.Format("{0}   {1}/{2} {3}", 
            Singleton<TranslateManager>.Instance.GetTranslateText("Stage_page1"),
            Singleton<DataManager>.Instance.stage.m_selectStageData.index,
            Singleton<DataManager>.Instance.stage.m_selectThemeData.stages.Length,
            Singleton<TranslateManager>.Instance.GetTranslateText("Bonus1"));
    }
}
