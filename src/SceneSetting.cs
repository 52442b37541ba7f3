/*
 * Runs the settings screen. It flips sound, music and result-saving flags in DataManager, signs in
 * and out through GPGSManager, starts cloud save and load, opens the guide popup, and swaps
 * between the main panel and a language sub-panel. OnEnable subscribes to the language,
 * save-result, sound and save-data events, wires every button and then redraws all displayed
 * state. OnDisable removes each of those same listeners. Toggle handlers only change data; the
 * icons are redrawn by ChangeOnOff, which runs on enable, on sign-in changes and when a subscribed
 * event fires.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Setting Scene Manager
/// </summary>
public class SceneSetting : SceneBase 
{
    public SettingLanguage m_settingLanguage;

    public GameObject m_objSetting;

    public Button m_btnBack;

    public Button m_btnSFX;

    public Button m_btnBGM;

    public Button m_btnSign;

    public Button m_btnSaveResult;

    public Button m_btnSaveGame;

    public Button m_btnLoadGame;

    public Button m_btnLanguage;
    
    public Button m_btnCS;
    public Button m_btnTutorial;

    public Image m_imgSFXOnOff;

    public Image m_imgBGMOnOff;

    public Image m_imgSignInOut;

    public Image m_imgSaveOnOff;

    /// <summary>
    /// The On and Off sprites are shared by the SFX, BGM and save-result toggles. In and Out are
    /// used only for the sign-in icon.
    /// </summary>
    public Sprite m_spriteOn;
    
    public Sprite m_spriteOff;

    public Sprite m_spriteIn;

    public Sprite m_spriteOut;

    public Text m_textLanguage;

    public GameObject m_obj_saveTime;

    public Text m_textSaveTime;

    public Text m_textSFX;

    public Text m_textBGM;

    public Text m_textSaveResult;

    public Text m_textVersion;

    public Text m_textCopyright;

    public Text m_textTitle;

    public Text m_textTitleExplain;

    public override void AndroidBackKey()
    {
        if(UIManager.Instance.m_fade_type != UIManager.FADE_TYPE.NONE)
        {
            return;
        }
        Close();
        base.AndroidBackKey();
    }

    void Awake()
    {
        // This is set once in Awake, so the language panel's back button always returns to the
        // main settings panel, across every enable.
        m_settingLanguage.SetBackAction(CallBackLanguageBack);   
    }

    void OnEnable()
    {
        DataManager.Instance.event_change_languege.AddListener(SetText);
        DataManager.Instance.event_change_saveResult.AddListener(ChangeOnOff);
        DataManager.Instance.event_change_sound_onoff.AddListener(ChangeOnOff);

        GPGSManager.Instance.m_eventChangeSaveData.AddListener(SetSaveTime);

        // The language event drives both SetText and SetTranslateText, so the labels and the
        // titles are retranslated together.
        DataManager.Instance.event_change_languege.AddListener(SetTranslateText);
        
        SetTranslateText();

        // The screen always opens on the main panel, even if it was left on the language panel.
        ShowSettingOrLanguage(true);
        AddButtonEvent();
        ChangeOnOff();
        SetText();
        SetSaveTime();
        SetCopyRightAndVersion();
    }

    /// <summary>
    /// Every listener added in OnEnable is removed here. UnityEvent AddListener does not skip
    /// duplicates, so re-enabling without this step would run each handler several times.
    /// </summary>
    void OnDisable()
    {
        DataManager.Instance.event_change_languege.RemoveListener(SetText);
        DataManager.Instance.event_change_saveResult.RemoveListener(ChangeOnOff);
        DataManager.Instance.event_change_sound_onoff.RemoveListener(ChangeOnOff);
        GPGSManager.Instance.m_eventChangeSaveData.RemoveListener(SetSaveTime);

        DataManager.Instance.event_change_languege.RemoveListener(SetTranslateText);

        RemoveButtonEvent();
    }

    #region BUTTON EVENT

    void AddButtonEvent()
    {
        m_btnBack.onClick.AddListener(OnClickBack);
        m_btnSFX.onClick.AddListener(OnClickSFX);
        m_btnBGM.onClick.AddListener(OnClickBGM);
        m_btnSign.onClick.AddListener(OnClickSign);
        m_btnSaveResult.onClick.AddListener(OnClickSaveResult);
        m_btnSaveGame.onClick.AddListener(OnClickSaveCloud);
        m_btnLoadGame.onClick.AddListener(OnClickLoadCloud);
        m_btnLanguage.onClick.AddListener(OnClickLanguage);
        m_btnCS.onClick.AddListener(OnClickCS);
        m_btnTutorial.onClick.AddListener(OnClickTutorial);
    }

    void RemoveButtonEvent()
    {
        m_btnBack.onClick.RemoveListener(OnClickBack);
        m_btnSFX.onClick.RemoveListener(OnClickSFX);
        m_btnBGM.onClick.RemoveListener(OnClickBGM);
        m_btnSign.onClick.RemoveListener(OnClickSign);
        m_btnSaveResult.onClick.RemoveListener(OnClickSaveResult);
        m_btnSaveGame.onClick.RemoveListener(OnClickSaveCloud);
        m_btnLoadGame.onClick.RemoveListener(OnClickLoadCloud);
        m_btnLanguage.onClick.RemoveListener(OnClickLanguage);
        m_btnCS.onClick.RemoveListener(OnClickCS);
        m_btnTutorial.onClick.RemoveListener(OnClickTutorial);
    }

    void Close()
    {
        UIManager.Instance.ShowFadeInOut(0.1f, ()=> {
            UIManager.Instance.OpenScene(UIManager.Instance.GetPreviousScene);
            UIManager.Instance.CloseScene(this);
        });
    }

    void OnClickBack()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.CANCEL);
        Close();
    }

    void OnClickSFX()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
        // This handler does not redraw the icon itself. The new state appears once ChangeOnOff
        // runs from a subscribed DataManager event.
        DataManager.Instance.SetPlaySFX(!DataManager.Instance.isPlaySFX);
    }

    void OnClickBGM()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
        DataManager.Instance.SetPlayBGM(!DataManager.Instance.isPlayBGM);
    }

    void OnClickSign()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
        // If the user is signed in, sign-out happens and the icon is redrawn at once. Otherwise a
        // callback is registered before Login starts, so the icon is redrawn when login reports
        // back. The callback ignores the login result, because ChangeOnOff rereads IsLogin itself.
        if (GPGSManager.Instance.IsLogin() == true)
        {
            GPGSManager.Instance.Logout();
            ChangeOnOff();
        }
        else
        {
            GPGSManager.Instance.SetLoginAction((bool islogin)=> { ChangeOnOff(); } );
            GPGSManager.Instance.Login();
        }
    }

    void OnClickSaveResult()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
        DataManager.Instance.SetSaveResult(!DataManager.Instance.isSaveResult);
    }

    void OnClickSaveCloud()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
        GPGSManager.Instance.SaveGame();
    }

    void OnClickLoadCloud()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
        GPGSManager.Instance.LoadGame();
    }

    void OnClickLanguage()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
        ShowSettingOrLanguage(false);
    }

    void OnClickCS()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
    }

    void OnClickTutorial()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
        UIManager.Instance.OpenPopup<PopupGameGuide>();
    }

    /// <summary>
    /// Each call rereads all four states, so any handler or event can call it at any time without
    /// passing values.
    /// </summary>
    void ChangeOnOff()
    {
        m_imgBGMOnOff.sprite = DataManager.Instance.isPlayBGM ? m_spriteOn : m_spriteOff;
        m_imgSFXOnOff.sprite = DataManager.Instance.isPlaySFX ? m_spriteOn : m_spriteOff;
        m_imgSaveOnOff.sprite = DataManager.Instance.isSaveResult ? m_spriteOn : m_spriteOff;
        m_imgSignInOut.sprite = GPGSManager.Instance.IsLogin() ? m_spriteIn : m_spriteOut;
    }

    #endregion

    void SetText()
    {
        m_textLanguage.text = TranslateManager.Instance.GetTranslateText("Setting(4)");
        m_textSFX.text = TranslateManager.Instance.GetTranslateText("Setting(1)");
        m_textBGM.text = TranslateManager.Instance.GetTranslateText("Setting(2)");
        m_textSaveResult.text = TranslateManager.Instance.GetTranslateText("Setting(3)");
    }

    void SetSaveTime()
    {
        // When there is no saved-game metadata the save-time text is blank. Otherwise its
        // Description is shown as it is.
        if (GPGSManager.Instance.m_saveGamemeteData == null)
        {
            m_textSaveTime.text = string.Empty;
        }
        else
        {
            m_textSaveTime.text = GPGSManager.Instance.m_saveGamemeteData.Description;
        }
    }

    void CallBackLanguageBack()
    {
        ShowSettingOrLanguage(true);
    }

    /// <summary>
    /// Exactly one of the two panels is active at a time.
    /// </summary>
    void ShowSettingOrLanguage(bool isShowSetting)
    {
        m_objSetting.SetActive(isShowSetting);
        m_settingLanguage.gameObject.SetActive(!isShowSetting);
    }

    void SetCopyRightAndVersion()
    {
        // An iPhone shows "IOS " followed by the app version. Every other platform, the editor
        // included, shows "Android ". For example, version 1.2.0 on an iPhone reads "IOS 1.2.0".
        m_textVersion.text = Application.platform == RuntimePlatform.IPhonePlayer ? string.Format("IOS {0}", Application.version) : string.Format("Android {0}", Application.version);
        m_textCopyright.text = "ⓒ2017 Ralvilor All Rights Reserved.";
    }

    void SetTranslateText()
    {
        m_textTitle.text = TranslateManager.Instance.GetTranslateText("Settings_page1");
        m_textTitleExplain.text = TranslateManager.Instance.GetTranslateText("Settings_page2");
    }
}
