/*
 * Renders one row of the mission scroll list and forwards clicks to its owner. SetData stores the
 * mission and a callback, then fills the title, description and reward icons from the mission's
 * table and saved state. The button listener exists only while the item is enabled. A click plays
 * the confirm sound and then hands the stored mission to the callback.
 */
using UnityEngine.UI;
using UnityEngine.Events;
public class MissionItem : Custom_Scrollrect_Item
{
	public Button m_btnMission;

	public Text m_textTitle;

	public Text m_textExplain;

	public Text m_textGetHint;

	public UnityEngine.GameObject m_objPresent;

	public UnityEngine.GameObject m_objComplete;

	public UnityEngine.GameObject m_objEnableReward;

	private MissionData m_missionData;

	private UnityAction<MissionData> m_actionClickMission;

	protected override void OnEnable()
	{
		// The listener is added on enable and removed on disable, so a re-enabled item never holds
		// two listeners for the same click.
		this.AddButtonEvent();
		base.OnEnable();
	}

	protected override void OnDisable()
	{
		this.RemoveButtonEvent();
		base.OnDisable();
	}

	private void AddButtonEvent()
	{
		this.m_btnMission.onClick.AddListener(this.OnClickMission);
	}

	private void RemoveButtonEvent()
	{
		this.m_btnMission.onClick.RemoveListener(this.OnClickMission);
	}

	private void OnClickMission()
	{
		SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);

		// With no callback set, a click only plays the sound.
		if (this.m_actionClickMission != null)
		{
			this.m_actionClickMission(this.m_missionData);
		}
	}

	public void SetData(MissionData missionData, UnityAction<MissionData> actionClickMission)
	{
		this.m_missionData = missionData;
		this.m_actionClickMission = actionClickMission;

		this.SetTranslateText();
		this.SetTitleExplain();
		this.SetRewardIcon();
		this.SetPresentAnimation();
	}

	private void SetTranslateText()
	{
		this.m_textTitle.text = Singleton<TranslateManager>.Instance.GetTranslateText(this.m_missionData.m_tableMission.translate);
		this.m_textGetHint.text = Singleton<TranslateManager>.Instance.GetTranslateText("Mission_page2");
	}

	private void SetTitleExplain()
	{
		// Missions before the xylophone gathering type show counted progress, and the target grows
		// with each claimed reward: count 10 with two rewards claimed gives a target of 30, shown
		// as e.g. "12/30".
		if (this.m_missionData.index < (int)DataManager.GameMissionData.MISSION_GATHERING_TYPE.GATHERING_SOUND_XYLOPHONE)
		{
			string progress = string.Format("{0}/{1}", this.m_missionData.m_savedMission.currentCount, this.m_missionData.m_tableMission.count * (this.m_missionData.m_savedMission.getRewardCount + 1));
			this.m_textExplain.text = string.Format(this.GetStringExplain(), progress);
		}
		else if (this.m_missionData.index <= (int)DataManager.GameMissionData.MISSION_GATHERING_TYPE.GATHERING_SOUND_ELECTRIC)
		{
			UnityEngine.Debug.Log(this.m_missionData.index + " = " + this.GetStringExplain());
			this.m_textExplain.text = this.GetStringExplain();
		}
		else
		{
			// The remaining missions keep a theme index in the table's name field, which must
			// parse as an integer or int.Parse throws.
			int themeIndex = int.Parse(this.m_missionData.m_tableMission.name);
			string modeTheme = string.Format("{0}/{1}", this.GetModeString(themeIndex), this.GetThemeString(themeIndex));
			this.m_textExplain.text = string.Format(this.GetStringExplain(), modeTheme);
		}
	}

	private void SetRewardIcon()
	{
		// Exactly one of the present and complete icons is active at a time.
		this.m_objPresent.SetActive(this.m_missionData.rewardType != MissionData.REWARD_TYPE.REWARD_COMPLETE);
		this.m_objComplete.SetActive(this.m_missionData.rewardType == MissionData.REWARD_TYPE.REWARD_COMPLETE);
	}

	private void SetPresentAnimation()
	{
		this.m_objEnableReward.SetActive(this.m_missionData.rewardType == MissionData.REWARD_TYPE.REWARD_ENABLE);
	}

	private string GetStringExplain()
	{
		return Singleton<TranslateManager>.Instance.GetTranslateText(this.m_missionData.m_tableMission.sub_name);
	}

	private string GetModeString(int themeIndex)
	{
		// The hundreds digit of the theme index picks the mode, so 205 yields 2; any mode not
		// listed gives an empty label.
		switch ((MODE_TYPE)(themeIndex / 100))
		{
		case MODE_TYPE.FANTASY:
			return "Interest";
		case MODE_TYPE.CHALLENGE:
			return "Childe";
		case MODE_TYPE.GENIUS:
			return "Challenge";
		default:
			return string.Empty;
		}
	}

	private string GetThemeString(int themeIndex)
	{
		ThemeData themeData = Singleton<DataManager>.Instance.stage.GetThemeDataByIndex(themeIndex);

		// An unknown theme index gives an empty theme name instead of an exception.
		if (themeData == null)
		{
			return string.Empty;
		}

		return themeData.themeInfo.name;
	}
}
