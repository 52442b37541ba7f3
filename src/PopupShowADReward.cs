/*
 * Announces a reward after an ad. It plays an item sound when shown and closes on OK or on the
 * back key once the open animation is done.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupShowADReward : PopupBaseAnimation
{
	public Button		m_btnOK;
	
	public Text			m_textHint;
	public Text			m_textExplain;
	
	public override void AndroidBackKey()
	{
		if (popupState != POPUP_ANIMATION_STATE.OPEN_COMPLETE)
			return;
		
		Close();
		
		base.AndroidBackKey();
	}
	
	protected override void OnEnable()
	{
		SoundManager.Instance.PlayEffectSound(SoundManager.SOUND_EFFECT_TYPE.GET_ITEM);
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
		// The listener is added only after the open animation and removed in Close, so early taps
		// do nothing.
		m_btnOK.onClick.AddListener(OnClickOK);
	}
	
	private void RemoveButtonEvent()
	{
		m_btnOK.onClick.RemoveListener(OnClickOK);
	}
	
	private void OnClickOK()
	{
		SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);

		Close();
	}
	#endregion
	
	private void SetText()
	{
		// The amount shown is fixed at 3, giving the text x3.
		m_textHint.text = string.Format("x{0}", 3);
		m_textExplain.text = Singleton<TranslateManager>.Instance.GetTranslateText("Shop(2)");
	}
}
