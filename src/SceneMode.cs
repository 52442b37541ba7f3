/// <summary>
/// Mode and theme selection screen. Awake builds one ModeListItem per mode and gives the theme list
/// a selection callback. Each enable subscribes to mode-change, theme-open and language events,
/// selects FANTASY when no mode is selected yet, then fills the rows and redraws the theme list.
/// Picking an open theme moves to SceneStage, a locked one opens a popup, and a stage pick through
/// the static CallBackSelectStage starts a normal game.
/// </summary>
public class SceneMode : SceneBase
{
	public SceneModeThemeList m_themeList;

	public UnityEngine.Transform m_transModeItem;

	public UnityEngine.GameObject m_modeListItem;

	public UnityEngine.UI.Button m_btnBack;

	public UnityEngine.UI.Text m_textTitle;

	public UnityEngine.UI.Text m_textTitleExplain;

	private ModeListItem[] m_modeListItems;

	private MODE_TYPE m_selectMode;

	public override void AndroidBackKey()
	{
		if (MonoSingleTon<UIManager>.Instance.m_fade_type != UIManager.FADE_TYPE.NONE)
		{
			return;
		}

		base.AndroidBackKey();
		this.BackLobby();
	}

	private void Awake()
	{
		this.m_themeList.Init(this.CallBackSelectTheme);
		this.CreateModeItems();
	}

	private void OnEnable()
	{
		Singleton<DataManager>.Instance.stage.m_eventChangeMode.AddListener(this.ChangeSelectMode);
		Singleton<DataManager>.Instance.stage.m_eventOpenTheme.AddListener(this.ResetUIStopPosition);
		Singleton<DataManager>.Instance.event_change_languege.AddListener(this.SetTranslateText);

		this.SetTranslateText();
		this.AddButtonEvent();

		if (Singleton<DataManager>.Instance.stage.m_selectModeData == null)
		{
			// This guarantees that the m_selectModeData read by ChangeSelectMode below is not
			// null.
			Singleton<DataManager>.Instance.stage.SelectModeType(MODE_TYPE.FANTASY);
		}

		this.SetModeData();
		this.ChangeSelectMode();
		this.SetModeInfoText();
	}

	private void OnDisable()
	{
		Singleton<DataManager>.Instance.event_change_languege.RemoveListener(this.SetTranslateText);
		Singleton<DataManager>.Instance.stage.m_eventChangeMode.RemoveListener(this.ChangeSelectMode);
		Singleton<DataManager>.Instance.stage.m_eventOpenTheme.RemoveListener(this.ResetUIStopPosition);

		this.RemoveButtonEvent();
	}

	private void BackLobby()
	{
		// The fade lasts 0.1 seconds; the current scene closes and the lobby opens inside its
		// callback.
		MonoSingleTon<UIManager>.Instance.ShowFadeInOut(
            0.1f, 
            delegate {
				MonoSingleTon<UIManager>.Instance.CloseCurrentScene();
				MonoSingleTon<UIManager>.Instance.OpenLobby();
			},
            null);
	}

	private void CreateModeItems()
	{
		// Items are created only once, so later SetModeData calls rely on the mode array length
		// not changing after Awake.
		this.m_modeListItems = new ModeListItem[Singleton<DataManager>.Instance.stage.m_arrayMode.Length];
		for (int i = 0; i < this.m_modeListItems.Length; i++)
		{
			UnityEngine.GameObject objModeItem = UnityEngine.MonoBehaviour.Instantiate<UnityEngine.GameObject>(this.m_modeListItem);
			objModeItem.transform.SetParent(this.m_transModeItem);
			// After parenting, the local transform is reset so each row sits at its parent's
			// origin with no rotation and unit scale.
			objModeItem.transform.localPosition = UnityEngine.Vector3.zero;
			objModeItem.transform.localEulerAngles = UnityEngine.Vector3.zero;
			objModeItem.transform.localScale = UnityEngine.Vector3.one;
			this.m_modeListItems[i] = objModeItem.GetComponent<ModeListItem>();
		}
	}

	private void SetModeData()
	{
		for (int i = 0; i < Singleton<DataManager>.Instance.stage.m_arrayMode.Length; i++)
		{
			this.m_modeListItems[i].SetData(Singleton<DataManager>.Instance.stage.m_arrayMode[i]);
		}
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
		this.BackLobby();
	}

	/// <summary>
	/// SceneStage passes this method as its stage selection callback.
	/// </summary>
	public static void CallBackSelectStage(StageData selectStage)
	{
		SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);

		// The sound plays even for a locked stage, and the click then does nothing else.
		if (!selectStage.stageSaveData.isOpen)
		{
			return;
		}

		Singleton<DataManager>.Instance.stage.SelectStageData(selectStage);
		Singleton<DataManager>.Instance.ingame.SetGameType(GAME_TYPE.NORMAL);
		MonoSingleTon<GameManager>.Instance.StartGame(null);
	}

	private void CallBackSelectTheme(ThemeData selectTheme)
	{
		SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
		// The theme is selected before any lock check, so it is stored even when the click ends in
		// a popup or does nothing.
		Singleton<DataManager>.Instance.stage.SelectThemeData(selectTheme);

		// Themes whose table info is not open ignore the click.
		if (!selectTheme.themeInfo.open)
		{
			return;
		}

		if (!selectTheme.saveData.isOpen)
		{
			// A locked theme that can be opened shows PopupQuestionOpenTheme; otherwise
			// PopupMoreStarTheme opens.
			if (Singleton<DataManager>.Instance.stage.isEnableOpenTheme(selectTheme))
			{
				MonoSingleTon<UIManager>.Instance.OpenPopup<PopupQuestionOpenTheme>();
			}
			else
			{
				MonoSingleTon<UIManager>.Instance.OpenPopup<PopupMoreStarTheme>();
			}
			return;
		}

		MonoSingleTon<UIManager>.Instance.OepnSceneClosePreScene<SceneStage>(null, null);
	}

	private void ChangeSelectMode()
	{
		this.ChangeSelectMode(Singleton<DataManager>.Instance.stage.m_selectModeData.type);
	}

	private void ChangeSelectMode(MODE_TYPE selectMode)
	{
		selectMode = MODE_TYPE.FANTASY;
		this.m_selectMode = selectMode;

		this.ResetUI();
	}

	private void SetModeInfoText()
	{
		ModeData modeDataByType = Singleton<DataManager>.Instance.stage.GetModeDataByType(MODE_TYPE.FANTASY);
	}

	private void ResetUI()
	{
		// The only difference from ResetUIStopPosition is the true argument; ResetUIStopPosition
		// passes false and runs when a theme opens.
		this.m_themeList.SetData(true);
	}

	private void ResetUIStopPosition()
	{
		this.m_themeList.SetData(false);
	}

	private void SetTranslateText()
	{
		this.m_textTitle.text = Singleton<TranslateManager>.Instance.GetTranslateText("Mode_page1");
		this.m_textTitleExplain.text = Singleton<TranslateManager>.Instance.GetTranslateText("Mode_page3");
	}
}
