/*
 * Runs a two-step guided placement for blocks 1 and 2. It takes over their select, drag and
 * end-drag callbacks and lets only the current block respond. A drop is accepted only on the exact
 * grid cell given by the block's table putX, putY. Start sets the tutorial flag, parks both blocks
 * under the wait transform and shows the hint and hand guide for block 1. A correct drop of block
 * 1 moves on to block 2; a correct drop of block 2 ends the tutorial, records completion in
 * PlayerPrefs and destroys this object. A wrong drop sends the block back to its wait slot.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Tutorial : MonoBehaviour
{
    /// <summary>
    /// Parents for the three placements a block moves through: waiting, held while dragged, and
    /// placed on the map.
    /// </summary>
    public Transform m_transWait;
    public Transform m_transSelect;
    public Transform m_transPut;
    public Transform m_transHighlightBlock;

    /// <summary>
    /// One hand guide per tutorial block, indexed by m_currentBlockIndex - 1; Init hides indices 0
    /// and 1, so at least two entries are needed.
    /// </summary>
    public GameObject[] m_arrayHandGuides;

    private GameObject[] m_arrayTutorialHighLightBlock;
    
    /// <summary>
    /// The select and drag listeners, set through SetBlockInputAction, receive the block index and
    /// the rounded grid cell x, y.
    /// </summary>
    private UnityAction<int, int, int> m_actionSelectBlock;
    private UnityAction<int, int, int> m_actionDragBlock;
    private UnityAction<int, int, int> m_actionEndDragBlock;
    private List<TutorialTile> m_listHighLightTile = new List<TutorialTile>();

    /// <summary>
    /// 1-based index of the block the player must place now; only 1 and 2 are used, and 2 is the
    /// final step.
    /// </summary>
    private int m_currentBlockIndex = 1;

    void Start()
    {
        Init();
        StartTutorial();
    }

    private void Init()
    {
        // Cleared again in EndTutorial.
        Singleton<DataManager>.Instance.isTutorial = true;

        GameBlock block_1 = MonoSingleTon<GameManager>.Instance.m_blockManager.GetBlockByIndex(1);
        GameBlock block_2 = MonoSingleTon<GameManager>.Instance.m_blockManager.GetBlockByIndex(2);

        // From here on the three callbacks below receive this block's select, drag and end-drag
        // input.
        block_1.SetEvent(CallBackSelectBlock, CallBackDragBlock, CallBackEndDragBlock);
        block_2.SetEvent(CallBackSelectBlock, CallBackDragBlock, CallBackEndDragBlock);

        // Both blocks start in the wait area, the same parent PutBlockToWait uses when a drop
        // fails.
        block_1.transform.SetParent(m_transWait);
        block_2.transform.SetParent(m_transWait);

        SetActiveHandGuide(0, false);
        SetActiveHandGuide(1, false);
    }

    private void Release()
    {
        for (int i = 0, max = m_listHighLightTile.Count; i < max; i++)
        {
            MonoSingleTon<GameBlockTilePoolManager>.Instance.PushTutorialTile(m_listHighLightTile[i]);
        }
        m_listHighLightTile.Clear();
    }

    private void CreateHighLightTile()
    {
        m_arrayTutorialHighLightBlock = new GameObject[m_arrayHandGuides.Length];
        for (int i = 0, max = m_arrayTutorialHighLightBlock.Length; i < max; i++)
        {
            TableBlock tableBlock = MonoSingleTon<GameManager>.Instance.m_blockManager.GetBlockByIndex(i + 1).GetblockData;
            GameObject go_highLightBlock = new GameObject(string.Format("obj_highLight00{0}", i + 1));
            go_highLightBlock.transform.SetParent(m_transHighlightBlock);
            go_highLightBlock.transform.localPosition = new Vector3(tableBlock.putX * BaseData.map_tile_size_x, tableBlock.putY * BaseData.map_tile_size_y, 0);
            go_highLightBlock.transform.localEulerAngles = Vector3.zero;
            go_highLightBlock.transform.localScale = Vector3.one;

            for (int j = 0, max_j = tableBlock.tiles.Length; j < max_j; j++)
            {
                TutorialTile tutorialTile = MonoSingleTon<GameBlockTilePoolManager>.Instance.PopTutorialTile();
                tutorialTile.transform.SetParent(go_highLightBlock.transform);
                tutorialTile.transform.localPosition = new Vector3(tableBlock.tiles[j].x * BaseData.map_tile_size_x, tableBlock.tiles[j].y * BaseData.map_tile_size_y, 0);
                tutorialTile.transform.localEulerAngles = Vector3.zero;
                tutorialTile.transform.localScale = Vector3.one;

                m_listHighLightTile.Add(tutorialTile);
            }
            
            m_arrayTutorialHighLightBlock[i] = go_highLightBlock;
            go_highLightBlock.SetActive(false);
        }
    }

    /// <summary>
    /// Called from Start and again after block 1 is placed, so it always shows the hint and guide
    /// for the current index.
    /// </summary>
    private void StartTutorial()
    {
        ShowHintBlock();
        SetActiveHandGuide(m_currentBlockIndex - 1, true);
    }

    private void SetActiveHandGuide(int index, bool isShow)
    {
        m_arrayHandGuides[index].SetActive(isShow);
    }

    private void SetActiveHighlightBlock(int index, bool isShow)
    {
        m_arrayTutorialHighLightBlock[index].SetActive(isShow);
    }

    public void SetBlockInputAction(UnityAction<int, int, int> actionSelectBlock, UnityAction<int, int, int> actionDragBlock)
    {
        m_actionSelectBlock = actionSelectBlock;
        m_actionDragBlock = actionDragBlock;
    }
    
    /// <summary>
    /// Ignores input for the other block, input outside PLAYING or ALL_HINT_EFFECT, and blocks in
    /// RESET_BLOCK state. Otherwise it hides the guide, hands the block to m_transSelect and
    /// reports its grid cell.
    /// </summary>
    private void CallBackSelectBlock(int blockIndex, GameBlock block, Vector3 position, Vector3 centerPosition)
    {
        if (blockIndex != m_currentBlockIndex)
        {
            return;
        }

        if(Singleton<DataManager>.Instance.ingame.gameState != INGAME_STATE.PLAYING
            && Singleton<DataManager>.Instance.ingame.gameState != INGAME_STATE.ALL_HINT_EFFECT)
        {
            return;
        }

        if (block.m_blockState == BLOCK_STATE.RESET_BLOCK)
        {
            return;
        }

        SetActiveHandGuide(m_currentBlockIndex - 1, false);
        SetSelectBlock(block);

        int posiX;
        int posiY;
        CalculatePosition(block, position, centerPosition, out posiX, out posiY);

        if (m_actionSelectBlock != null)
        {
            m_actionSelectBlock(blockIndex, posiX, posiY);
        }
    }

    private void CallBackDragBlock(int blockIndex, GameBlock block, Vector3 position, Vector3 centerPosition)
    {
        if (blockIndex != m_currentBlockIndex)
        {
            return;
        }

        if (Singleton<DataManager>.Instance.ingame.gameState != INGAME_STATE.PLAYING
            && Singleton<DataManager>.Instance.ingame.gameState != INGAME_STATE.ALL_HINT_EFFECT)
        {
            return;
        }

        // Only a block in SELECTED state is moved and reported while dragging.
        if (block.m_blockState != BLOCK_STATE.SELECTED)
        {
            return;
        }

        int posiX;
        int posiY;
        CalculatePosition(block, position, centerPosition, out posiX, out posiY);

        if (m_actionDragBlock != null)
        {
            m_actionDragBlock(blockIndex, posiX, posiY);
        }
    }

    private void CallBackEndDragBlock(int blockIndex, GameBlock block, Vector3 position, Vector3 centerPosition)
    {
        if (blockIndex != m_currentBlockIndex)
        {
            return;
        }

        if (Singleton<DataManager>.Instance.ingame.gameState != INGAME_STATE.PLAYING
            && Singleton<DataManager>.Instance.ingame.gameState != INGAME_STATE.ALL_HINT_EFFECT)
        {
            return;
        }

        if (block.m_blockState != BLOCK_STATE.SELECTED)
        {
            return;
        }

        int posiX;
        int posiY;
        CalculatePosition(block, position, centerPosition, out posiX, out posiY);

        // Success needs an exact match on both axes with the table's putX, putY; the only
        // tolerance is the rounding in CalculatePosition.
        if (posiX != block.GetblockData.putX
            || posiY != block.GetblockData.putY)
        {
            posiX = -10;
        }

        if (posiX == block.GetblockData.putX
            && posiY == block.GetblockData.putY)
        {
            SoundManager.Instance.PlayEffectSound(SoundManager.SOUND_EFFECT_TYPE.BLOCK_PUT_MAP);
            // The FantasyManager is told about the placement first, and then the block snaps onto
            // m_transPut at the tile-scaled cell.
            MonoSingleTon<GameManager>.Instance.GetFantasyManager.PutBlockToMap(blockIndex, posiX, posiY);
            PutBlockToMap(block, posiX, posiY);

            if(m_currentBlockIndex == 2)
            {
                EndTutorial();
                MonoSingleTon<GameManager>.Instance.CheckEndGame();
            }
            else
            {
                m_currentBlockIndex++;
                // Index 0 is block 1's guide, hidden here before StartTutorial shows guide 1 for
                // block 2.
                SetActiveHandGuide(0, false);
                StartTutorial();
            }
        }
        else
        {
            SoundManager.Instance.PlayEffectSound(SoundManager.SOUND_EFFECT_TYPE.BLOCK_PUT_FAIL);
            MonoSingleTon<GameManager>.Instance.GetFantasyManager.PuBlockToWait(blockIndex);
            PutBlockToWait(block);

            // Shows the current block's guide again so the player can retry the same block.
            SetActiveHandGuide(m_currentBlockIndex - 1, true);
        }
    }

    /// <summary>
    /// Moves the block under the pointer, applies the centre offset and the 150-unit lift, then
    /// divides its local position by the tile size and rounds. For example, with a tile width of
    /// 100, a local x of 260 gives 2.6 and cell 3. Mathf.RoundToInt sends halves to the even
    /// integer, so 250 gives 2.
    /// </summary>
    private void CalculatePosition(GameBlock block, Vector3 position, Vector3 centerPosition, out int x, out int y)
    {
        Vector3 world_to_local_position = GetWorldToLocalPotion(block.transform, position);
        SetSelectBlockPosition(block.transform, centerPosition);

        Vector3 local_position = block.transform.localPosition;
        x = Mathf.RoundToInt(local_position.x / BaseData.map_tile_size_x);
        y = Mathf.RoundToInt(local_position.y / BaseData.map_tile_size_y);
    }

    /// <summary>
    /// The cell is read after this shift, so the 150-unit upward lift changes which row a drop
    /// lands in.
    /// </summary>
    private void SetSelectBlockPosition(Transform target, Vector3 vec_center)
    {
        Vector3 pos = target.localPosition;
        pos -= vec_center;
        pos.y += 150.0f;
        target.localPosition = pos;
    }

    private void SetSelectBlock(GameBlock block)
    {
        block.SetSelectBlock(m_transSelect);
    }

    /// <summary>
    /// The transform itself is moved, not only the returned value. The z of the local position is
    /// zeroed so the block stays on its parent's plane.
    /// </summary>
    private Vector3 GetWorldToLocalPotion(Transform target, Vector3 world_position)
    {
        target.position = world_position;
        Vector3 local_position = target.localPosition;
        local_position.z = 0;
        target.localPosition = local_position;

        return local_position;
    }

    /// <summary>
    /// Converts the grid cell to local units, so cell (2, 3) becomes (2 * tile width, 3 * tile
    /// height).
    /// </summary>
    private void PutBlockToMap(GameBlock block, int posiX, int posiY)
    {
        float x = (posiX * BaseData.map_tile_size_x);
        float y = (posiY * BaseData.map_tile_size_y);

        MonoSingleTon<GameManager>.Instance.m_blockManager.HideShadowBlock(block.GetBlockIndex);
        
        block.SetPutBlock(m_transPut, new Vector3(x, y, 0));
    }

    /// <summary>
    /// The wait slot comes from the table's waitX, waitY, scaled by the tile size.
    /// </summary>
    public void PutBlockToWait(GameBlock block)
    {
        MonoSingleTon<GameManager>.Instance.m_blockManager.HideShadowBlock(block.GetBlockIndex);

        Vector3 position = new Vector3(block.GetblockData.waitX * BaseData.map_tile_size_x, block.GetblockData.waitY * BaseData.map_tile_size_y, 0);
        block.SetWaitBlock(m_transWait, position);
    }

    /// <summary>
    /// Reparents both blocks to the block manager's put parent, then destroys this tutorial object.
    /// </summary>
    private void EndTutorial()
    {
        Singleton<DataManager>.Instance.isTutorial = false;

        GameBlock block_1 = MonoSingleTon<GameManager>.Instance.m_blockManager.GetBlockByIndex(1);
        GameBlock block_2 = MonoSingleTon<GameManager>.Instance.m_blockManager.GetBlockByIndex(2);

        block_1.transform.SetParent(MonoSingleTon<GameManager>.Instance.m_blockManager.GetPutBlockTransform);
        block_2.transform.SetParent(MonoSingleTon<GameManager>.Instance.m_blockManager.GetPutBlockTransform);
        
        // Completion is stored only for stage index 1 or 2; any other stage writes nothing.
        if (Singleton<DataManager>.Instance.stage.m_selectStageData.index == 1)
        {
            PlayerPrefs.SetInt(DataManager.KEY_CLEAR_TUTORIAL_FIRST, 1);
        }
        else if (Singleton<DataManager>.Instance.stage.m_selectStageData.index == 2)
        {
            PlayerPrefs.SetInt(DataManager.KEY_CLEAR_TUTORIAL_SECOND, 1);
        }

        Destroy(gameObject);
    }

    private void ShowHintBlock()
    {
        MonoSingleTon<GameManager>.Instance.m_blockManager.ShowHintBlock(m_currentBlockIndex, false);
    }
}
