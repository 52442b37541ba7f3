/*
 * Asks the player to rate the game: OK opens its store listing and closes the popup, while Later
 * only closes it. The buttons are wired once the open animation finishes and unwired in Close.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupRequestReview : PopupBaseAnimation
{
	public Button		m_btnOK;
	public Button		m_btnLater;

	public Text			m_textExplain;

	public override void AndroidBackKey()
	{
		// The back key acts only when the popup is fully open, so it cannot close it
		// mid-animation.
		if (popupState != POPUP_ANIMATION_STATE.OPEN_COMPLETE)
			return;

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

#region Button Event
	private void AddButtonEvent()
	{
		m_btnOK.onClick.AddListener(OnClickOK);
		m_btnLater.onClick.AddListener(OnClickLater);
	}

	private void RemoveButtonEvent()
	{
		m_btnOK.onClick.RemoveListener(OnClickOK);
		m_btnLater.onClick.RemoveListener(OnClickLater);
	}

	private void OnClickOK()
	{
		SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
		
		// Uses the market scheme, which opens the app's page in the store app rather than in a
		// browser.
		Application.OpenURL("market://details?id=com.obsadex.blockfantasy");
		
		Close();
	}

	private void OnClickLater()
	{
		SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);

		Close();
	}
#endregion

	private void SetText()
	{
		m_textExplain.text = Singleton<TranslateManager>.Instance.GetTranslateText("Result(5)");
	}
}
