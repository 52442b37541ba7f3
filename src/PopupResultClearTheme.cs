/*
 * Runs the theme-clear result popup: the theme's translated name sits beside a translated
 * explanation, positioned by their text widths, with an OK button. OK or the back key runs
 * ActionClose, which exits the game and, inside the fade callback, replaces the current scene with
 * the mode scene and closes the popup. The title animator waits for PlayTitleAnimation.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupResultClearTheme : PopupBaseAnimation
{
    public Animator m_animTitle;

    public Button m_btn_ok;
    public Image m_imgEmotion;
    public Text m_textTheme;
    public Text m_textThemeExplain;
    public Text m_textExplain;

    public override void AndroidBackKey()
    {
        if (popupState != POPUP_ANIMATION_STATE.OPEN_COMPLETE)
            return;

        ActionClose();
        base.AndroidBackKey();
    }

    protected override void OnEnable()
    {
        SoundManager.Instance.PlayEffectSound(SoundManager.SOUND_EFFECT_TYPE.CLEAR_STAGE);

        // Steps the animator by zero time to pose the title, then stops it until
        // PlayTitleAnimation.
        m_animTitle.Update(0);
        m_animTitle.enabled = false;

        SetTranslateLanguage();
        // Must run after SetTranslateLanguage, because the positions use the preferred widths of
        // the freshly set texts.
        SetThemeTextPosition();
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
    }

    public override void Close()
    {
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
        ActionClose();
    }

    private void ActionClose()
    {
        // Listeners are removed here rather than in Close, which this class leaves to the base.
        RemoveButtonEvent();
        MonoSingleTon<GameManager>.Instance.ExitGame();
        MonoSingleTon<UIManager>.Instance.ShowAdFadeInOut(0.1f, () =>
        {
            MonoSingleTon<UIManager>.Instance.CloseCurrentScene();
            MonoSingleTon<UIManager>.Instance.OpenScene<SceneMode>();
            Close();
        });
    }

    private void SetEmotionImage()
    {
        m_imgEmotion.sprite = MonoSingleTon<SpriteManager>.Instance.m_arrayEmotionText[Random.Range(0, MonoSingleTon<SpriteManager>.Instance.m_arrayEmotionText.Length)];
        m_imgEmotion.SetNativeSize();
    }

    private void SetTranslateLanguage()
    {
        m_textTheme.text = Singleton<TranslateManager>.Instance.GetTranslateText(Singleton<DataManager>.Instance.stage.m_selectThemeData.themeInfo.translate);
        m_textThemeExplain.text = Singleton<TranslateManager>.Instance.GetTranslateText("Result(1)");
        m_textExplain.text = Singleton<TranslateManager>.Instance.GetTranslateText("Result(2)");
    }

    private void SetThemeTextPosition()
    {
        float themeWidth = m_textTheme.preferredWidth;
        float explainWidth = m_textThemeExplain.preferredWidth;

        // Both texts start from a shared centre and are pushed apart: the name moves left by half
        // the explanation's width plus 3, the explanation right by half the name's width plus 3.
        // For example, widths 100 and 60 put them at -33 and 53.
        m_textTheme.transform.localPosition = new Vector3(-(explainWidth / 2) - 3, 0, 0);
        m_textThemeExplain.transform.localPosition = new Vector3(themeWidth / 2 + 3, 0, 0);
    }
}
