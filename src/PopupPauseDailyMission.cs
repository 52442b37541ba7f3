/*
 * A Yes/No popup shown with the "DailyMission(9)" text. Yes ends the current game, switches to
 * SceneDailyMission through UIManager.OepnSceneClosePreScene, and removes this popup at once. No
 * and the back key close it through the normal Close.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupPauseDailyMission : PopupBaseAnimation
{
    public Button m_btnYes;
    public Button m_btnNo;
    public Text m_textExplain;

    public override void AndroidBackKey()
    {
        if(popupState != POPUP_ANIMATION_STATE.OPEN_COMPLETE)
        {
           return;
        }

        Close();
        base.AndroidBackKey();
    }

    protected override void OnEnable()
    {
        SetText();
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

    void AddButtonEvent()
    {
        m_btnYes.onClick.AddListener(OnClickYes);
        m_btnNo.onClick.AddListener(OnClickNo);
    }

    void RemoveButtonEvent()
    {
        m_btnYes.onClick.RemoveListener(OnClickYes);
        m_btnNo.onClick.RemoveListener(OnClickNo);
    }

    void OnClickYes()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
        BackDailyMissionScene();
        // Called right after the scene switch is requested rather than inside its callback, so
        // this popup is removed without waiting for the switch.
        CloseImmediately();
    }

    void OnClickNo()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
        Close();
    }


    void SetText()
    {
        m_textExplain.text = Singleton<TranslateManager>.Instance.GetTranslateText("DailyMission(9)");
    }

    /// <summary>
    /// Listeners must be removed here because this path skips Close.
    /// </summary>
    void CloseImmediately()
    {
        RemoveButtonEvent();
        UIManager.Instance.ClosePopup(this);
    }

    void BackDailyMissionScene()
    {
        // Looked up before the game ends and captured by the callback. If no
        // PopupDailyMissionClear is open this is null, and nothing extra is closed.
        var dailyMissionClear = UIManager.Instance.GetOpenPopup<PopupDailyMissionClear>();

        GameManager.Instance.ExitGame();
        Singleton<DataManager>.Instance.ingame.EndGame();
        UIManager.Instance.OepnSceneClosePreScene<SceneDailyMission>(()=>{
            if(dailyMissionClear != null)
            {
                dailyMissionClear.Close();
            }
        },null);
    }

 
}
