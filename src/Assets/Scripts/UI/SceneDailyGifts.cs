/*
 * Shows a daily gift popup with two panels. The player first picks a feeling with one of three
 * buttons, then sees a random message for that feeling and the hint reward. Picking a feeling
 * records it in the mypage data, claims the gift through DataManager.dailygift and switches to the
 * result panel; OK returns to the lobby. OnEnable and OnDisable add and remove the same button and
 * hint-change listeners, so each enable resets the popup to the feeling panel and keeps the shown
 * hint count in step with DataManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneDailyGifts : SceneBase
{
    /// <summary>
    /// Which of the two panels is visible; SetMenu is the only place that writes it.
    /// </summary>
    private enum DAILY_GIFT_STATE
    {
        SELECT_FEELING = 0,
        RESULT = 1
    }

    public GameObject m_obj_select_feeling;
    public RectTransform m_trans_sunIcon;
    public Text m_text_question;
    public Text m_text_explain;
    public Button m_btn_veryGood;
    public Button m_btn_good;
    public Button m_btn_bad;
    public Text m_text_veryGood;
    public Text m_text_good;
    public Text m_text_bad;

    public GameObject m_obj_result;
    public ImageNumber m_num_hint;
    public Text m_text_explain_001;
    public Text m_text_explain_002;
    public Text m_text_result;
    public Button m_btn_ok;
    public Text m_textTitle;
    public Text m_textTitleExplain;


    private DAILY_GIFT_STATE m_daily_gift_state;

    public override void AndroidBackKey() => base.AndroidBackKey();

    private void OnEnable()
    {
        // Translated texts are set before SetQuestionPosition measures the question's preferred
        // width.
        SetTranslateText();

        AddButtonEvent();
        SetMenu(DAILY_GIFT_STATE.SELECT_FEELING);
        Singleton<DataManager>.Instance.event_change_hint.AddListener(SetHintCount);
        // The listener handles later changes; this direct call shows the current hint count right
        // away.
        SetHintCount(Singleton<DataManager>.Instance.hint);
    }

    private void OnDisable()
    {
        // Removes exactly what OnEnable added, so enabling the popup again does not stack
        // duplicate listeners.
        RemoveButtonEvent();
        Singleton<DataManager>.Instance.event_change_hint.RemoveListener(SetHintCount);
    }

    private void Close()
    {
        MonoSingleTon<UIManager>.Instance.OepnSceneClosePreScene<SceneLobby>();
    }

    void AddButtonEvent()
    {
        m_btn_veryGood.onClick.AddListener(OnClickVeryGood);
        m_btn_good.onClick.AddListener(OnClickGood);
        m_btn_bad.onClick.AddListener(OnClickBad);
        m_btn_ok.onClick.AddListener(OnClickOK);
    }

    void RemoveButtonEvent()
    {
        m_btn_veryGood.onClick.RemoveListener(OnClickVeryGood);
        m_btn_good.onClick.RemoveListener(OnClickGood);
        m_btn_bad.onClick.RemoveListener(OnClickBad);
        m_btn_ok.onClick.RemoveListener(OnClickOK);
    }

    /// <summary>
    /// Each feeling button plays the OK sound, fills the result panel and then increments that
    /// feeling's count in the mypage data.
    /// </summary>
    void OnClickVeryGood()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
        SetResult(DAILY_GIFT_FEELING.VERY_GOOD);
        Singleton<DataManager>.Instance.mypage.AddFeelingGood();
    }

    void OnClickGood()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
        SetResult(DAILY_GIFT_FEELING.GOOD);
        Singleton<DataManager>.Instance.mypage.AddFeelingNormal();
    }

    void OnClickBad()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
        SetResult(DAILY_GIFT_FEELING.BAD);
        Singleton<DataManager>.Instance.mypage.AddFeelingBad();
    }

    void OnClickOK()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
        Close();
    }

    private void SetMenu(DAILY_GIFT_STATE state)
    {
        m_daily_gift_state = state;

        m_obj_select_feeling.SetActive(m_daily_gift_state == DAILY_GIFT_STATE.SELECT_FEELING);
        m_obj_result.SetActive(m_daily_gift_state == DAILY_GIFT_STATE.RESULT);
    }

    /// <summary>
    /// Switches panels, picks the message, claims the gift, and only then reads rewardHintCount for
    /// the result text.
    /// </summary>
    private void SetResult(DAILY_GIFT_FEELING feeling)
    {
        SoundManager.Instance.PlayEffectSound(SoundManager.SOUND_EFFECT_TYPE.GET_ITEM);

        SetMenu(DAILY_GIFT_STATE.RESULT);

        SetResultText(feeling);

        Singleton<DataManager>.Instance.dailygift.GetDailyGift();

        // The reward count is passed to string.Format as argument 0 of the translated
        // DailyGifts(16) template.
        m_text_result.text = string.Format(Singleton<TranslateManager>.Instance.GetTranslateText("DailyGifts(16)"), Singleton<DataManager>.Instance.dailygift.rewardHintCount);
    }

    private void SetResultText(DAILY_GIFT_FEELING feeling)
    {
        // Picks a random table row for the chosen feeling and shows the translation of its text
        // key.
        TableDailyGift tableDailyGift = Singleton<TableManager>.Instance.dailyGift.GetRandomDailyGiftByFeeling(feeling);
        m_text_explain_001.text = Singleton<TranslateManager>.Instance.GetTranslateText(tableDailyGift.text);
    }

    private void SetHintCount(int hintValue)
    {
        m_num_hint.SetNumber(hintValue);
    }

    private void SetTranslateText()
    {
        m_text_question.text = Singleton<TranslateManager>.Instance.GetTranslateText("DailyGifts(1)");
        m_text_explain.text = Singleton<TranslateManager>.Instance.GetTranslateText("DailyGifts(5)");
        m_text_veryGood.text = Singleton<TranslateManager>.Instance.GetTranslateText("DailyGifts(2)");
        m_text_good.text = Singleton<TranslateManager>.Instance.GetTranslateText("DailyGifts(3)");
        m_text_bad.text = Singleton<TranslateManager>.Instance.GetTranslateText("DailyGifts(4)");
        m_text_explain_002.text = Singleton<TranslateManager>.Instance.GetTranslateText("DailyGifts(15)");
        m_textTitle.text = Singleton<TranslateManager>.Instance.GetTranslateText("DailyGifts1");
        m_textTitleExplain.text = Singleton<TranslateManager>.Instance.GetTranslateText("Mission_page2");

        SetQuestionPosition();
    }

    /// <summary>
    /// Computes iconEdgeX = icon width - (icon width + question width) / 2, which equals (icon
    /// width - question width) / 2. With an icon 100 wide and a question 300 wide, iconEdgeX is
    /// -100, so the icon goes to x -115 and the text to -105.
    /// </summary>
    private void SetQuestionPosition()
    {
        float mscot_width = m_trans_sunIcon.sizeDelta.x;
        // Takes the smaller of the preferred width and the rect width, so long text counts as no
        // wider than its box.
        float question_width = (m_text_question.preferredWidth > m_text_question.GetComponent<RectTransform>().sizeDelta.x) ? m_text_question.GetComponent<RectTransform>().sizeDelta.x : m_text_question.preferredWidth;
        float iconEdgeX = mscot_width - (mscot_width + question_width) / 2.0f;

        m_trans_sunIcon.localPosition = new Vector3(iconEdgeX - 15.0f, 0, 0);
        m_text_question.transform.localPosition = new Vector3(iconEdgeX - 5.0f, 0, 0);
    }
}
