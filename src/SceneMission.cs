/// <summary>
/// Mission list screen that acts as the data source for a Custom_Scrollrect of MissionData rows.
/// Each enable re-reads the mission array from DataManager and reloads the scroll. A row click
/// selects the mission; when its reward is claimable, it claims it, redraws the list and badge and
/// opens the reward popup. Closing fades out and returns to the previous scene.
/// </summary>
public class SceneMission : SceneBase, ICustom_Scrollrect
{
	public Custom_Scrollrect m_scroll;

	public MissionItem m_scrollItem;

	public UnityEngine.UI.Button m_btnBack;

	public UnityEngine.GameObject m_objNotice;

	public UnityEngine.UI.Text m_textExplain;

	public UnityEngine.UI.Text m_textTitle;

	public UnityEngine.UI.Text m_textTitleExplain;

	private MissionData[] m_arrayMissionData;

	public override void AndroidBackKey()
	{
		if (MonoSingleTon<UIManager>.Instance.m_fade_type != UIManager.FADE_TYPE.NONE)
		{
			return;
		}

		this.Close();
		base.AndroidBackKey();
	}

	private void Awake()
	{
		// The scroll controller is registered once in Awake, while the data reloads on every
		// enable.
		this.Init();
	}

	private void Init()
	{
		this.m_scroll.Set_Controller(this, true);
	}

	private void OnEnable()
	{
		Singleton<DataManager>.Instance.event_change_languege.AddListener(this.SetTranslateText);
		this.SetTranslateText();
		this.AddButtonEvent();
		// SetData fills the array that the scroll callbacks below read, then reloads the scroll.
		this.SetData();
		this.SetNoticeIcon();
		this.SetExplain();
	}

	private void OnDisable()
	{
		Singleton<DataManager>.Instance.event_change_languege.RemoveListener(this.SetTranslateText);
		this.RemoveButtonEvent();
	}

	private void AddButtonEvent()
	{
		this.m_btnBack.onClick.AddListener(this.OnClickBack);
	}

	private void RemoveButtonEvent()
	{
		this.m_btnBack.onClick.RemoveListener(this.OnClickBack);
	}

	private void OnClickBack()
	{
		SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.CANCEL);
		this.Close();
	}

	private void Close()
	{
		MonoSingleTon<UIManager>.Instance.ShowFadeInOut(
            0.1f, 
            delegate {
				// The scene swap runs inside the fade callback: the previous scene opens first,
				// then this one closes.
				MonoSingleTon<UIManager>.Instance.OpenScene(MonoSingleTon<UIManager>.Instance.GetPreviousScene);
				MonoSingleTon<UIManager>.Instance.CloseScene(this);
			},
            null);
	}

	private void SetData()
	{
		this.m_arrayMissionData = Singleton<DataManager>.Instance.mission.m_arrayMissionData;
		this.m_scroll.ReloadData();
	}

	private void CallBackSelectMission(MissionData mission)
	{
		// The selection is stored on every click, even when no reward is claimable.
		Singleton<DataManager>.Instance.mission.SetSelectMissionData(mission);

		if (mission.rewardType == MissionData.REWARD_TYPE.REWARD_ENABLE)
		{
			Singleton<DataManager>.Instance.mission.RewardMission(mission.index);

			// Reloading lets the claimed row redraw its icons with the updated reward state.
			this.m_scroll.ReloadData();

			MonoSingleTon<UIManager>.Instance.OpenPopup<PopupMissionReward>();
			this.SetNoticeIcon();
		}
	}

	private void SetNoticeIcon()
	{
		this.m_objNotice.SetActive(Singleton<DataManager>.Instance.mission.IsEnableClearMission());
	}

	private void SetExplain()
	{
		this.m_textExplain.text = Singleton<TranslateManager>.Instance.GetTranslateText("Mission(1)");
	}

	public int Custom_Scrollrect_GetItemCount(Custom_Scrollrect scroller)
	{
		return this.m_arrayMissionData.Length;
	}

	public float Custom_Scrollrect_GetItemSize(Custom_Scrollrect scroller, int dataIndex)
	{
		// Every row has the same fixed height of 140 units.
		return 140f;
	}

	public Custom_Scrollrect_Item GetItem(Custom_Scrollrect scroller, int dataIndex, int cellIndex)
	{
		// The row returned by Add_Item is fully refilled by SetData, including its click callback.
		MissionItem missionItem = scroller.Add_Item(this.m_scrollItem) as MissionItem;
		missionItem.SetData(this.m_arrayMissionData[dataIndex], this.CallBackSelectMission);
		return missionItem;
	}

	private void SetTranslateText()
	{
		this.m_textTitle.text = Singleton<TranslateManager>.Instance.GetTranslateText("Mission_page1");
		this.m_textTitleExplain.text = Singleton<TranslateManager>.Instance.GetTranslateText("Mission_page2");
	}
}
