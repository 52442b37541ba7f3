/*
 * Popup shown after the final daily mission is cleared. When enabled, it plays an item sound,
 * holds the title animator still, and fills in the hint reward count and the translated
 * explanation. The OK listener is added only after the open animation completes. Both OK and the
 * back key run CloseAction, which exits the game, opens the daily mission scene with Close passed
 * in, and removes the listener.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class PopupDailyMissionFinalClear : PopupBaseAnimation
{
    public Animator m_animTitle;

    public Button m_btn_ok;

    public Text m_textExplain;

    public Text m_textHint;

    public override void AndroidBackKey()
    {
        // Ignores the back key until the popup has finished opening, which is the same time the OK
        // listener is attached.
        if (popupState != POPUP_ANIMATION_STATE.OPEN_COMPLETE)
            return;

        CloseAction();

        base.AndroidBackKey();
    }

    protected override void OnEnable()
    {
        SoundManager.Instance.PlayEffectSound(SoundManager.SOUND_EFFECT_TYPE.GET_ITEM);

        // With the animator disabled, Update(0) evaluates it without advancing time. The title
        // stays at its first pose until PlayTitleAnimation enables it.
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

    public void PlayTitleAnimation()
    {
        m_animTitle.enabled = true;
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
        CloseAction();
    }

    private void CloseAction()
    {
        MonoSingleTon<GameManager>.Instance.ExitGame();

        MonoSingleTon<UIManager>.Instance.OepnSceneClosePreScene<SceneDailyMission>(Close);

        // Removing the listener keeps a reopened popup from adding a second one, because
        // AddListener stacks duplicate listeners.
        RemoveButtonEvent();
    }

    private void SetHintCount()
    {
        // Displays the selected mission's saved hint reward, for example "x3" for 3 hints.
        m_textHint.text = string.Format("x{0}", Singleton<DataManager>.Instance.dailyMission.m_selectDailyMission.m_saveMissionData.rewardHint);
    }

    private void SetTranslateLanguage()
    {
        m_textExplain.text = Singleton<TranslateManager>.Instance.GetTranslateText("DailyMission(3)");
    }

}
