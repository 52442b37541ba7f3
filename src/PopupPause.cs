/*
 * An in-game pause popup. Continue closes it with the normal Close, while Exit leaves the game and
 * returns to SceneStage. The exit path removes the button listeners itself, stops play through
 * GameManager and DataManager, and swaps scenes inside a UIManager fade callback. At the end it
 * removes this popup with UIManager.ClosePopup instead of Close.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupPause : PopupBaseAnimation
{
    public Button m_btnContinue;
    public Button m_btnExit;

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

    /// <summary>
    /// Removes the popup directly through UIManager, bypassing this class's Close and its listener
    /// removal.
    /// </summary>
    void CloseImmediately()
    {
        UIManager.Instance.ClosePopup(this);
    }

    void AddButtonEvent()
    {
        m_btnContinue.onClick.AddListener(OnClickContinue);
        m_btnExit.onClick.AddListener(OnClickExit);
    }

    void RemoveButtonEvent()
    {
        m_btnContinue.onClick.RemoveListener(OnClickContinue);
        m_btnExit.onClick.RemoveListener(OnClickExit);
    }

    void OnClickContinue()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
        Close();
    }

    void OnClickExit()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.CANCEL);
        CloseAction();
    }

    void CloseAction()
    {
        // Listeners are removed up front because Close is never called on this path, so a second
        // Exit press during the fade cannot run it again.
        RemoveButtonEvent();
        GameManager.Instance.ExitGame();
        Singleton<DataManager>.Instance.ingame.EndGame();
        UIManager.Instance.ShowAdFadeInOut(0.1f,()=>{
            UIManager.Instance.CloseCurrentScene();
            UIManager.Instance.OpenScene<SceneStage>();
            // The popup is removed last, after the new scene has been opened inside the fade
            // callback.
            CloseImmediately();
        },null);
    }

   
}
