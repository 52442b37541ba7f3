/*
 * Runs one block-puzzle round. It builds the rule model, routes the block manager's select, drag
 * and drop callbacks through it, and drives scene entry, the timed start sequence, hints, the idle
 * alert and the result popups. Init must run before either start method, because LoadStageData and
 * SetNoInputAlert use the model that Init creates. Each drag is checked against the model first,
 * and only an allowed drop changes both model and view before CheckEndGame runs. The shared round
 * state is DataManager's ingame data, which this class reads and moves from phase to phase.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class GameManager : MonoSingleTon<GameManager> {

	public GameMapManager m_mapManager;
	public GameBlockManager m_blockManager;
	public HintEffect m_hintEffect;
	public EventSystem event_system;

	/// <summary>
	/// Holds the board rules. It stays null until Init creates it, so every placement check and
	/// hint lookup depends on Init having run.
	/// </summary>
	private FantasyGameManager m_fantasyManager;
	/// <summary>
	/// Seconds since the last input, counted only while the round is PLAYING. It is reset by any
	/// input and by both start methods.
	/// </summary>
	private float m_noInputTime = 0f;

	public FantasyGameManager GetFantasyManager {
		get { return m_fantasyManager; }
	}

	public void Init() {
		m_fantasyManager = new FantasyGameManager();
		m_fantasyManager.Init();

		m_hintEffect.Init();
		m_mapManager.Init();
		m_blockManager.Init();

		// The lambdas forward the block manager's select, drag and end-drag events, in that order,
		// to the handlers below.
		m_blockManager.SetEvent((blockIndex, x, y) => { CallBackSelectBlock(blockIndex, x, y); }, 
								(blockIndex, x, y) => { CallBackDragBlock(blockIndex, x, y); }, 
								(blockIndex, x, y) => { CallBackEndDragBlock(blockIndex, x, y); });
		// Outside a round the drag threshold is a physical distance rather than the fixed in-game
		// pixel value.
		ChangeDragThreshold(false);
	}

	void Update()
	{
		CheckInput();
	}

	/// <summary>
	/// Only resuming (pause is false) notifies the block manager; pausing does nothing here.
	/// </summary>
	void OnApplicationPause(bool puase) {
		if (!puase) {
			m_blockManager.ApplicationFocus ();
		}
	}

	private void CheckInput() {
		if (Singleton<DataManager>.Instance.ingame.gameState != INGAME_STATE.PLAYING) {
			return;
		}
		// Input.anyKey is true for any held key or mouse button. For example, at 60 fps about 600
		// idle frames push the timer past 10 and turn the alert on.
		m_noInputTime += Time.deltaTime;
		if (Input.anyKey) {
			m_noInputTime = 0f;
		}
		// The ingame data is told the current alert value on every PLAYING frame, not only when it
		// changes.
		if (m_noInputTime > 10f) {
			Singleton<DataManager>.Instance.ingame.SetNoInputAlert(true);
		} else {
			Singleton<DataManager>.Instance.ingame.SetNoInputAlert(false);
		}
	}

	/// <summary>
	/// The previous scene closes and SceneInGame opens. Stage loading and the start effect run in
	/// that callback, while the listener, the alert reset and the drag threshold are set
	/// immediately.
	/// </summary>
	public void StartGame(UnityAction onFadeIn = null) {
		//UI 열어두고 시작
		MonoSingleTon<UIManager>.Instance.OepnSceneClosePreScene<SceneInGame>(()=>{
			if(onFadeIn!= null)
			{
				onFadeIn();
			}
			LoadStageData();
			base.StartCoroutine( ShowStartEffect());
		},null);
		// ExitGame and RelayGame remove this listener, so each start should be paired with one of
		// them.
		Singleton<DataManager>.Instance.ingame.m_eventChangeNoInput.AddListener (SetNoInputAlert);
		m_noInputTime = 0f;
		Singleton<DataManager>.Instance.ingame.SetNoInputAlert(false);
		// The local effect is cleared directly as well as through DataManager's alert value.
		SetNoInputAlert(false);
		ChangeDragThreshold(true);
	}

	/// <summary>
	/// Same setup as StartGame without the scene change; the stage loads at once, before the start
	/// effect.
	/// </summary>
	public void StartGameNoAutoChangeScene() {
		LoadStageData();
		Singleton<DataManager>.Instance.ingame.m_eventChangeNoInput.AddListener (SetNoInputAlert);
		m_noInputTime = 0f;
		Singleton<DataManager>.Instance.ingame.SetNoInputAlert(false);
		SetNoInputAlert(false);
		ChangeDragThreshold(true);

		base.StartCoroutine( ShowStartEffect());
	}

	private void SetNoInputAlert(bool isActiveAlert) {
		if (isActiveAlert) {
			// -1 means no block is waiting. The alert is then ignored and any current effect is
			// left as it is.
			int waitBlockIndex = m_fantasyManager.GetAnyWaitBlockIndex ();
			if (waitBlockIndex == -1) {
				return;
			}
			m_blockManager.SetEnableNoInputEffect (waitBlockIndex);
		} else {
			m_blockManager.SetDisableNoInputEffect ();
		}
	}

	public void ExitGame() {
		Singleton<DataManager>.Instance.ingame.m_eventChangeNoInput.RemoveListener (SetNoInputAlert);
		Singleton<DataManager>.Instance.ingame.SetGameState (INGAME_STATE.NONE);
		ChangeDragThreshold(false);
		SoundManager.Instance.PlayBGM (SoundManager.SOUND_BGM_TYPE.OUT_GAME);
	}

	/// <summary>
	/// Unlike ExitGame, this keeps the in-game drag threshold and leaves the music alone.
	/// </summary>
	public void RelayGame() {
		Singleton<DataManager>.Instance.ingame.m_eventChangeNoInput.RemoveListener (SetNoInputAlert);
		Singleton<DataManager>.Instance.ingame.SetGameState (INGAME_STATE.NONE);
	}

	public bool HintBlock() {
		// A return of -1 means the model has no hint, and the caller gets false.
		int blockIndex = m_fantasyManager.GetShowHintBlockIndex();
		if (blockIndex == -1) {
			return false;
		}

		GameBlock block = m_blockManager.GetBlockByIndex(blockIndex);
		// The hint marker sits at the block's solution cell scaled by tile size. For example, putX
		// 3 with a tile width of 100 gives local x 300.
		Vector3 hintItemLocalPos = new Vector3(block.GetblockData.putX * BaseData.map_tile_size_x, block.GetblockData.putY * BaseData.map_tile_size_y, 0f);

		m_hintEffect.ShowHintItem(hintItemLocalPos, () => {
			m_blockManager.ShowHintBlock(blockIndex, true);
		});

		return true;
	}

	public bool AllHintBlock() {
		List<int> allHintList = m_fantasyManager.GetShowAllHintBlockIndex();
		if (allHintList.Count == 0) {
			return false;
		}	

		// While the sequence plays, the state is not PLAYING, so CheckInput stops counting idle
		// time. The completion callback restores PLAYING.
		Singleton<DataManager>.Instance.ingame.SetGameState (INGAME_STATE.ALL_HINT_EFFECT);
		m_blockManager.StartShowAllHint (allHintList, () => {
			Singleton<DataManager>.Instance.ingame.SetGameState (INGAME_STATE.PLAYING);
		});

		return true;
	}

	private void LoadStageData() {
		TableStage tableStage = null;
		//일반 모드
		if (Singleton<DataManager>.Instance.ingame.gameType == GAME_TYPE.NORMAL) {
			// Normal mode takes the selected stage's map; any other game type uses the selected
			// daily mission stage.
			tableStage = Singleton<DataManager>.Instance.stage.m_selectStageData.GetMapData ();
		} else {
			tableStage = Singleton<DataManager>.Instance.dailyMission.m_selectDailyGameStage;
		}

		// The model gets the stage before the map and block views are laid out from the same
		// table.
		m_fantasyManager.SetStageData (tableStage);

		m_mapManager.SetMapData (tableStage.maps);
		m_mapManager.SetMapPosition (tableStage.isMapEven);

		m_blockManager.SetBlockData (tableStage.blocks);
		m_blockManager.SetBlockPosition (tableStage.isMapEven, tableStage.isWaitEven);

		// Only a cleared normal stage with isSaveResult set is shown with its saved solution
		// placed, in both model and view.
		if (Singleton<DataManager>.Instance.ingame.gameType == GAME_TYPE.NORMAL &&
			Singleton<DataManager> .Instance.stage.m_selectStageData.stageSaveData.isClear &&
			Singleton<DataManager> .Instance.isSaveResult) {
			m_fantasyManager.SetSaveResultBlock (tableStage);
			m_blockManager.SetSaveResultBlock (tableStage.blocks);
		}

	}


	/// <summary>
	/// Timeline: at 0.2 s the map and cleared blocks animate, with a slider sound at 0.4 s. At 0.4
	/// s the blocks animate, with a sound at 0.6 s. At 1.0 s DataManager starts the round and the
	/// tutorial check runs.
	/// </summary>
	private IEnumerator ShowStartEffect() {
		SoundManager.Instance.PlayBGM (SoundManager.SOUND_BGM_TYPE.IN_GAME);
		Singleton<DataManager>.Instance.ingame.SetGameState (INGAME_STATE.START_GAME_EFFECT);
		if (Singleton<DataManager>.Instance.ingame.gameType == GAME_TYPE.NORMAL &&
		    Singleton<DataManager>.Instance.stage.isEnableHintBonus () ) {
			MonoSingleTon<UIManager>.Instance.OpenPopup<PopupEnableHint> ();
		}

		yield return new WaitForSeconds (0.2f);
		m_mapManager.ShowStartEffect ();
		m_blockManager.ShowStartEffectClearBlock ();
		base.StartCoroutine (WaitForSecAction (0.2f, () => {
			SoundManager.Instance.PlayEffectSound(SoundManager.SOUND_EFFECT_TYPE.SLIDER);
		}));


		yield return new WaitForSeconds (0.2f);
		m_blockManager.ShowStartEffect ();
		base.StartCoroutine (WaitForSecAction (0.2f, () => {
			SoundManager.Instance.PlayEffectSound(SoundManager.SOUND_EFFECT_TYPE.SLIDER);
		}));

		yield return new WaitForSeconds (0.6f);
		Singleton<DataManager>.Instance.ingame.StartGame ();

		CheckTutorial ();
	}

	private IEnumerator WaitForSecAction(float time, UnityAction action) {
		yield return new WaitForSeconds (time);
		if (action != null) {
			action ();
		}
	}

	private void CheckTutorial() {
		//일반 모드
		if (Singleton<DataManager>.Instance.ingame.gameType != GAME_TYPE.NORMAL) {
			return;
		}

		// A tutorial appears only for theme 101, stages 1 and 2, while the matching PlayerPrefs
		// flag is still 0.
		string strTutorialResource = string.Empty;
		if (Singleton<DataManager> .Instance.stage.m_selectThemeData.index == 101 && 
			Singleton<DataManager> .Instance.stage.m_selectStageData.index == 1 &&
			PlayerPrefs.GetInt(DataManager.KEY_CLEAR_TUTORIAL_FIRST, 0) == 0) {
			strTutorialResource = "FirstTutorial";
		} else if (Singleton<DataManager> .Instance.stage.m_selectThemeData.index == 101 && 
			Singleton<DataManager> .Instance.stage.m_selectStageData.index == 2 && 
			PlayerPrefs.GetInt(DataManager.KEY_CLEAR_TUTORIAL_SECOND, 0) == 0) {
			strTutorialResource = "SecondTutorial";
		} else {
			return;
		}

		GameObject objTutorial = Resources.Load<GameObject> (string.Format("Tutorial/{0}", strTutorialResource));
		Tutorial tutorial = Instantiate<GameObject> (objTutorial).GetComponent<Tutorial> ();

		SceneInGame sceneInGame = MonoSingleTon<UIManager>.Instance.GetCachedScene<SceneInGame>() as SceneInGame;
		tutorial.transform.SetParent (sceneInGame.transform);
		tutorial.transform.localPosition = Vector3.zero;
		tutorial.transform.localScale = Vector3.one;
		// The tutorial gets the select and drag handlers but not the end-drag one, so drops made
		// through it are not routed to this class.
		tutorial.SetBlockInputAction ((index,x,y)=>{CallBackSelectBlock(index,x,y);}, (index,x,y) => {CallBackDragBlock(index,x,y);});
	}
	///control block
	private void CallBackSelectBlock(int blockIndex, int x, int y) {
		SoundManager.Instance.PlayEffectSound (SoundManager.SOUND_EFFECT_TYPE.BLOCK_SELECT);
		m_fantasyManager.SelectBlock (blockIndex);
	}

	private void CallBackDragBlock(int blockIndex, int x, int y) {
		// The shadow preview shows only where the model allows the block; otherwise it is hidden.
		if (m_fantasyManager.IsEnablePutBlock (blockIndex, x, y)) {
			m_blockManager.ShowShadowBlock (blockIndex, x, y);
		} else {
			m_blockManager.HideShadowBlock (blockIndex);
		}
	}

	private void CallBackEndDragBlock(int blockIndex, int x, int y) {
		// On success the model is updated before the view, then the end check runs. On failure
		// both return the block to the waiting area.
		if (m_fantasyManager.IsEnablePutBlock (blockIndex, x, y)) {
			//SOUND
			SoundManager.Instance.PlayEffectSound (SoundManager.SOUND_EFFECT_TYPE.BLOCK_PUT_MAP);
			m_fantasyManager.PutBlockToMap (blockIndex, x, y);
			m_blockManager.PutBlockToMap (blockIndex, x, y);
			CheckEndGame ();
		} else {
			//SOUND
			SoundManager.Instance.PlayEffectSound (SoundManager.SOUND_EFFECT_TYPE.BLOCK_PUT_FAIL);
			m_fantasyManager.PuBlockToWait (blockIndex);
			m_blockManager.PutBlockToWait (blockIndex);
		}
	}

	/// <summary>
	/// This check is public, so other code can trigger it as well. It returns at once until the
	/// model reports the board complete, then stops any all-hint sequence before ending the round.
	/// </summary>
	public void CheckEndGame() {
		if (m_fantasyManager.IsEndGame() == false) {
			return;
		}
		m_blockManager.StopShowAllHint ();
		Singleton<DataManager>.Instance.ingame.EndGame ();
		SoundManager.Instance.ResetBlockSound ();
		base.StartCoroutine (EndGameEffect());	

	}

	private IEnumerator EndGameEffect() {
		Singleton<DataManager>.Instance.ingame.SetGameState (INGAME_STATE.END_GAME_EFFECT);
		// Waits for the block manager's end effect to finish, then pauses another 0.5 s before the
		// result.
		yield return StartCoroutine( m_blockManager.StartEndGameEffect());
		yield return new WaitForSeconds (0.5f);
		//게임 종료후 해야할 일
		if (Singleton<DataManager>.Instance.ingame.gameType == GAME_TYPE.NORMAL) {
			EndGameNoramGame ();
		} else if (Singleton<DataManager>.Instance.ingame.gameType == GAME_TYPE.DAILY_MISSION) {
			EndGameDailyMission();
		}
	}

	/// <summary>
	/// The stage is marked cleared first. Only one popup then opens, checked in this order: sound
	/// reward, skin reward, hint reward, theme clear, plain stage clear.
	/// </summary>
	private void EndGameNoramGame() {
		Singleton<DataManager>.Instance.stage.ClearStage();

		if (Singleton<DataManager>.Instance.ingame.m_rewardSound != null) {
			Singleton<DataManager>.Instance.ingame.SetGameState (INGAME_STATE.RESULT_REWARD_SOUND);
			MonoSingleTon<UIManager>.Instance.OpenPopup<PopupResultGetReward>();
		} else if (Singleton<DataManager>.Instance.ingame.m_rewardSkin != null) {
			Singleton<DataManager>.Instance.ingame.SetGameState (INGAME_STATE.RESULT_REWARD_SKIN);
			MonoSingleTon<UIManager>.Instance.OpenPopup<PopupResultGetReward>();
		} else if (Singleton<DataManager>.Instance.ingame.isGetRewardHint) {
			Singleton<DataManager>.Instance.ingame.SetGameState (INGAME_STATE.RESULT_REWARD_HINT);
			MonoSingleTon<UIManager>.Instance.OpenPopup<PopupResultGetHint> ();
		} else if (Singleton<DataManager>.Instance.ingame.isClearTheme) {
			Singleton<DataManager>.Instance.ingame.SetGameState (INGAME_STATE.RESULT_CLEAR_THEME);
			MonoSingleTon<UIManager>.Instance.OpenPopup<PopupResultClearTheme> ();
		} else {
			Singleton<DataManager>.Instance.ingame.SetGameState (INGAME_STATE.RESULT_CLEAR_STAGE);
			MonoSingleTon<UIManager>.Instance.OpenPopup<PopupResultClearStage> ();
		}
	}

	private void EndGameDailyMission() {
		Singleton<DataManager>.Instance.ingame.SetGameState (INGAME_STATE.REUSLT_DAILY_MISSION_COMPLETE);
		Singleton<DataManager>.Instance.dailyMission.ClearMission ();

		// The mission's isLast flag chooses the final-clear popup over the regular one.
		if (Singleton<DataManager> .Instance.dailyMission.m_selectDailyMissionStage.m_saveData.isLast) {
			MonoSingleTon<UIManager>.Instance.OpenPopup<PopupDailyMissionFinalClear>();
		} else {
			MonoSingleTon<UIManager>.Instance.OpenPopup<PopupDailyMissionClear>();
		}
	}

	private void ChangeDragThreshold(bool inGame) {
		if (inGame) {
			event_system.pixelDragThreshold = 5;
		} else {
			//0.5cm
			event_system.pixelDragThreshold = (int) (0.5f * Screen.dpi / 2.54f);
		}
	}
}
