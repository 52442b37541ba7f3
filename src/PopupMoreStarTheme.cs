/*
 * Shows how many more stars the selected theme needs and lets the player buy the theme instead.
 * The count is DataManager's m_selectThemeData.themeInfo.requiredStar minus star. Unlock records
 * isPurchase and closes. Once OnCompleteCloseAniamtion runs, the in-app item for themeInfo.inapp
 * is bought through InAppManager, and its callback opens PopupOpenTheme.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupMoreStarTheme : PopupBaseAnimation
{
    public Button m_btnOK;
    public Button m_btnUnlock;

    public Text m_textExplainTop;
    public Text m_textExplainBottom;

    /// <summary>
    /// Reset in OnEnable and set only by Unlock, so OK and the back key never lead to a purchase.
    /// </summary>
    bool isPurchase;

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
        isPurchase = false;
        SetText();
        
        base.OnEnable();
    }
    
    protected override void OnCompleteOpenAniamtion()
    {    
        AddButtonEvent();
        base.OnCompleteOpenAniamtion();
    }

    protected override void OnCompleteCloseAniamtion()
    {
        if(isPurchase)
        {
            // The purchase is started only after closing. The Puchase call is issued before
            // base.OnCompleteCloseAniamtion runs.
            var  idata =Singleton<TableManager>.Instance.inapp.GetNotConsumeInappDataByIndex(Singleton<DataManager>.Instance.stage.m_selectThemeData.themeInfo.inapp);

            InAppManager.Instance.Puchase(idata.id, ()=>{
                UIManager.Instance.OpenPopup<PopupOpenTheme>();
            });
        }
        base.OnCompleteCloseAniamtion();
    }

    public override void Close()
    {
        RemoveButtonEvent();
        base.Close();
    }

    void AddButtonEvent()
    {
         m_btnOK.onClick.AddListener(OnClickOK);
         m_btnUnlock.onClick.AddListener(OnClickUnLock);
    }

    void RemoveButtonEvent()
    {
        m_btnOK.onClick.RemoveListener(OnClickOK);
        m_btnUnlock.onClick.RemoveListener(OnClickUnLock);
    }

    void OnClickOK()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
        Close();
    }

    void OnClickUnLock()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
        isPurchase = true;
        Close();
    }

    void SetText()
    {
        // With a requiredStar of 50 and 35 stars held, the "Mode(2)" text shows 15.
        var reQuiredStar = Singleton<DataManager>.Instance.stage.m_selectThemeData.themeInfo.requiredStar - Singleton<DataManager>.Instance.star;
    

        m_textExplainTop.text = Singleton<TranslateManager>.Instance.GetTranslateText("Mode(1)");
        m_textExplainBottom.text = string.Format(Singleton<TranslateManager>.Instance.GetTranslateText("Mode(2)"), string.Format("<color=#FAACF7FF>{0}</color>",reQuiredStar));
    }
}
