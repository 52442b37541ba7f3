/*
 * Runs the end-of-stage result popup. It shows a random emotion sprite, "Stage index/total" with
 * translated labels, and the play time as mm:ss, and it offers Lobby, My Page and Next. Each
 * button, and the back key, records a CLOSE_TYPE in m_closeType and calls CloseAction, which
 * removes the listeners and branches to exit to the lobby, open My Page, or set up and start the
 * next stage. The button labels follow language changes while the popup is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupResultClearStage : PopupBaseAnimation
{
    public Animator m_animTitle;
    public Animator m_animNext;

    public Transform m_transTitleRoot;

    public Image m_imgEmotion;
    public Button m_btnLobby;
    public Button m_btnMyPage;
    public Button m_btnNext;
    public Text m_textStageClear;
    public Text m_textClearTime;

    public Text m_textMyPage;
    public Text m_textHome;

    /// <summary>
    /// Written just before every CloseAction call and read only there to choose the destination.
    /// </summary>
    private CLOSE_TYPE m_closeType;

    private enum CLOSE_TYPE
    {
        GO_NEXT,
        GO_LOBBY,
        GO_MYPAGE,
    }

    public override void AndroidBackKey()
    {
        if (popupState != POPUP_ANIMATION_STATE.OPEN_COMPLETE)
            return;

        // The back key acts like Next and advances to the next stage, not to the lobby.
        m_closeType = CLOSE_TYPE.GO_NEXT;
        CloseAction();
        base.AndroidBackKey();
    }

    protected override void OnEnable()
    {
        // Subscribing while enabled lets language changes relabel the buttons. OnDisable removes
        // the listener, so the hidden popup stops receiving the event.
        Singleton<DataManager>.Instance.event_change_languege.AddListener(SetTranslateText);
        SetTranslateText();

        SoundManager.Instance.PlayEffectSound(SoundManager.SOUND_EFFECT_TYPE.CLEAR_STAGE);

        m_animTitle.enabled = false;
        m_animTitle.Update(0);

        // Kept off until OnCompleteOpenAniamtion enables it.
        m_animNext.enabled = false;

        SetEmotionImage();
        SetStageInfo();
        SetClearTime();

        base.OnEnable();
    }

    protected override void OnDisable()
    {
        Singleton<DataManager>.Instance.event_change_languege.RemoveListener(SetTranslateText);
        base.OnDisable();
    }

    /// <summary>
    /// Once fully open, the popup requests a review if none has been shown yet and the cleared
    /// stage is stage 33 of theme 101 in FANTASY mode. After that the buttons go live and the Next
    /// animator starts.
    /// </summary>
    protected override void OnCompleteOpenAniamtion()
    {
        // 게임리뷰 요청!!!
        if (!Singleton<DataManager>.Instance.isShowReview && 
            Singleton<DataManager>.Instance.stage.m_selectModeData.type == MODE_TYPE.FANTASY &&
            Singleton<DataManager>.Instance.stage.m_selectThemeData.index == 101 &&
            Singleton<DataManager>.Instance.stage.m_selectStageData.index == 33)
            MonoSingleTon<UIManager>.Instance.OpenPopup<PopupRequestReview>();

        AddButtonEvent();
        m_animNext.enabled = true;
        base.OnCompleteOpenAniamtion();
    }

    protected override void OnCompleteCloseAniamtion()
    {
        base.OnCompleteCloseAniamtion();
    }
    public override void Close()
    {
        // Only stops the Next animator. Listener removal happens in CloseAction, which every
        // button and back-key path in this class runs before Close.
        m_animNext.enabled = false;
        base.Close();
    }

    private void AddButtonEvent()
    {
        m_btnLobby.onClick.AddListener(OnClickLobby);
        m_btnMyPage.onClick.AddListener(OnClickMyPage);
        m_btnNext.onClick.AddListener(OnClickNext);
    }

    private void RemoveButtonEvent()
    {
        m_btnLobby.onClick.RemoveListener(OnClickLobby);
        m_btnMyPage.onClick.RemoveListener(OnClickMyPage);
        m_btnNext.onClick.RemoveListener(OnClickNext);
    }

    private void OnClickLobby()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
        m_closeType = CLOSE_TYPE.GO_LOBBY;
        CloseAction();
    }

    private void OnClickMyPage()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
        m_closeType = CLOSE_TYPE.GO_MYPAGE;
        CloseAction();
    }

    private void OnClickNext()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
        m_closeType = CLOSE_TYPE.GO_NEXT;
        CloseAction();
    }

    public void PlayTitleAnimation()
    {
        m_animTitle.enabled = true;
    }

    private void CloseAction()
    {
        // Detaching first means further taps do nothing while the fade or scene change is under
        // way.
        RemoveButtonEvent();
        switch (m_closeType)
        {
            case CLOSE_TYPE.GO_LOBBY:
                {
                    MonoSingleTon<GameManager>.Instance.ExitGame();
                    // Closing the popup and switching scenes happen only when ShowAdFadeInOut
                    // invokes this callback.
                    MonoSingleTon<UIManager>.Instance.ShowAdFadeInOut(0.1f, () => {
                        Close();
                        MonoSingleTon<UIManager>.Instance.CloseCurrentScene();
                        MonoSingleTon<UIManager>.Instance.OpenLobby();
                    });
                }
                break;
            case CLOSE_TYPE.GO_MYPAGE:
                {
                    // Close is passed as the callback, so the popup closes when the scene helper
                    // invokes it.
                    MonoSingleTon<UIManager>.Instance.OepnSceneClosePreScene<SceneMyPage>(Close);
                }
                break;
            case CLOSE_TYPE.GO_NEXT:
                {
                    // The stage data advances before RelayGame and StartGame, so the restarted
                    // game uses the next stage.
                    Singleton<DataManager>.Instance.stage.SetNextStage();
                    MonoSingleTon<GameManager>.Instance.RelayGame();

                    // When an interstitial is due, the in-game scene is reopened explicitly inside
                    // the fade callback and started with StartGameNoAutoChangeScene. Otherwise
                    // StartGame receives Close as its completion callback.
                    if(AdManager.Instance.IsShowInterstitial())
                    {
                        MonoSingleTon<UIManager>.Instance.ShowAdFadeInOut(0.1f, () =>
                        {
                            System.GC.Collect();

                            Close();
                            MonoSingleTon<UIManager>.Instance.CloseCurrentScene();
                            MonoSingleTon<UIManager>.Instance.OpenScene<SceneInGame>();
                            MonoSingleTon<GameManager>.Instance.StartGameNoAutoChangeScene();
                        });
                    }
                    else
                    {
                        MonoSingleTon<GameManager>.Instance.StartGame(() => {
                            Close();
                        });
                    }
                }
                break;
        }
    }

    private void SetEmotionImage()
    {
        // Random.Range with int arguments excludes the upper bound, so any index from 0 to
        // Length-1 can be chosen; the array needs at least one sprite.
        m_imgEmotion.sprite = MonoSingleTon<SpriteManager>.Instance.m_arrayEmotionText[Random.Range(0, MonoSingleTon<SpriteManager>.Instance.m_arrayEmotionText.Length)];
        m_imgEmotion.SetNativeSize();
    }

    private void SetStageInfo()
    {
        // Stage XX
        m_textStageClear.text = string.Format("{0}   {1}/{2} {3}", 
            Singleton<TranslateManager>.Instance.GetTranslateText("Stage_page1"),
            Singleton<DataManager>.Instance.stage.m_selectStageData.index,
            Singleton<DataManager>.Instance.stage.m_selectThemeData.stages.Length,
            Singleton<TranslateManager>.Instance.GetTranslateText("Result(1)"));
    }

    private void SetClearTime()
    {
        // Seconds become a TimeSpan. Casting TotalMinutes keeps minutes beyond an hour, so 3725
        // seconds shows as "62:05".
        System.TimeSpan timeSpan = new System.TimeSpan(0, 0, Singleton<DataManager>.Instance.ingame.m_playGameTime);
        m_textClearTime.text = string.Format("{0:D2}:{1:D2}", (int)timeSpan.TotalMinutes, timeSpan.Seconds);
    }

    private void SetTranslateText()
    {
        m_textMyPage.text = Singleton<TranslateManager>.Instance.GetTranslateText("Info_page1");
        m_textHome.text = Singleton<TranslateManager>.Instance.GetTranslateText("Home1");
    }
}
