/*
 * Manages three parallel sets of pooled GameBlock objects built from the same TableBlock array:
 * normal blocks the player drags, hint blocks that show target cells, and shadow blocks that
 * preview a drop cell. Init must run first to fetch the parent transforms from the cached in-game
 * scene. After that, SetBlockData refills all three lists and SetBlockPosition places the parents.
 * Touch callbacks from blocks are filtered by game state and block state, converted to grid cells,
 * and forwarded to the actions given to SetEvent. Every lookup matches on block index rather than
 * list position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class GameBlockManager : MonoBehaviour {

	/// <summary>
	/// Parent transforms fetched in Init; blocks are reparented among them as they move between the
	/// wait area, the selection layer and the map.
	/// </summary>
	private Transform m_transWaitBlock;
	private Transform m_transHintBlock;
	private Transform m_transShadowBlock;
	private Transform m_transPutBlock;
	private Transform m_transSelectBlock;

	/// <summary>
	/// Tweens on the wait and put parents, driven by the start effects to slide them in from off
	/// screen.
	/// </summary>
	private TweenPosition m_twpWaitBlock;
	private TweenPosition m_twpPutBlock;

	public Transform GetPutBlockTransform {
		get {
			return m_transPutBlock;
		}
	}

	/// <summary>
	/// All three lists are refilled together by SetBlockData from one array, so they share length
	/// and order.
	/// </summary>
	private List<GameBlock> m_listBlocks = new List<GameBlock> ();
	private List<GameBlock> m_listHintBlocks = new List<GameBlock> ();
	private List<GameBlock> m_listShadowBlocks = new List<GameBlock> ();

	/// <summary>
	/// Choose between the even and odd origin constants for the map and for the wait area.
	/// </summary>
	private bool m_isMapEven;
	private bool m_isWaitEven;

	/// <summary>
	/// Receive the block index and the grid x, y computed by CalculatePosition.
	/// </summary>
	private UnityAction<int, int, int>	m_actionSelectBlock;
	private UnityAction<int, int, int>	m_actionDragBlock;
	private UnityAction<int, int, int>	m_actionEndDragBlock;

	/// <summary>
	/// Handle of the running all-hint coroutine, kept so a new run or StopShowAllHint can stop it.
	/// </summary>
	private Coroutine				m_coroutineEffectAllHint;
	private Coroutine				m_coroutineBackWait;

	#region public
	public void Init ()
	{
		// Every other method dereferences these transforms, so Init must precede them.
		SceneInGame sceneInGame = UIManager.Instance.GetCachedScene<SceneInGame> () as SceneInGame;
		m_transWaitBlock = sceneInGame.m_transWaitBlock;
		m_transSelectBlock = sceneInGame.m_transSelectBlock;
		m_transPutBlock = sceneInGame.m_transPutBlock;
		m_transHintBlock = sceneInGame.m_transHintBlock;
		m_transShadowBlock = sceneInGame.m_transShadowBlock;

		m_twpWaitBlock = m_transWaitBlock.GetComponent<TweenPosition> ();
		m_twpPutBlock = m_transPutBlock.GetComponent<TweenPosition> ();
	}

	public void SetEvent (UnityAction<int, int, int> actionSelectBlock, UnityAction<int, int, int> actionDragBlock, UnityAction<int, int, int> actionEndDragBlock)
	{
		m_actionSelectBlock = actionSelectBlock;
		m_actionDragBlock = actionDragBlock;
		m_actionEndDragBlock = actionEndDragBlock;
	}

	/// <summary>
	/// Old blocks go back to the pool before new ones are popped, and the three lists are rebuilt
	/// in the same array order.
	/// </summary>
	public void SetBlockData (TableBlock[] blocks)
	{
		RemoveBlock ();
		RemoveHintBlock ();
		RemoveShadowBlock ();

		CreateBlock (blocks);
		CreateHintBlock (blocks);
		CreateShadowBlock (blocks);
	}

	public void SetSaveResultBlock (TableBlock[] blocks)
	{
		// A negative putX marks a block not yet placed; placed blocks move to their saved cell,
		// and PutBlockToMap also hides their shadow.
		for (int i = 0, imax = blocks.Length; i < imax; ++i) {
			if (blocks [i].putX < 0)
				continue;
			PutBlockToMap (blocks [i].index, blocks [i].putX, blocks [i].putY);
		}
	}

	public void SetBlockPosition (bool isMapEven, bool isWaitEven)
	{
		m_isMapEven = isMapEven;
		m_isWaitEven = isWaitEven;

		m_transSelectBlock.localPosition = isMapEven ? BaseData.map_even_position : BaseData.map_odd_position;
		m_transShadowBlock.localPosition = isMapEven ? BaseData.map_even_position : BaseData.map_odd_position;
		// The put and wait parents start at x = -1200, the same x the start effects tween from.
		m_transPutBlock.localPosition = new Vector3 (-1200, 0f, 0f);
		m_transWaitBlock.localPosition = new Vector3 (-1200, 0f, 0f);
	}

	/// <summary>
	/// Any block still SELECTED, such as one mid-drag, is sent back to its wait cell. The shadow at
	/// the same list position is hidden, which matches because both lists come from the same array
	/// order.
	/// </summary>
	public void ApplicationFocus ()
	{
		int imax = m_listBlocks.Count;
		for (int i = 0; i < imax; ++i) {
			if (m_listBlocks [i].m_blockState == BLOCK_STATE.SELECTED) {
				PutBlockToWait (m_listBlocks [i].GetBlockIndex);
				HideShadowBlock (m_listShadowBlocks [i]);				
			}
		}
	}

	//처음 게임 시작시 이펙트
	public void ShowStartEffectClearBlock ()
	{
		// The put parent tweens from (-1200, mapY) to the map origin. The completion snaps it
		// exactly onto the target.
		Vector3 vecMapPosition = m_isMapEven ? BaseData.map_even_position : BaseData.map_odd_position;
		Vector3 vecFrom = new Vector3 (-1200f, vecMapPosition.y, 0f);
		m_twpPutBlock.m_from = vecFrom;
		m_twpPutBlock.m_to = vecMapPosition;
		m_twpPutBlock.Play ();
		m_twpPutBlock.m_action_complete = delegate {
			m_transPutBlock.localPosition = vecMapPosition;
		};
	}

	public void ShowStartEffect ()
	{
		// Same slide-in as the put parent, but for the wait parent, using the wait-area origin
		// constants.
		Vector3 vecWaitPosition = m_isWaitEven ? BaseData.wait_even_position : BaseData.wait_odd_position;
		Vector3 vecFrom = new Vector3 (-1200f, vecWaitPosition.y, 0f);
		m_twpWaitBlock.m_from = vecFrom;
		m_twpWaitBlock.m_to = vecWaitPosition;
		m_twpWaitBlock.Play ();
		m_twpWaitBlock.m_action_complete = delegate {
			m_transWaitBlock.localPosition = vecWaitPosition;
		};
	}

	/// <summary>
	/// Runs as a coroutine with 0.2 s between blocks, so ten blocks take 2 s. SetAsLastSibling
	/// draws each block above its siblings during its effect.
	/// </summary>
	public IEnumerator StartEndGameEffect ()
	{
		int imax = m_listBlocks.Count;
		for (int i = 0; i < imax; ++i) {
			m_listBlocks [i].transform.SetAsLastSibling ();
			m_listBlocks [i].EndEffectAction ();

			EffectManager.Instance.ShowNoteEffect (m_listBlocks [i].transform.position);
			SoundManager.Instance.PlayEffectSound (SoundManager.SOUND_EFFECT_TYPE.BLOCK_CLEAR_EFFECT);
			yield return new WaitForSeconds (0.2f);
		}
	}

	/// <summary>
	/// Turns on the no-input effect for the one normal block with this index.
	/// </summary>
	public void SetEnableNoInputEffect (int blockIndex)
	{
		GameBlock block = GetBlockByIndex (blockIndex);
		block.SetNoInputEffect (true);
	}

	public void SetDisableNoInputEffect ()
	{
		int imax = m_listBlocks.Count;
		for (int i = 0; i < imax; ++i) {
			m_listBlocks [i].SetNoInputEffect (false);
		}
	}
	#endregion

	//일반 블럭 
	//========================================================================
	#region BLOCK
	private void CreateBlock (TableBlock[] blockDatas)
	{
		// Each block's wait position is its wait cell times the tile size; for example, waitX = 2
		// gives x = 2 * map_tile_size_x.
		int imax = blockDatas.Length;
		for (int i = 0; i < imax; ++i) {
			GameBlock block = GameBlockPoolManager.Instance.Pop ();
			block.transform.SetParent (m_transWaitBlock);
			block.transform.localScale = Vector3.one;
			block.transform.localEulerAngles = Vector3.zero;
			block.transform.localPosition = new Vector3 (BaseData.map_tile_size_x * blockDatas [i].waitX, BaseData.map_tile_size_y * blockDatas [i].waitY, 0f);			
			block.SetEvent (CallBackSelectBlock, CallBackDragBlock, CallBackEndDragBlock);
			block.SetBlockData (blockDatas [i], GameBlock.BLOCK_TYPE.NORMAL);
			block.SetNoInputEffect (false);

			m_listBlocks.Add (block);
		}

		// Clears the no-input effect on every normal block created so far.
		SetDisableNoInputEffect ();
	}

	/// <summary>
	/// Blocks return to the pool, and the list is cleared so no stale references remain.
	/// </summary>
	private void RemoveBlock ()
	{
		int imax = m_listBlocks.Count;
		for (int i = 0; i < imax; ++i) {
			GameBlockPoolManager.Instance.Push (m_listBlocks [i]);
		}
		m_listBlocks.Clear ();
	} 

	private void CallBackSelectBlock (int blockIndex, GameBlock block, Vector3 position, Vector3 centerPosition)
	{
		// Touches count only while the game is PLAYING or showing all hints.
		if (Singleton<DataManager>.Instance.ingame.gameState != INGAME_STATE.PLAYING
		    && Singleton<DataManager>.Instance.ingame.gameState != INGAME_STATE.ALL_HINT_EFFECT)
			return;

		// Blocks in RESET_BLOCK state ignore selection.
		if (block.m_blockState == BLOCK_STATE.RESET_BLOCK)
			return;

		// Reparenting under the select layer comes first, so CalculatePosition works in map-local
		// coordinates.
		SetSelectBlock (block);

		int x;
		int y;
		CalculatePosition (block, position, centerPosition, out x, out y);

		if (m_actionSelectBlock != null)
			m_actionSelectBlock.Invoke (blockIndex, x, y);
	}

	private void CallBackDragBlock (int blockIndex, GameBlock block, Vector3 position, Vector3 centerPosition)
	{
		if (Singleton<DataManager>.Instance.ingame.gameState != INGAME_STATE.PLAYING
			&& Singleton<DataManager>.Instance.ingame.gameState != INGAME_STATE.ALL_HINT_EFFECT)
			return;
		// Drag and end-drag are honoured only for the block that was selected.
		if (block.m_blockState != BLOCK_STATE.SELECTED)
			return;

		int posiX;
		int posiY;
		CalculatePosition (block, position, centerPosition, out posiX, out posiY);

		if (m_actionDragBlock != null)
			m_actionDragBlock.Invoke (blockIndex, posiX, posiY);
	}

	private void CallBackEndDragBlock (int blockIndex, GameBlock block, Vector3 position, Vector3 centerPosition)
	{
		if (Singleton<DataManager>.Instance.ingame.gameState != INGAME_STATE.PLAYING
			&& Singleton<DataManager>.Instance.ingame.gameState != INGAME_STATE.ALL_HINT_EFFECT)
			return;
		if (block.m_blockState != BLOCK_STATE.SELECTED)
			return;

		int posiX;
		int posiY;
		CalculatePosition (block, position, centerPosition, out posiX, out posiY);

		if (m_actionEndDragBlock != null)
			m_actionEndDragBlock.Invoke (blockIndex, posiX, posiY);
	}

	/// <summary>
	/// Moves the block itself: the touch point becomes its local position, it is offset by the
	/// centre and lifted 150 units, and then it is rounded to a cell. With a hypothetical tile
	/// width of 100, local x = 250 gives 2.5, which Mathf.RoundToInt rounds to the even value 2.
	/// </summary>
	private void CalculatePosition (GameBlock block, Vector3 position, Vector3 centerPosition, out int x, out int y)
	{
		GetWorldToLocalPotion (block.transform, position);
		SetSelectBlockPosition (block.transform, centerPosition);
		Vector3 v3 = block.transform.localPosition;
		x = Mathf.RoundToInt (v3.x / BaseData.map_tile_size_x);
		y = Mathf.RoundToInt (v3.y / BaseData.map_tile_size_y);
	}

	private Vector3 GetWorldToLocalPotion (Transform target, Vector3 world_position)
	{
		// Setting the world position and reading back localPosition converts the point into the
		// parent's space. Z is zeroed so the block stays on the UI plane.
		target.position = world_position;
		Vector3 vec_localPosition = target.localPosition;
		vec_localPosition.z = 0f;
		target.localPosition = vec_localPosition;
		return vec_localPosition;
	}

	private void SetSelectBlockPosition (Transform target, Vector3 vecCenter)
	{
		Vector3 vec_localPosition = target.localPosition;
		vec_localPosition -= vecCenter;
		// Lifts the block 150 units above the touch point.
		vec_localPosition.y += 150f;
		target.localPosition = vec_localPosition;
	}

	private void SetSelectBlock (GameBlock block)
	{
		block.SetSelectBlock (m_transSelectBlock);
	}

	/// <summary>
	/// Converts grid cells to local units, hides this block's shadow, and hands the block to the
	/// put parent at that spot.
	/// </summary>
	public void PutBlockToMap (int index, int posiX, int posiY)
	{
		GameBlock block = GetBlockByIndex (index);
		float valuePosiX = posiX * BaseData.map_tile_size_x;
		float valuePosiY = posiY * BaseData.map_tile_size_y;
		HideShadowBlock (index);
		block.SetPutBlock (m_transPutBlock, new Vector3 (valuePosiX, valuePosiY, 0f));
	}

	/// <summary>
	/// The target comes from the block's own waitX and waitY data, so a block always returns to the
	/// cell it started in.
	/// </summary>
	public void PutBlockToWait (int blockIndex)
	{
		GameBlock block = GetBlockByIndex (blockIndex);
		HideShadowBlock (blockIndex);

		Vector3 v3 = new Vector3 (block.GetblockData.waitX * BaseData.map_tile_size_x, block.GetblockData.waitY * BaseData.map_tile_size_y, 0f);
		block.SetWaitBlock (m_transWaitBlock, v3);
	}
	#endregion

	//쉐도우 블럭
	//========================================================================
	#region SHADOW_BLOCK
	private void CreateShadowBlock (TableBlock[] blockDatas)
	{
		// Shadows use the same callbacks as normal blocks and stay inactive until ShowShadowBlock.
		int imax = blockDatas.Length;
		for (int i = 0; i < imax; ++i) {
			GameBlock block = GameBlockPoolManager.Instance.Pop ();
			block.transform.SetParent (m_transShadowBlock);
			block.transform.localScale = Vector3.one;
			block.transform.localEulerAngles = Vector3.zero;
			block.transform.localPosition = Vector3.zero;		
			block.SetEvent (CallBackSelectBlock, CallBackDragBlock, CallBackEndDragBlock);
			block.SetBlockData (blockDatas [i], GameBlock.BLOCK_TYPE.SHADOW_ALPHA);
			block.SetNoInputEffect (false);
			block.gameObject.SetActive (false);

			m_listShadowBlocks.Add (block);
		}

		SetDisableNoInputEffect ();
	}

	private void RemoveShadowBlock ()
	{
		int imax = m_listShadowBlocks.Count;
		for (int i = 0; i < imax; ++i) {
			GameBlockPoolManager.Instance.Push (m_listShadowBlocks [i]);
		}
		m_listShadowBlocks.Clear ();
	}	

	/// <summary>
	/// Activates the shadow and places it at the given cell times the tile size.
	/// </summary>
	public void ShowShadowBlock (int block_index, int posi_x, int posi_y)
	{
		GameBlock shadowBlock = GetShadowByIndex (block_index);
		shadowBlock.gameObject.SetActive (true);

		float ani_posi_x = BaseData.map_tile_size_x * posi_x;
		float ani_posi_y = BaseData.map_tile_size_y * posi_y;
		shadowBlock.transform.localPosition = new Vector3 (ani_posi_x, ani_posi_y, 0);
	}

	public void HideShadowBlock (int block_index)
	{
		GameBlock shadowBlock = GetShadowByIndex (block_index);
		HideShadowBlock (shadowBlock);
	}

	private void HideShadowBlock (GameBlock shadow_block)
	{
		shadow_block.gameObject.SetActive (false);
	}

	/// <summary>
	/// Linear search that returns the first match, or null when no shadow has this index.
	/// </summary>
	private GameBlock GetShadowByIndex (int index)
	{
		GameBlock shadowBlock = null;
		int imax = m_listShadowBlocks.Count;
		for (int i = 0; i < imax; ++i) {
			if (m_listShadowBlocks [i].GetBlockIndex == index) {
				shadowBlock = m_listShadowBlocks [i];
				break;
			}
		}
		return shadowBlock;
	}
	#endregion

	//힌트 블럭
	//========================================================================
	#region HINT_BLOCK
	private void CreateHintBlock (TableBlock[] blockDatas)
	{
		// Hint blocks get no event callbacks here and start inactive.
		int imax = blockDatas.Length;
		for (int i = 0; i < imax; ++i) {
			GameBlock block = GameBlockPoolManager.Instance.Pop ();
			block.transform.SetParent (m_transHintBlock);
			block.transform.localScale = Vector3.one;
			block.transform.localEulerAngles = Vector3.zero;
			block.transform.localPosition = Vector3.zero;		
			block.SetBlockData (blockDatas [i], GameBlock.BLOCK_TYPE.HINT);
			block.gameObject.SetActive (false);
			block.SetNoInputEffect (false);

			m_listHintBlocks.Add (block);
		}
	}

	private void RemoveHintBlock ()
	{
		int imax = m_listHintBlocks.Count;
		for (int i = 0; i < imax; ++i) {
			GameBlockPoolManager.Instance.Push (m_listHintBlocks [i]);
		}
		m_listHintBlocks.Clear ();
	}

	public void ShowHintBlock (int blockIndex, bool playSound = true)
	{
		GameBlock hintBlock = GetHintBlockByIndex (blockIndex);

		StartHintEffect (hintBlock, playSound);
	}

	/// <summary>
	/// The hint is shown under the select layer at its solution cell (putX, putY). When its effect
	/// calls back, it moves back under the hint parent.
	/// </summary>
	private void StartHintEffect (GameBlock hintBlock, bool playSound)
	{
		if (playSound)
			SoundManager.Instance.PlayEffectSound (SoundManager.SOUND_EFFECT_TYPE.HINT_USE);

		hintBlock.gameObject.SetActive (true);
		hintBlock.transform.SetParent (m_transSelectBlock);
		Vector3 v3 = new Vector3 (hintBlock.GetblockData.putX * BaseData.map_tile_size_x, hintBlock.GetblockData.putY * BaseData.map_tile_size_y, 0f);
		hintBlock.transform.localPosition = v3;

		hintBlock.ShowHintEffect (delegate {
			hintBlock.transform.SetParent (m_transHintBlock);
		});
	}

	/// <summary>
	/// Any earlier run is stopped first. On completion the caller's action runs, then the shown
	/// hint blocks are hidden.
	/// </summary>
	public void StartShowAllHint (List<int> listIndex, UnityAction complete)
	{
		if (m_coroutineEffectAllHint != null)
			StopCoroutine (m_coroutineEffectAllHint);

		m_coroutineEffectAllHint = StartCoroutine (ShowAllHint (listIndex, delegate {
			if (complete != null)
				complete.Invoke ();
			HideShowAllHintBlocks (listIndex);
		}));
	}

	/// <summary>
	/// Does nothing when no all-hint run is active; otherwise stops the coroutine and closes the
	/// countdown popup.
	/// </summary>
	public void StopShowAllHint ()
	{
		if (m_coroutineEffectAllHint == null)
			return;
		
		StopCoroutine (m_coroutineEffectAllHint);
		m_coroutineEffectAllHint = null;

		UIManager.Instance.ClosePopup<PopupCountAllHint> ();
	}

	/// <summary>
	/// The hints appear 0.3 s apart, followed by a five-step countdown of one second each. With
	/// four hints the run lasts 1.2 + 5 = 6.2 s.
	/// </summary>
	private IEnumerator ShowAllHint (List<int> listIndex, UnityAction complete)
	{
		WaitForSeconds wfs = new WaitForSeconds(0.3f);
		WaitForSeconds wfsOne = new WaitForSeconds (1f);
		int count = listIndex.Count;
		for (int i = 0; i < count; ++i) {
			ShowHintBlock (listIndex [i]);		
			yield return wfs;
		}

		UIManager.Instance.OpenPopupNotBack<PopupCountAllHint> ();
		Singleton<DataManager>.Instance.ingame.SetAllHintWaitCount (5);
		yield return wfsOne;
		Singleton<DataManager>.Instance.ingame.SetAllHintWaitCount (4);
		yield return wfsOne;
		Singleton<DataManager>.Instance.ingame.SetAllHintWaitCount (3);
		yield return wfsOne;
		Singleton<DataManager>.Instance.ingame.SetAllHintWaitCount (2);
		// At count 2, the hint alpha speed rises to 3 for the last two seconds.
		for (int i = 0, imax = listIndex.Count; i < imax; ++i) {
			ChangeHintAlphaSpeed (listIndex[i], 3f);
		}
		yield return wfsOne;
		Singleton<DataManager>.Instance.ingame.SetAllHintWaitCount (1);
		yield return wfsOne;

		UIManager.Instance.ClosePopup<PopupCountAllHint> ();
		if (complete != null)
			complete.Invoke ();
		
		// After completion the alpha speed returns to 1 so later single hints behave normally.
		for (int i = 0, imax = listIndex.Count; i < imax; ++i) {
			ChangeHintAlphaSpeed (listIndex [i], 1f);
		}
		// Clears the handle so StopShowAllHint treats the run as finished.
		m_coroutineEffectAllHint = null;
	}

	private void HideShowAllHintBlocks (List<int> listIndex)
	{
		for (int i = 0, imax = listIndex.Count; i < imax; ++i) {
			HideHintBlock (listIndex [i]);
		}
	}

	private void HideHintBlock (int blockIndex)
	{
		GameBlock hintBlock = GetHintBlockByIndex (blockIndex);
		hintBlock.gameObject.SetActive (false);
	}

	private void ChangeHintAlphaSpeed (int blockIndex, float speed)
	{
		GameBlock hintBlock = GetHintBlockByIndex (blockIndex);
		hintBlock.ChangeHintAlphaSpeed (speed);
	}

	#endregion

	/// <summary>
	/// Linear search over normal blocks that returns the first with this index, or null.
	/// </summary>
	public GameBlock GetBlockByIndex (int index)
	{
		GameBlock block = null;
		int imax = m_listBlocks.Count;
		for (int i = 0; i < imax; ++i) {
			if (m_listBlocks [i].GetBlockIndex == index) {
				block = m_listBlocks [i];
				break;
			}
		}
		return block;
	}

	public GameBlock GetHintBlockByIndex (int index)
	{
		GameBlock block = null;
		int imax = m_listHintBlocks.Count;
		for (int i = 0; i < imax; ++i) {
			if (m_listHintBlocks [i].GetBlockIndex == index) {
				block = m_listHintBlocks [i];
				break;
			}
		}
		return block;
	}
}
