/*
 * Asks the player to confirm quitting the app, and offers a button that opens the developer's
 * store page. While it is open, the normal banner is swapped for the big one, and the two are
 * swapped back after the close animation ends. The buttons respond only between the end of the
 * open animation and Close.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupQuit : PopupBaseAnimation
{
	public Text				m_textExlpain;

	public Button			m_btnYes;
	public Button			m_btnNo;

	public Button			m_btnMoreGame;

	public override void AndroidBackKey()
	{
		// The back key is ignored while the popup is opening or closing.
		if (popupState != POPUP_ANIMATION_STATE.OPEN_COMPLETE)
			return;
		
		Close();
		
		base.AndroidBackKey();
	}

	protected override void OnEnable()
	{
		AdManager.Instance.HideBanner();
        AdManager.Instance.ShowBicBanner();
        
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
		AdManager.Instance.ShowBanner();
		AdManager.Instance.HideBicBanner();
		
		base.OnCompleteCloseAniamtion();
	}

	public override void Close()
	{
		RemoveButtonEvent();

		base.Close();
	}

#region Button Event
	private void AddButtonEvent()
	{
		m_btnYes.onClick.AddListener(OnClickYes);
		m_btnNo.onClick.AddListener(OnClickNo);
		m_btnMoreGame.onClick.AddListener(OnClickMoreGame);
	}

	private void RemoveButtonEvent()
	{
		m_btnYes.onClick.RemoveListener(OnClickYes);
		m_btnNo.onClick.RemoveListener(OnClickNo);
		m_btnMoreGame.onClick.RemoveListener(OnClickMoreGame);
	}

	private void OnClickYes()
	{
		SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
		
		// Close still runs after Quit, so the listeners are removed even if the app keeps running,
		// as it does in the editor.
		Application.Quit();

		Close();
	}

	private void OnClickNo()
	{
		SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.CANCEL);

		Close();
	}

	private void OnClickMoreGame()
	{
		SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);

		// The popup stays open after the store page is opened.
		Application.OpenURL("https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID");
	}
#endregion

	private void SetText()
	{
		m_textExlpain.text = Singleton<TranslateManager>.Instance.GetTranslateText("Exit");
	}
}
