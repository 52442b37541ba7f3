public class SceneLobby : SceneBase
{
	public UnityEngine.UI.Button m_btnPlay;

	public UnityEngine.UI.Button m_btnDailyMission;

	public UnityEngine.UI.Button m_btnMission;

	public UnityEngine.UI.Button m_btnMyPage;

	public UnityEngine.UI.Button m_btnAchievement;

	public UnityEngine.UI.Button m_btnOption;

	public UnityEngine.UI.Button m_btnLink;

	public UnityEngine.UI.Button m_btnMore;

	public UnityEngine.UI.Button m_btnShop;

	public UnityEngine.GameObject m_objDailyMissionNotice;

	public UnityEngine.GameObject m_objMissionNotice;

	public UnityEngine.GameObject m_objMyPageNotice;

	public UnityEngine.UI.Text m_textDailyMission;

	public UnityEngine.UI.Text m_textMission;

	public UnityEngine.UI.Text m_textMyPage;

	public UnityEngine.RectTransform m_rectSubTitleBack;

	public UnityEngine.UI.Text m_textSubTitle;

	public override void AndroidBackKey()
	{
		if (MonoSingleTon<UIManager>.Instance.m_fade_type != UIManager.FADE_TYPE.NONE)
		{
			return;
		}

		MonoSingleTon<UIManager>.Instance.OpenPopup<PopupQuit>();
		base.AndroidBackKey();
	}

	private void OnEnable()
	{
		Singleton<DataManager>.Instance.mission.m_eventAnyClearMission.AddListener(new UnityEngine.Events.UnityAction<bool>(this.SetActiveNoticeIcon));
		Singleton<DataManager>.Instance.event_change_languege.AddListener(new UnityEngine.Events.UnityAction(this.SetTranslateText));

		this.SetTranslateText();
		this.SetActiveNoticeIcon(true);
		this.AddButtonEvent();
	}

	private void OnDisable()
	{
		Singleton<DataManager>.Instance.mission.m_eventAnyClearMission.RemoveListener(new UnityEngine.Events.UnityAction<bool>(this.SetActiveNoticeIcon));
		Singleton<DataManager>.Instance.event_change_languege.RemoveListener(new UnityEngine.Events.UnityAction(this.SetTranslateText));

		this.RemoveButtonEvent();
	}

	private void AddButtonEvent()
	{
		this.m_btnPlay.onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnClickPlay));
		this.m_btnDailyMission.onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnClickDailyMission));
		this.m_btnMission.onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnClickMission));
		this.m_btnMyPage.onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnClickMyPage));
		this.m_btnAchievement.onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnClickAchievement));
		this.m_btnOption.onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnClickOption));
		this.m_btnLink.onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnClilckLink));
		this.m_btnMore.onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnClickMore));
		this.m_btnShop.onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnClickShop));
	}

	private void RemoveButtonEvent()
	{
		this.m_btnPlay.onClick.RemoveListener(new UnityEngine.Events.UnityAction(this.OnClickPlay));
		this.m_btnDailyMission.onClick.RemoveListener(new UnityEngine.Events.UnityAction(this.OnClickDailyMission));
		this.m_btnMission.onClick.RemoveListener(new UnityEngine.Events.UnityAction(this.OnClickMission));
		this.m_btnMyPage.onClick.RemoveListener(new UnityEngine.Events.UnityAction(this.OnClickMyPage));
		this.m_btnAchievement.onClick.RemoveListener(new UnityEngine.Events.UnityAction(this.OnClickAchievement));
		this.m_btnOption.onClick.RemoveListener(new UnityEngine.Events.UnityAction(this.OnClickOption));
		this.m_btnLink.onClick.RemoveListener(new UnityEngine.Events.UnityAction(this.OnClilckLink));
		this.m_btnMore.onClick.RemoveListener(new UnityEngine.Events.UnityAction(this.OnClickMore));
		this.m_btnShop.onClick.RemoveListener(new UnityEngine.Events.UnityAction(this.OnClickShop));
	}

	private void OnClickPlay()
	{
		SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
		MonoSingleTon<UIManager>.Instance.OepnSceneClosePreScene<SceneMode>(null, null);
	}

	private void OnClickDailyMission()
	{
		SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
		MonoSingleTon<UIManager>.Instance.OepnSceneClosePreScene<SceneDailyMission>(null, null);
	}

	private void OnClickMission()
	{
		SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
		MonoSingleTon<UIManager>.Instance.OepnSceneClosePreScene<SceneMission>(null, null);
	}

	private void OnClickMyPage()
	{
		SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
		MonoSingleTon<UIManager>.Instance.OepnSceneClosePreScene<SceneMyPage>(null, null);
	}

	private void OnClickAchievement()
	{
		SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
		GPGSManager.Instance.ShowAchievement();
	}

	private void OnClickOption()
	{
		SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
		MonoSingleTon<UIManager>.Instance.OepnSceneClosePreScene<SceneSetting>(null, null);
	}

	private void OnClilckLink()
	{
		SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
		Singleton<DataManager>.Instance.mission.ClearVisitPage(DataManager.GameMissionData.MISSION_VISIT_TYPE.VISIT_LINK);

		string empty = string.Empty;
		ShareClass.shareText(empty, "https://play.google.com/store/apps/details?id=com.obsadex.blockfantasy");
	}

	private void OnClickMore()
	{
		SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
		Singleton<DataManager>.Instance.mission.ClearVisitPage(DataManager.GameMissionData.MISSION_VISIT_TYPE.VISIT_MOREGAME);
		UnityEngine.Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");
	}

	private void OnClickShop()
	{
		SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
		MonoSingleTon<UIManager>.Instance.OepnSceneClosePreScene<SceneShop>(null, null);
	}

	private void SetActiveNoticeIcon(bool isEnableNotice)
	{
		if (!isEnableNotice)
		{
			return;
		}

		this.m_objDailyMissionNotice.SetActive(Singleton<DataManager>.Instance.dailyMission.IsAnyEnterDailyMission());
		this.m_objMissionNotice.SetActive(Singleton<DataManager>.Instance.mission.IsEnableClearMission());
		this.m_objMyPageNotice.SetActive(Singleton<DataManager>.Instance.mypage.IsNewSkinSound);
	}

	private void SetTranslateText()
	{
		this.m_textDailyMission.text = Singleton<TranslateManager>.Instance.GetTranslateText("DailyMission");
		this.m_textMission.text = Singleton<TranslateManager>.Instance.GetTranslateText("Mission_page1");
		this.m_textMyPage.text = Singleton<TranslateManager>.Instance.GetTranslateText("Info_page1");
		this.SetSubTitleText();
	}

	private void SetSubTitleText()
	{
		this.m_textSubTitle.text = Singleton<TranslateManager>.Instance.GetTranslateText("Title1");
		this.m_rectSubTitleBack.sizeDelta = new UnityEngine.Vector2(this.m_textSubTitle.preferredWidth + 30f, 36f);
	}
}
