/*
 * Shows a notice that the daily mission is already cleared, with an OK button that closes it. The
 * text is set on every enable, the OK listener is attached only after the open animation
 * completes, and Close detaches it before the base close runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupAlreadyClearMission : PopupBaseAnimation
{
    public Button m_btnOK;
    public Text m_textExplain;

    public override void AndroidBackKey()
    {
        // The back key is ignored until the open animation has finished, the same point at which
        // the OK button starts responding.
        if (popupState != POPUP_ANIMATION_STATE.OPEN_COMPLETE)
            return;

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

    private void AddButtonEvent()
    {
        m_btnOK.onClick.AddListener(OnClickOK);
    }

    private void RemoveButtonEvent()
    {
        m_btnOK.onClick.RemoveListener(OnClickOK);
    }

    private void OnClickOK()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
        Close();
    }

    private void SetText()
    {
        // You cleared the daily mission!
        // Translate : DailyMission(4)
        m_textExplain.text = Singleton<TranslateManager>.Instance.GetTranslateText("DailyMission(4)");
    }
}
