/*
 * Draws one selectable mode row with its name, a check mark for the currently selected mode and a
 * cleared-theme count. A click asks the stage data to select this mode. While the row is enabled
 * it listens for the mode-change event, so every row redraws its check when the selection moves.
 */
using UnityEngine.Events;
using UnityEngine.UI;
public class ModeListItem : UnityEngine.MonoBehaviour
{
	public Button m_btnMode;

	public UnityEngine.GameObject m_objCheck;

	public Text m_textModeName;

	public Text m_textThemeInfo;

	private ModeData m_modeData;

	private void OnEnable()
	{
		Singleton<DataManager>.Instance.stage.m_eventChangeMode.AddListener(this.SetActiveCheck);
		this.AddButtonEvent();
	}

	private void OnDisable()
	{
		Singleton<DataManager>.Instance.stage.m_eventChangeMode.RemoveListener(this.SetActiveCheck);
		this.RemoveButtonEvent();
	}

	private void AddButtonEvent()
	{
		this.m_btnMode.onClick.AddListener(this.OnClickMode);
	}

	private void RemoveButtonEvent()
	{
		this.m_btnMode.onClick.RemoveListener(this.OnClickMode);
	}

	private void OnClickMode()
	{
		SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
		Singleton<DataManager>.Instance.stage.SelectModeData(this.m_modeData);
	}

	public void SetData(ModeData modeData)
	{
		this.m_modeData = modeData;

		this.m_textModeName.text = Singleton<TranslateManager>.Instance.GetTranslateText(this.m_modeData.translate);
		this.SetActiveCheck();
		this.SetThemeInfo();
	}

	/// <summary>
	/// The check compares references, so it shows only when this row's own ModeData object is the
	/// selected one.
	/// </summary>
	private void SetActiveCheck()
	{
		this.m_objCheck.SetActive(this.m_modeData == Singleton<DataManager>.Instance.stage.m_selectModeData);
	}

	private void SetThemeInfo()
	{
		// Reads, for example, "(3/8)" for three cleared themes out of eight.
		this.m_textThemeInfo.text = string.Format("({0}/{1})", this.m_modeData.GetClearThemeCount(), this.m_modeData.themes.Length);
	}
}
