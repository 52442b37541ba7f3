/*
 * Runs the My Page screen. Awake initializes the information panel and sizes the scroll content
 * from it. Each time the screen is enabled it subscribes to language changes, sets the title
 * texts, wires the back button, records the page visit for missions, clears the new skin or sound
 * flag and scrolls back to the top. OnDisable undoes the subscription and button wiring. Close
 * fades out, then opens the previous scene and closes this one.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// MyPage Scene Manager
/// </summary>
public class SceneMyPage : SceneBase 
{
    public Button m_btnBack;

    public RectTransform m_rectScrollContent;

    public MyPageInfomation m_myPageInfomation;

    public MyPageSkin m_myPageSkin;

    public MyPageSound m_myPageSound;
    
    public Text m_textTitle;

    public Text m_textTitleExplain;

    public override void AndroidBackKey()
    {
        // While a fade is running the back key is ignored, so a second Close cannot start another
        // fade on top of the current one.
        if(UIManager.Instance.m_fade_type != UIManager.FADE_TYPE.NONE)
        {
            return;
        }
        Close();
        base.AndroidBackKey();
    }

    void Awake()
    {
        m_myPageInfomation.Init();
        SetSize();
     }

    void OnEnable()
    {
        DataManager.Instance.event_change_languege.AddListener(SetTranslateText);
        SetTranslateText();
        AddButtonEvent();
        DataManager.Instance.mission.ClearVisitPage(DataManager.GameMissionData.MISSION_VISIT_TYPE.VISIT_MYPAGE);
        // The flag is cleared every time the page is shown, because visiting the page counts as
        // having seen the new item.
        DataManager.Instance.mypage.IsNewSkinSound = false;
        m_rectScrollContent.localPosition = Vector3.zero;
    }

    void SetSize()
    {
        // Content height is a fixed 460 plus the information panel's own height. If GetHeight
        // returns 300, the content is 760 tall. This depends on Init having run first, which Awake
        // guarantees.
        m_rectScrollContent.sizeDelta = new Vector3(0, 460.0f + m_myPageInfomation.GetHeight());
    }

    void OnDisable()
    {
         DataManager.Instance.event_change_languege.RemoveListener(SetTranslateText);
        RemoveButtonEvent();
    }

    void Close()
    {
        // The scene switch happens inside the fade callback, once the 0.1 second fade has run.
        UIManager.Instance.ShowFadeInOut(0.1f, ()=> {
            UIManager.Instance.OpenScene(UIManager.Instance.GetPreviousScene);
            UIManager.Instance.CloseScene(this);
        });
    }

    #region BUTTON EVENT

    void AddButtonEvent()
    {
        m_btnBack.onClick.AddListener(OnClickBack);
    }

    void RemoveButtonEvent()
    {
        m_btnBack.onClick.RemoveListener(OnClickBack);
    }

    void OnClickBack()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.CANCEL);
        Close();
    }

    #endregion

    void SetTranslateText()
    {
        m_textTitle.text = TranslateManager.Instance.GetTranslateText("Info_page1");
        m_textTitleExplain.text = TranslateManager.Instance.GetTranslateText("Info_page2");
    }
}
