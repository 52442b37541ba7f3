/*
 * Pages through four game-mode guides, each drawn as a sprite with a translated title and
 * explanation plus a row of page icons. Enabling resets to the first page, Prev and Next step the
 * shared m_guideIndex within 0 to 3, and SetGuide redraws every element from that index. The
 * button listeners exist only from the end of the open animation until Close.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupGameGuide : PopupBaseAnimation
{
    public PageIcon[] m_arrayPageIcon;

    public Sprite[] m_arraySpriteGuide;

    public Image m_imgGuide;
    public Text m_TextTitle;
    public Text m_textExplain;
    public Button m_btnOk;
    public Button m_btnPrev;
    public Button m_btnNext;

    private int m_guideIndex;
    /// <summary>
    /// Page count. m_arraySpriteGuide must hold at least this many sprites, because SetGuide
    /// indexes it directly, and the title and explanation switches only cover indexes 0 to 3.
    /// </summary>
    private readonly int m_maxGuideCount = 4;

    public override void AndroidBackKey()
    {
        if (popupState != POPUP_ANIMATION_STATE.OPEN_COMPLETE)
            return;

        Close();
        base.AndroidBackKey();
    }

    protected override void OnEnable()
    {
        // Reset before SetGuide reads the index, so every opening starts on the first page.
        m_guideIndex = 0;
        SetGuide();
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
        m_btnNext.onClick.AddListener(OnClickNext);
        m_btnPrev.onClick.AddListener(OnClickPrev);
        m_btnOk.onClick.AddListener(OnClickOK);
    }

    private void RemoveButtonEvent()
    {
        m_btnNext.onClick.RemoveListener(OnClickNext);
        m_btnPrev.onClick.RemoveListener(OnClickPrev);
        m_btnOk.onClick.RemoveListener(OnClickOK);
    }

    private void OnClickPrev()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
        m_guideIndex--;

        // Clamp at the first page: index 0 minus 1 gives -1, which is set back to 0.
        if (m_guideIndex < 0)
            m_guideIndex = 0;

        SetGuide();
    }

    private void OnClickNext()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
        m_guideIndex++;

        // Clamp at the last page: with m_maxGuideCount 4, index 3 plus 1 gives 4, which is set
        // back to 3.
        if (m_guideIndex > m_maxGuideCount - 1)
            m_guideIndex = m_maxGuideCount - 1;

        SetGuide();
    }

    private void OnClickOK()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
        Close();
    }

    private void SetGuide()
    {
        // Prev is hidden on the first page and Next on the last, so index 0 shows only Next and
        // index 3 shows only Prev.
        m_btnPrev.gameObject.SetActive(m_guideIndex > 0);
        m_btnNext.gameObject.SetActive(m_guideIndex < m_maxGuideCount - 1);

        m_imgGuide.sprite = m_arraySpriteGuide[m_guideIndex];
        // Resizes the Image to the pixel size of the newly assigned sprite, so guide sprites of
        // different sizes keep their proportions.
        m_imgGuide.SetNativeSize();

        // 페이지 표시
        for(int i = 0, length = m_arrayPageIcon.Length; i < length; i++)
        {
            // Only the icon whose position equals the current page is switched on; every other
            // icon is switched off.
            m_arrayPageIcon[i].SetPageIcon(i == m_guideIndex);
        }

        m_TextTitle.text = GetTitleText();
        m_textExplain.text = GetExplainText();
    }

    private string GetTitleText()
    {
        string result = string.Empty;

        // Any index outside 0 to 3 falls through and returns the empty string; GetExplainText
        // behaves the same way.
        switch(m_guideIndex)
        {
            case 0: result = Singleton<TranslateManager>.Instance.GetTranslateText("클래식 게임"); break;
            case 1: result = Singleton<TranslateManager>.Instance.GetTranslateText("더블 게임"); break;
            case 2: result = Singleton<TranslateManager>.Instance.GetTranslateText("로테이션 게임"); break;
            case 3: result = Singleton<TranslateManager>.Instance.GetTranslateText("트릭 게임"); break;
        }

        return result;
    }

    private string GetExplainText()
    {
        string result = string.Empty;

        switch (m_guideIndex)
        {
            case 0: result = Singleton<TranslateManager>.Instance.GetTranslateText("블록을 슬롯에 채우세요."); break;
            case 1: result = Singleton<TranslateManager>.Instance.GetTranslateText("2개의 스크린에 블록을 채우세요."); break;
            case 2: result = Singleton<TranslateManager>.Instance.GetTranslateText("블록을 회전시켜서 채우세요."); break;
            case 3: result = Singleton<TranslateManager>.Instance.GetTranslateText("트릭블럭에 속지마세요."); break;
        }

        return result;
    }

}
