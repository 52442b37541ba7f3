/*
 * Shows the hint reward for the selected mission. On enable it plays the get-item sound, writes
 * the reward count from the mission's table data, and sets a translated message. The title
 * animator is held still until PlayTitleAnimation enables it, and the OK listener is live only
 * from the end of the open animation until Close.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupMissionReward : PopupBaseAnimation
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

        // Stops the animator and then steps it by zero time, so the title sits in its starting
        // pose until PlayTitleAnimation re-enables it.
        m_animTitle.enabled = false;
        m_animTitle.Update(0);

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

    public void PlayTitleAnimation()
    {
        m_animTitle.enabled = true;
    }

    private void SetHintCount()
    {
        // The table reward value is prefixed with "x"; for example, a reward of 3 shows "x3".
        m_textHint.text = string.Format("x{0}", Singleton<DataManager>.Instance.mission.m_selectMissionData.m_tableMission.reward);
    }

    private void SetTranslateLanguage()
    {
        // Got Hint! : Mission(2)
        m_textExplain.text = Singleton<TranslateManager>.Instance.GetTranslateText("Mission(2)");
    }
}
