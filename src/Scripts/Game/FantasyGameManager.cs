/*
 * Acts as the front end for game logic: it turns block indexes into BlockData and keeps block
 * states and the map's covered tiles in step. Init must run before SetStageData, because it
 * creates both managers and the map grid. Placing a block updates the map before the block state.
 * Selecting a placed block frees its tiles before its stored position is reset.
 */
using UnityEngine;
using System.Collections.Generic;

public class FantasyGameManager {

    FantasyBlockManager m_blockManager;
    FantasyMapManager m_mapManager;

	public void Init ()
    {
        m_blockManager = new FantasyBlockManager();
        m_mapManager = new FantasyMapManager();

        m_blockManager.Init();
        m_mapManager.Init();
    }

    public void SetStageData(TableStage stageData)
    {
        m_blockManager.SetBlockData(stageData.blocks);
        m_mapManager.SetMapData(stageData.maps);
    }

    /// <summary>
    /// Restores saved placements. Each table block with a non-negative putX is placed at (putX,
    /// putY) through PutBlockToMap, so its map tiles are marked too, and the other blocks stay
    /// waiting.
    /// </summary>
    public void SetSaveResultBlock(TableStage stageData)
    {
        for(int i = 0, count = stageData.blocks.Length; i < count; i++)
        {
            if(stageData.blocks[i].putX < 0)
            {
                continue;
            }
            PutBlockToMap(stageData.blocks[i].index, stageData.blocks[i].putX, stageData.blocks[i].putY);
        }
    }

    public bool IsEnablePutBlock(int blockIndex, int posiX, int posiY)
    {
        BlockData blockData = m_blockManager.GetBlockDataByIndex(blockIndex);
        return m_mapManager.IsEnablePutBlock(blockData, posiX, posiY);
    }

    public void PutBlockToMap(int blockIndex, int posiX, int posiY)
    {
        BlockData blockData = m_blockManager.GetBlockDataByIndex(blockIndex);
        // PutBlock covers tiles without checking them, so the caller is expected to have passed
        // IsEnablePutBlock first.
        m_mapManager.PutBlock(blockData, posiX, posiY);
        m_blockManager.PutBlockToMap(blockData, posiX, posiY);
    }

    public void SelectBlock(int blockIndex)
    {
        BlockData blockData = m_blockManager.GetBlockDataByIndex(blockIndex);
        // Tiles are freed only for a block that sits on the map. This must happen before
        // SelectBlock sets the position to -1, because RemoveBlock reads the stored origin.
        if(blockData.m_state == BLOCK_STATE.PUT_MAP)
        {
            m_mapManager.RemoveBlock(blockData);
        }
        m_blockManager.SelectBlock(blockData);
    }
    public void PuBlockToWait(int blockIndex)
    {
        m_blockManager.PuBlockToWait(blockIndex);
    }

    public bool IsEndGame()
    {
        return m_mapManager.IsEndGame();
    }

    public int GetShowHintBlockIndex()
    {
        return m_blockManager.GetShowHintBlockIndex();
    }

    public List<int> GetShowAllHintBlockIndex()
    {
        return m_blockManager.GetShowAllHintBlockIndex();
    }

    // for test
    public int GetAnyWaitBlockIndex()
    {
        // Random.Range with int arguments excludes the upper bound, so the result is a valid list
        // position. With no waiting blocks the method returns -1.
        List<int> list_indexs = m_blockManager.GetWaitBlockIndexs();
        if(list_indexs.Count == 0)
        {
            return -1;
        }

        return list_indexs[Random.Range(0, list_indexs.Count)];
    }

}
