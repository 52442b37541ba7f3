/*
 * Stage selection screen for the selected theme. On enable it reads the theme from DataManager and
 * splits its stages into rows of four. It inserts one ad row with a random in-house entry near the
 * last open stage, reloads the scroll and jumps so that area shows. The header shows difficulty
 * stars, the block range and the theme's skin and sound reward.
 */
using System.Collections.Generic;
public class SceneStage : SceneBase, ICustom_Scrollrect
{
	/// <summary>
	/// A scroll row that is either an inclusive range of up to four stage indexes or an ad row
	/// carrying in-house data.
	/// </summary>
	public struct StageListData
	{
		public bool isShowAD;

		public int minStageIndex;

		public int maxStageIndex;

		public GameBoostInHouseData inhouseData;

		public StageListData(int min, int max)
		{
			this.isShowAD = false;
			this.minStageIndex = min;
			this.maxStageIndex = max;
			this.inhouseData = null;
		}

		/// <summary>
		/// Ad rows keep a zero stage range.
		/// </summary>
		public StageListData(bool showAD)
		{
			this.isShowAD = true;
			this.minStageIndex = 0;
			this.maxStageIndex = 0;
			this.inhouseData = null;
		}
	}

	public UnityEngine.GameObject m_objThemeExplain;

	public DifficultyStar m_difficultyStarCount;

	public UnityEngine.UI.Text m_textBlockCount;

	public UnityEngine.UI.Text m_textRewardValue;

	public Custom_Scrollrect m_scroll;

	public StageListItem m_scrollItem;

	public UnityEngine.UI.Button m_btnBack;

	public ThemeData m_themeData;

	private List<StageListData> m_listStageListData = new List<StageListData>();

	private UnityEngine.Events.UnityAction<StageData> m_actionSelectStage;

	private UnityEngine.Coroutine m_coroutineThemeInfo;

	public override void AndroidBackKey()
	{
		if (MonoSingleTon<UIManager>.Instance.m_fade_type != UIManager.FADE_TYPE.NONE)
		{
			return;
		}

		base.AndroidBackKey();
		MonoSingleTon<UIManager>.Instance.OepnSceneClosePreScene<SceneMode>(null, null);
	}

	private void Awake()
	{
		this.Init(SceneMode.CallBackSelectStage);
		// Added in Awake, so the listener is registered once for the life of this object.
		this.m_btnBack.onClick.AddListener(this.OnClickBack);
	}

	private void OnEnable()
	{
		this.SetData();
	}

	private void OnClickBack()
	{
		SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.CANCEL);
		// Routing through AndroidBackKey gives the button the same fade guard as the back key.
		this.AndroidBackKey();
	}

	public void Init(UnityEngine.Events.UnityAction<StageData> actionSelectStage)
	{
		this.m_actionSelectStage = actionSelectStage;
		this.m_scroll.Set_Controller(this, true);
	}

	public void SetData()
	{
		this.m_themeData = Singleton<DataManager>.Instance.stage.m_selectThemeData;
		this.SetStageListData();
		this.m_scroll.ReloadData();
		this.m_scroll.JumpToDataIndex(this.GetScrollPositionIndex(), false, EasingCurve.TweenType.immediate, 0f, null);

		this.SetThemeInfo();
		// Deactivating and then reactivating the explanation object makes Unity call OnDisable and
		// OnEnable on its components again.
		this.m_objThemeExplain.SetActive(false);
		this.m_objThemeExplain.SetActive(true);
	}

	private void SetStageListData()
	{
		this.m_listStageListData.Clear();

		// This is ceiling division by four: 10 stages give (10-1)/4+1 = 3 rows, covering 0-3, 4-7
		// and 8-9.
		int rowCount = (this.m_themeData == null) ? 0 : ((this.m_themeData.stages.Length - 1) / 4 + 1);

		for (int i = 0; i < rowCount; i++)
		{
			int min = 4 * i;
			int max = (min + 3 < this.m_themeData.stages.Length) ? (min + 3) : (this.m_themeData.stages.Length - 1);
			this.m_listStageListData.Add(new StageListData(min, max));
		}

		// The ad row is inserted after the stage rows are built, so its position counts stage rows
		// only.
		this.m_listStageListData.Insert(this.GetInsertADIndex(), new StageListData(true) { inhouseData = Singleton<DataManager>.Instance.gameboost.GetRandomInhouseData() });
	}

	private int GetInsertADIndex()
	{
		// The last open stage index is treated as one-based: index 6 gives 5/4 = 1, placing the ad
		// row at list position 1, just before the row holding that stage.
		int lastOpenIndex = (this.m_themeData == null) ? 0 : this.m_themeData.GetLastOpenStage().index - 1;
		return lastOpenIndex / 4;
	}

	private int GetScrollPositionIndex()
	{
		int index = (this.m_themeData == null) ? 0 : this.m_themeData.GetLastOpenStage().index - 1;
		// The target is one row above the last open stage's row, clamped so four entries follow
		// it. With 40 stages and last open 30, 29/4-1 gives 6, and an 11-entry list caps it at 6.
		int scrollRow = index / 4 - 1;

		if (scrollRow < 0)
		{
			scrollRow = 0;
		}

		if (scrollRow > this.m_listStageListData.Count - 1 - 4)
		{
			scrollRow = this.m_listStageListData.Count - 1 - 4;
		}

		return scrollRow;
	}

	private void SetThemeInfo()
	{
		if (this.m_themeData == null)
		{
			return;
		}

		this.m_difficultyStarCount.SetData(this.m_themeData.themeInfo.difficulty);
		this.m_textBlockCount.text = string.Format("{0} to {1}", this.m_themeData.themeInfo.minBlock, this.m_themeData.themeInfo.maxBlock);
		this.m_textRewardValue.text = this.GetRewardText();
	}

	private string GetRewardText()
	{
		// With both unlocks the text reads "X Sound & Y Skin", with one unlock it names only that
		// one, and with none it is empty.
		SkinPieceData pieceSkinByThemeIndex = Singleton<DataManager>.Instance.skin.GetPieceSkinByThemeIndex(this.m_themeData.index);
		SoundData soundDataByThemeIndex = Singleton<DataManager>.Instance.sound.GetSoundDataByThemeIndex(this.m_themeData.index);

		if (pieceSkinByThemeIndex != null && soundDataByThemeIndex != null)
		{
			return string.Format("{0} Sound & {1} Skin", soundDataByThemeIndex.m_tableSoundData.sound, pieceSkinByThemeIndex.m_tableSkinData.skin);
		}
		else if (pieceSkinByThemeIndex != null)
		{
			return string.Format("{0} Skin", pieceSkinByThemeIndex.m_tableSkinData.skin);
		}
		else if (soundDataByThemeIndex != null)
		{
			return string.Format("{0} Sound", soundDataByThemeIndex.m_tableSoundData.sound);
		}

		return string.Empty;
	}

	public int Custom_Scrollrect_GetItemCount(Custom_Scrollrect scroller)
	{
		return this.m_listStageListData.Count;
	}

	public float Custom_Scrollrect_GetItemSize(Custom_Scrollrect scroller, int dataIndex)
	{
		// Every row has the same fixed height of 120 units.
		return 120f;
	}

	public Custom_Scrollrect_Item GetItem(Custom_Scrollrect scroller, int dataIndex, int cellIndex)
	{
		StageListItem stageListItem = scroller.Add_Item(this.m_scrollItem) as StageListItem;
		stageListItem.SetData(this.m_listStageListData[dataIndex], this.m_actionSelectStage);
		return stageListItem;
	}
}
