/*
 * Result popup for a cleared daily-mission stage. On enable it plays the clear sound, freezes the
 * title animator and fills the emotion image, stage and time texts. Button listeners are added
 * only when the open animation finishes, and removed when the close animation finishes or when
 * moving on. m_closeType decides what CloseAction does: open the daily-mission pause popup, or
 * move to the next daily stage and restart the game, with Close passed as the callback.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class PopupDailyMissionClear : PopupBaseAnimation
{
    private enum CLOSE_TYPE
    {
        GO_NEXT = 0,
        GO_LOBBY
    }

    public Animator m_animTitle;
    public Animator m_animNext;

    public Image m_imgEmotion;

    public Button m_btnLobby;
    public Button m_btnNext;

    public Text m_textStageClear;
    public Text m_textClearTime;
    public Text m_textHome;

    private CLOSE_TYPE m_closeType;

    /// <summary>
    /// Ignored until the open animation has finished. Otherwise it acts like the Next button.
    /// </summary>
    public override void AndroidBackKey()
    {
        if (popupState != POPUP_ANIMATION_STATE.OPEN_COMPLETE)
            return;

        m_closeType = CLOSE_TYPE.GO_NEXT;

        CloseAction();

        base.AndroidBackKey();
    }


	protected override void OnEnable()
    {
        SoundManager.Instance.PlayEffectSound(SoundManager.SOUND_EFFECT_TYPE.CLEAR_STAGE);

        // Update(0) applies the animator's first pose, and disabling it holds the title there
        // until PlayTitleAnimation turns it back on.
        m_animTitle.Update(0);
        m_animTitle.enabled = false;
        m_animNext.enabled = false;

        SetTranslateLanguage();
        SetEmotionImage();
        SetStageInfo();
        SetClearTime();

        base.OnEnable();
    }

	protected override void OnDisable()
    {
        base.OnDisable();
    }

    protected override void OnCompleteOpenAniamtion()
    {
        AddButtonEvent();
        m_animNext.enabled = true;
        base.OnCompleteOpenAniamtion();
    }

    /// <summary>
    /// Resumes the title animator that OnEnable froze.
    /// </summary>
    public void PlayTitleAnimation()
    {
        m_animTitle.enabled = true;
    }

    protected override void OnCompleteCloseAniamtion()
    {
        RemoveButtonEvent();
        base.OnCompleteCloseAniamtion();
    }

    public override void Close()
    {
        base.Close();
    }

    private void AddButtonEvent()
    {
        m_btnLobby.onClick.AddListener(OnClickLobby);
        m_btnNext.onClick.AddListener(OnClickNext);
    }

    private void RemoveButtonEvent()
    {
        m_btnLobby.onClick.RemoveListener(OnClickLobby);
        m_btnNext.onClick.RemoveListener(OnClickNext);
    }

    private void OnClickLobby()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);

        m_closeType = CLOSE_TYPE.GO_LOBBY;

        CloseAction();
    }

    private void OnClickNext()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);

        m_closeType = CLOSE_TYPE.GO_NEXT;

        CloseAction();
    }

    /// <summary>
    /// GO_LOBBY opens the pause popup and leaves this one open. GO_NEXT first removes the button
    /// listeners so further clicks do nothing, then selects the next daily stage, restarts the
    /// game, and has StartGame call Close.
    /// </summary>
    private void CloseAction()
    {
        switch (m_closeType)
        {
            case CLOSE_TYPE.GO_LOBBY:
                MonoSingleTon<UIManager>.Instance.OpenPopup<PopupPauseDailyMission>();
                break;

            case CLOSE_TYPE.GO_NEXT:

                RemoveButtonEvent();
                Singleton<DataManager>.Instance.dailyMission.SetNextDailyMissionStage();
                MonoSingleTon<GameManager>.Instance.RelayGame();
                MonoSingleTon<GameManager>.Instance.StartGame(Close);
                break;
        }
    }

    private void SetEmotionImage()
    {
        m_imgEmotion.sprite = MonoSingleTon<SpriteManager>.Instance.m_arrayEmotionText[UnityEngine.Random.Range(0, MonoSingleTon<SpriteManager>.Instance.m_arrayEmotionText.Length)];
        m_imgEmotion.SetNativeSize();
    }

    private void SetStageInfo()
    {
        // The stage number is index % 100 over a fixed total of 5. For example, index 203 shows
        // "3/5".
        m_textStageClear.text = string.Format("{0}   {1}/{2} {3}", Singleton<TranslateManager>.Instance.GetTranslateText("Stage_page1"),Singleton<DataManager>.Instance.dailyMission.m_selectDailyMissionStage.index%100, 5 ,Singleton<TranslateManager>.Instance.GetTranslateText("Result(1)"));
    }

    private void SetClearTime()
    {
        // The play time in seconds becomes minutes and seconds, with minutes from TotalMinutes so
        // they do not wrap at an hour. For example, 3725 seconds shows "62:05".
        TimeSpan timeSpan = new TimeSpan(0, 0, Singleton<DataManager>.Instance.ingame.m_playGameTime);
        m_textClearTime.text = string.Format("{0:D2}:{1:D2}", (int)timeSpan.TotalMinutes, timeSpan.Seconds);
    }

    private void SetTranslateLanguage()
    {
        m_textHome.text = Singleton<TranslateManager>.Instance.GetTranslateText("Home1");
    }

}
