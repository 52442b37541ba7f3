/*
 * Shows a language picker with fourteen buttons, each paired with a check-mark object. On enable
 * each button is wired to a lambda that passes its own SystemLanguage, and the check marks are set
 * from DataManager's current language. A click stores the chosen language through DataManager and
 * redraws the marks straight away. The back button runs whatever action the owner supplied through
 * SetBackAction. The owning settings screen uses it to return to its main panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingLanguage : MonoBehaviour 
{
    public Button m_btnKorean;

    public Button m_btnJapanese;

    public Button m_btnFrench;

    public Button m_btnRussian;

    public Button m_btnPortuguese;

    public Button m_btnGerman;

    public Button m_btnSpanish;

    public Button m_btnThai;

    public Button m_btnItalian;

    public Button m_btnIndonesian;

    public Button m_btnVietnam;

    public Button m_btnChinesT;

    public Button m_btnChinesS;

    public Button m_btnEnglish;

    public GameObject m_objCheckKorean;

    public GameObject m_objCheckJapanese;

    public GameObject m_objCheckFrench;

    public GameObject m_objCheckRussian;

    public GameObject m_objCheckPortuguese;

    public GameObject m_objCheckGerman;

    public GameObject m_objCheckSpanish;

    public GameObject m_objCheckThai;

    public GameObject m_objCheckItalian;

    public GameObject m_objCheckIndonesian;

    public GameObject m_objCheckVietnamese;

    public GameObject m_objCheckChinesT;

    public GameObject m_objCheckChinesS;

    public GameObject m_objCheckEnglish;

    public Button m_btnBack;

    /// <summary>
    /// This stays null until SetBackAction is called. While it is null, OnClickBack does nothing.
    /// </summary>
    UnityEngine.Events.UnityAction m_actionBack;

    void OnEnable()
    {
         AddButtonEvent();
        // The marks are redrawn on every enable, because the language may have changed while the
        // panel was hidden.
        SetCheckObject();
    }

    void OnDisable()
    {
        RemoveButtonEvent();
    }

    void AddButtonEvent()
    {
        // These listeners are anonymous lambdas, so RemoveListener cannot find them later.
        // RemoveButtonEvent therefore uses RemoveAllListeners for these buttons.
        m_btnKorean.onClick.AddListener(() => { OnClickChangeLanguage(SystemLanguage.Korean); });
        m_btnJapanese.onClick.AddListener(() => { OnClickChangeLanguage(SystemLanguage.Japanese); });
        m_btnFrench.onClick.AddListener(() => { OnClickChangeLanguage(SystemLanguage.French); });
        m_btnRussian.onClick.AddListener(() => { OnClickChangeLanguage(SystemLanguage.Russian); });
        m_btnPortuguese.onClick.AddListener(() => { OnClickChangeLanguage(SystemLanguage.Portuguese); });
        m_btnGerman.onClick.AddListener(() => { OnClickChangeLanguage(SystemLanguage.German); });
        m_btnSpanish.onClick.AddListener(() => { OnClickChangeLanguage(SystemLanguage.Spanish); });
        m_btnThai.onClick.AddListener(() => { OnClickChangeLanguage(SystemLanguage.Thai); });
        m_btnItalian.onClick.AddListener(() => { OnClickChangeLanguage(SystemLanguage.Italian); });
        m_btnIndonesian.onClick.AddListener(() => { OnClickChangeLanguage(SystemLanguage.Indonesian); });
        m_btnVietnam.onClick.AddListener(() => { OnClickChangeLanguage(SystemLanguage.Vietnamese); });
        m_btnChinesT.onClick.AddListener(() => { OnClickChangeLanguage(SystemLanguage.ChineseTraditional); });
        m_btnChinesS.onClick.AddListener(() => { OnClickChangeLanguage(SystemLanguage.ChineseSimplified); });
        m_btnEnglish.onClick.AddListener(() => { OnClickChangeLanguage(SystemLanguage.English); });
        m_btnBack.onClick.AddListener(OnClickBack);
    }

    void RemoveButtonEvent()
    {
        // RemoveAllListeners clears only the listeners added from script. Any listeners set in the
        // Inspector stay in place.
        m_btnKorean.onClick.RemoveAllListeners();
        m_btnJapanese.onClick.RemoveAllListeners();
        m_btnFrench.onClick.RemoveAllListeners();
        m_btnRussian.onClick.RemoveAllListeners();
        m_btnPortuguese.onClick.RemoveAllListeners();
        m_btnGerman.onClick.RemoveAllListeners();
        m_btnSpanish.onClick.RemoveAllListeners();
        m_btnThai.onClick.RemoveAllListeners();
        m_btnItalian.onClick.RemoveAllListeners();
        m_btnIndonesian.onClick.RemoveAllListeners();
        m_btnVietnam.onClick.RemoveAllListeners();
        m_btnChinesT.onClick.RemoveAllListeners();
        m_btnChinesS.onClick.RemoveAllListeners();
        m_btnEnglish.onClick.RemoveAllListeners();
        // The back button was added as a method group, so it can be removed on its own.
        m_btnBack.onClick.RemoveListener(OnClickBack);
    }

    public void SetBackAction(UnityEngine.Events.UnityAction actionBack)
    {
        m_actionBack = actionBack;
    }

    /// <summary>
    /// Only the check marks are redrawn here. Any text updates elsewhere rely on whatever
    /// DataManager does with the new language.
    /// </summary>
    void OnClickChangeLanguage(SystemLanguage language)
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
        DataManager.Instance.SetLanguage(language);
        SetCheckObject();
    }

    void OnClickBack()
    {
        if(m_actionBack != null)
        {
            m_actionBack.Invoke();
        }
    }

    void SetCheckObject()
    {
        // Every line compares against the same current language, so at most one mark is visible.
        // With English selected, only the English mark shows. With a language outside these
        // fourteen, no mark shows.
        m_objCheckKorean.SetActive(DataManager.Instance.m_language == SystemLanguage.Korean);
        m_objCheckJapanese.SetActive(DataManager.Instance.m_language == SystemLanguage.Japanese);
        m_objCheckFrench.SetActive(DataManager.Instance.m_language == SystemLanguage.French);
        m_objCheckRussian.SetActive(DataManager.Instance.m_language == SystemLanguage.Russian);
        m_objCheckPortuguese.SetActive(DataManager.Instance.m_language == SystemLanguage.Portuguese);
        m_objCheckGerman.SetActive(DataManager.Instance.m_language == SystemLanguage.German);
        m_objCheckSpanish.SetActive(DataManager.Instance.m_language == SystemLanguage.Spanish);
        m_objCheckThai.SetActive(DataManager.Instance.m_language == SystemLanguage.Thai);
        m_objCheckItalian.SetActive(DataManager.Instance.m_language == SystemLanguage.Italian);
        m_objCheckIndonesian.SetActive(DataManager.Instance.m_language == SystemLanguage.Indonesian);
        m_objCheckVietnamese.SetActive(DataManager.Instance.m_language == SystemLanguage.Vietnamese);
        m_objCheckChinesT.SetActive(DataManager.Instance.m_language == SystemLanguage.ChineseTraditional);
        m_objCheckChinesS.SetActive(DataManager.Instance.m_language == SystemLanguage.ChineseSimplified);
        m_objCheckEnglish.SetActive(DataManager.Instance.m_language == SystemLanguage.English);
    }
}
