/// <summary>
/// Lobby screen that routes each button to another scene, the achievement view, a share sheet or an
/// external page. While enabled it listens for mission clears and language changes and redraws the
/// notice badges and translated labels. These listeners and every button listener are removed on
/// disable, so repeated visits do not stack them. Scene switches go through UIManager's call that
/// opens the target scene and closes the previous one.
/// </summary>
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
		// Back is ignored while a fade runs, so the quit popup cannot open during a transition.
		if (MonoSingleTon<UIManager>.Instance.m_fade_type != UIManager.FADE_TYPE.NONE)
		{
			return;
		}

		MonoSingleTon<UIManager>.Instance.OpenPopup<PopupQuit>();
		base.AndroidBackKey();
	}

	private void OnEnable()
	{
		Singleton<DataManager>.Instance.mission.m_eventAnyClearMission.AddListener(this.SetActiveNoticeIcon);
		Singleton<DataManager>.Instance.event_change_languege.AddListener(this.SetTranslateText);

		// Labels and badges are refreshed on every enable because events raised while the lobby
		// was disabled were never received.
		this.SetTranslateText();
		// Passing true forces a full badge refresh.
		this.SetActiveNoticeIcon(true);
		this.AddButtonEvent();
	}

	private void OnDisable()
	{
		Singleton<DataManager>.Instance.mission.m_eventAnyClearMission.RemoveListener(this.SetActiveNoticeIcon);
		Singleton<DataManager>.Instance.event_change_languege.RemoveListener(this.SetTranslateText);

		this.RemoveButtonEvent();
	}

	private void AddButtonEvent()
	{
		this.m_btnPlay.onClick.AddListener(this.OnClickPlay);
		this.m_btnDailyMission.onClick.AddListener(this.OnClickDailyMission);
		this.m_btnMission.onClick.AddListener(this.OnClickMission);
		this.m_btnMyPage.onClick.AddListener(this.OnClickMyPage);
		this.m_btnAchievement.onClick.AddListener(this.OnClickAchievement);
		this.m_btnOption.onClick.AddListener(this.OnClickOption);
		this.m_btnLink.onClick.AddListener(this.OnClilckLink);
		this.m_btnMore.onClick.AddListener(this.OnClickMore);
		this.m_btnShop.onClick.AddListener(this.OnClickShop);
	}

	private void RemoveButtonEvent()
	{
		// These calls must mirror AddButtonEvent, since RemoveListener only drops a listener for
		// the same method on the same instance.
		this.m_btnPlay.onClick.RemoveListener(this.OnClickPlay);
		this.m_btnDailyMission.onClick.RemoveListener(this.OnClickDailyMission);
		this.m_btnMission.onClick.RemoveListener(this.OnClickMission);
		this.m_btnMyPage.onClick.RemoveListener(this.OnClickMyPage);
		this.m_btnAchievement.onClick.RemoveListener(this.OnClickAchievement);
		this.m_btnOption.onClick.RemoveListener(this.OnClickOption);
		this.m_btnLink.onClick.RemoveListener(this.OnClilckLink);
		this.m_btnMore.onClick.RemoveListener(this.OnClickMore);
		this.m_btnShop.onClick.RemoveListener(this.OnClickShop);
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
		// Achievements open through GPGSManager rather than through a UIManager scene switch.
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
		// The link visit is recorded for its visit mission before the share sheet opens.
		Singleton<DataManager>.Instance.mission.ClearVisitPage(DataManager.GameMissionData.MISSION_VISIT_TYPE.VISIT_LINK);

		ShareClass.shareText(string.Empty, "https://play.google.com/store/apps/details?id=com.obsadex.blockfantasy");
	}

	private void OnClickMore()
	{
		SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
		// The more-games visit is recorded the same way before the URL is opened.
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
		// Events carrying false are ignored, so that signal can only recompute badges, never hide
		// them directly.
		if (!isEnableNotice)
		{
			return;
		}

		// Each badge has its own source: enterable daily missions, claimable missions and new skin
		// or sound unlocks.
		this.m_objDailyMissionNotice.SetActive(Singleton<DataManager>.Instance.dailyMission.IsAnyEnterDailyMission());
		this.m_objMissionNotice.SetActive(Singleton<DataManager>.Instance.mission.IsEnableClearMission());
		this.m_objMyPageNotice.SetActive(Singleton<DataManager>.Instance.mypage.IsNewSkinSound);
	}

	private void SetTranslateText()
	{
		this.m_textDailyMission.text = Singleton<TranslateManager>.Instance.GetTranslateText("DailyMission");
		this.m_textMission.text = Singleton<TranslateManager>.Instance.GetTranslateText("Mission_page1");
		this.m_textMyPage.text = Singleton<TranslateManager>.Instance.GetTranslateText("Info_page1");
		// The subtitle is resized after translation because its width depends on the translated
		// text.
		this.SetSubTitleText();
	}

	private void SetSubTitleText()
	{
		this.m_textSubTitle.text = Singleton<TranslateManager>.Instance.GetTranslateText("Title1");
		// The text is assigned first so preferredWidth reflects it; a text 200 units wide gives a
		// 230 by 36 background, adding 30 units of padding.
		this.m_rectSubTitleBack.sizeDelta = new UnityEngine.Vector2(this.m_textSubTitle.preferredWidth + 30f, 36f);
	}
}
