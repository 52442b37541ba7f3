/*
 * Presents an unlocked sound or skin reward, chosen by whether the in-game state is
 * RESULT_REWARD_SKIN. It shows the reward icon and name (with the piece count for skins), flags
 * the item for its get effect, and offers My Page or Later. After the close animation and a 0.1
 * second delay, CloseAction reads m_closeType and the in-game data to pick the next state: a skin
 * after a sound, then hint, then theme clear, then stage clear. Later also opens the matching
 * popup, while My Page only sets the state and hides the backdrop.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupResultGetReward : PopupBaseAnimation
{
    private enum CLOSE_TYPE
    {
        GO_LATER,
        GO_MYPAGE,
    }

    public Animator m_animTitle;

    public Image m_imgReward;
    public Text m_textReward;
    public Text m_textRewardExplain;
    public Text m_textExplain;
    public Button m_btnMyPage;
    public Button m_btnLater;

    public Text m_textMyPage;

    /// <summary>
    /// Starts as GO_LATER, the enum's zero value, and is not reset on enable. It is set again by
    /// each button and the back key before closing.
    /// </summary>
    private CLOSE_TYPE m_closeType;

    public override void AndroidBackKey()
    {
        if (popupState != POPUP_ANIMATION_STATE.OPEN_COMPLETE)
            return;

        // The back key acts like Later and continues to the next result popup.
        m_closeType = CLOSE_TYPE.GO_LATER;
        Close();
        base.AndroidBackKey();
    }

    protected override void OnEnable()
    {
        Singleton<DataManager>.Instance.event_change_languege.AddListener(SetTranslateText);
        SetTranslateText();

        SoundManager.Instance.PlayEffectSound(SoundManager.SOUND_EFFECT_TYPE.CLEAR_STAGE);

        // Steps the animator by zero time to pose the title, then stops it until
        // PlayTitleAnimation.
        m_animTitle.Update(0);
        m_animTitle.enabled = false;

        SetRewardIcon();
        SetTranslateLanguage();
        // Must follow SetTranslateLanguage, because the positions use the widths of the texts it
        // sets.
        SetRewardTextPosition();
        base.OnEnable();
    }

    protected override void OnDisable()
    {
        Singleton<DataManager>.Instance.event_change_languege.RemoveListener(SetTranslateText);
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
        MonoSingleTon<UIManager>.Instance.SetActivePopupBack(true);
        // Invoke finds CloseAction by its name string, so renaming that method silently breaks the
        // chain.
        Invoke("CloseAction", 0.1f);
    }

    private void CloseAction()
    {
        switch (m_closeType)
        {
            case CLOSE_TYPE.GO_MYPAGE:
                // This branch only advances the state, in the same priority order as Later, and
                // hides the backdrop. No popup is opened here.
                if (Singleton<DataManager>.Instance.ingame.gameState == INGAME_STATE.RESULT_REWARD_SOUND &&
                    Singleton<DataManager>.Instance.ingame.m_rewardSkin != null)
                    Singleton<DataManager>.Instance.ingame.SetGameState(INGAME_STATE.RESULT_REWARD_SKIN);
                else if (Singleton<DataManager>.Instance.ingame.isGetRewardHint)
                    Singleton<DataManager>.Instance.ingame.SetGameState(INGAME_STATE.RESULT_REWARD_HINT);
                else if (Singleton<DataManager>.Instance.ingame.isClearTheme)
                    Singleton<DataManager>.Instance.ingame.SetGameState(INGAME_STATE.RESULT_CLEAR_THEME);
                else
                    Singleton<DataManager>.Instance.ingame.SetGameState(INGAME_STATE.RESULT_CLEAR_STAGE);

                MonoSingleTon<UIManager>.Instance.SetActivePopupBack(false);
                break;
            case CLOSE_TYPE.GO_LATER:
                // 스킨 카드 먼저
                if (Singleton<DataManager>.Instance.ingame.gameState == INGAME_STATE.RESULT_REWARD_SOUND &&
                    Singleton<DataManager>.Instance.ingame.m_rewardSkin != null)
                {
                    // A skin that follows a sound reward is shown by reopening this same class,
                    // whose SetRewardIcon then sees RESULT_REWARD_SKIN.
                    Singleton<DataManager>.Instance.ingame.SetGameState(INGAME_STATE.RESULT_REWARD_SKIN);
                    MonoSingleTon<UIManager>.Instance.OpenPopup<PopupResultGetReward>();
                }
                else if (Singleton<DataManager>.Instance.ingame.isGetRewardHint)
                {
                    Singleton<DataManager>.Instance.ingame.SetGameState(INGAME_STATE.RESULT_REWARD_HINT);
                    MonoSingleTon<UIManager>.Instance.OpenPopup<PopupResultGetHint>();
                }
                else if (Singleton<DataManager>.Instance.ingame.isClearTheme)
                {
                    Singleton<DataManager>.Instance.ingame.SetGameState(INGAME_STATE.RESULT_CLEAR_THEME);
                    MonoSingleTon<UIManager>.Instance.OpenPopup<PopupResultClearTheme>();
                }
                else
                {
                    Singleton<DataManager>.Instance.ingame.SetGameState(INGAME_STATE.RESULT_CLEAR_STAGE);
                    MonoSingleTon<UIManager>.Instance.OpenPopup<PopupResultClearStage>();
                }

                break;
        }
    }

    public override void Close()
    {
        RemoveButtonEvent();
        base.Close();
    }

    private void AddButtonEvent()
    {
        m_btnLater.onClick.AddListener(OnClickLater);
        m_btnMyPage.onClick.AddListener(OnClickMyPage);
    }

    private void RemoveButtonEvent()
    {
        m_btnLater.onClick.RemoveListener(OnClickLater);
        m_btnMyPage.onClick.RemoveListener(OnClickMyPage);
    }

    private void OnClickLater()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
        m_closeType = CLOSE_TYPE.GO_LATER;
        Close();
    }

    private void OnClickMyPage()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
        m_closeType = CLOSE_TYPE.GO_MYPAGE;
        // m_closeType is set before the scene switch starts, so the later CloseAction takes the My
        // Page branch. Close is passed as the scene helper's callback.
        MonoSingleTon<UIManager>.Instance.OepnSceneClosePreScene<SceneMyPage>(Close);
    }

    /// <summary>
    /// In the skin state the icon is indexed by the skin's type; otherwise it is indexed by the
    /// sound's table value. The matching reward object must therefore be set on the in-game data.
    /// </summary>
    private void SetRewardIcon()
    {
        // 음악인지 스킨인지 확인
        m_imgReward.sprite = Singleton<DataManager>.Instance.ingame.gameState == INGAME_STATE.RESULT_REWARD_SKIN ? MonoSingleTon<SpriteManager>.Instance.m_arraySkin[(int)Singleton<DataManager>.Instance.ingame.m_rewardSkin.type] :
            MonoSingleTon<SpriteManager>.Instance.m_arraySound[(int)Singleton<DataManager>.Instance.ingame.m_rewardSound.m_tableSoundData.sound];
        m_imgReward.SetNativeSize();
    }

    private void SetTranslateLanguage()
    {
        // Name Get
        var nameTranslate = Singleton<DataManager>.Instance.ingame.gameState == INGAME_STATE.RESULT_REWARD_SKIN ? Singleton<TranslateManager>.Instance.GetTranslateText(Singleton<DataManager>.Instance.ingame.m_rewardSkin.m_tableSkinData.translate) :
            Singleton<TranslateManager>.Instance.GetTranslateText(Singleton<DataManager>.Instance.ingame.m_rewardSound.m_tableSoundData.translate);

        if(Singleton<DataManager>.Instance.ingame.gameState == INGAME_STATE.RESULT_REWARD_SKIN)
        {
            Singleton<DataManager>.Instance.skin.m_dicSkin[Singleton<DataManager>.Instance.ingame.m_rewardSkin.m_tableSkinData.skin].isShowGetEffect = true;

            var data = Singleton<DataManager>.Instance.skin.m_dicSkin[Singleton<DataManager>.Instance.ingame.m_rewardSkin.type];
            // Shows the name followed by enabled pieces over total pieces; for example, 2 of 4
            // pieces gives "Name (2/4)".
            m_textReward.text = string.Format("{0} ({1}/{2})", nameTranslate, data.GetEnablePieceCount(), data.skinPieces.Count);
        }
        else
        {
            // For a sound, the get-effect flag is set directly on the reward object rather than
            // through a dictionary.
            Singleton<DataManager>.Instance.ingame.m_rewardSound.isShowGetEffect = true;

            // Name Get
            m_textReward.text = nameTranslate;
        }

        // Result(3) = You unlockd the new skin!
        m_textRewardExplain.text = Singleton<TranslateManager>.Instance.GetTranslateText("Result(3)");
        // Result(4) = Check it in My page
        m_textExplain.text = Singleton<TranslateManager>.Instance.GetTranslateText("Result(4)");
    }

    private void SetRewardTextPosition()
    {
        float rewardWidth = m_textReward.preferredWidth;
        float explainWidth = m_textRewardExplain.preferredWidth;

        // Same layout as the theme popup: the name moves left by half the explanation's width plus
        // 3, and the explanation moves right by half the name's width plus 3.
        m_textReward.transform.localPosition = new Vector3(-(explainWidth / 2) - 3, 0, 0);
        m_textRewardExplain.transform.localPosition = new Vector3(rewardWidth / 2 + 3, 0, 0);
    }

    private void SetTranslateText()
    {
        // Runs on enable and again on each language-change event while the popup is enabled.
        m_textMyPage.text = Singleton<TranslateManager>.Instance.GetTranslateText("Info_page1");
    }
}
