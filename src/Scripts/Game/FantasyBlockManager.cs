/*
 * Keeps one BlockData per table block of the current stage and moves each between the waiting,
 * selected and placed states. Blocks are found by the table block's index field, not by list
 * position, so callers always address them by that index. The hint queries look only at waiting
 * blocks whose table entry has a non-negative putX. The single-hint query marks the block it
 * returns, while the list query leaves every flag unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

public class FantasyBlockManager {

    List<BlockData> m_list_blocks = new List<BlockData>();
    
	public void Init()
    {

    }

    /// <summary>
    /// This is a linear search on the table index. It returns null when nothing matches, for
    /// example before SetBlockData has run or for an unknown index.
    /// </summary>
    public BlockData GetBlockDataByIndex(int index)
    {
        for(int i = 0, count = m_list_blocks.Count; i < count; ++i)
        {
            if(m_list_blocks[i].m_tableBlock.index == index)
            {
                return m_list_blocks[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Replaces all blocks with new ones in the PUT_WAIT state, one per table entry, so placements
    /// and hint flags from the previous stage are dropped.
    /// </summary>
    public void SetBlockData(TableBlock[] arrayTableBlocks)
    {
        m_list_blocks.Clear();
        for (int i = 0, count = arrayTableBlocks.Length; i < count; ++i)
        {
            m_list_blocks.Add(new BlockData(arrayTableBlocks[i]));
        }
    }
    /// <summary>
    /// Marks every block as placed and changes nothing else: positions and map tiles stay as they
    /// were.
    /// </summary>
    public void SetSaveResultBlock()
    {
        for (int i = 0, count = m_list_blocks.Count; i < count; ++i)
        {
            m_list_blocks[i].m_state = BLOCK_STATE.PUT_MAP;
        }
    }

    /// <summary>
    /// 블록을 대기상태에서 선택할 때
    /// </summary>
    public void SelectBlock(BlockData blockData)
    {
        // -1 means the block has no map position while it is being held.
        blockData.m_putPosiX = -1;
        blockData.m_putPosiY = -1;
        blockData.m_state = BLOCK_STATE.SELECTED;
    }

    /// <summary>
    /// 선택한 블럭을 맵에 놓을 때
    /// </summary>
    public void PutBlockToMap(BlockData blockData, int posiX, int posiY)
    {
        blockData.m_putPosiX = posiX;
        blockData.m_putPosiY = posiY;
        blockData.m_state = BLOCK_STATE.PUT_MAP;
    }

    /// <summary>
    /// 맵에 놓여있던 블럭을 대기상태로 이동
    /// </summary>
    public void PuBlockToWait(int blockIndex)
    {
        // Since the block is found by table index, an index that matches no block gives null here.
        BlockData blockData = GetBlockDataByIndex(blockIndex);
        blockData.m_putPosiX = -1;
        blockData.m_putPosiY = -1;
        blockData.m_state = BLOCK_STATE.PUT_WAIT;
    }


    public int GetShowHintBlockIndex()
    {
        for (int i = 0, count = m_list_blocks.Count; i < count; ++i)
        {
            // Returns the first waiting block, in list order, that has not been hinted and whose
            // putX is non-negative. Setting its flag makes each call move on to the next
            // candidate; the method returns -1 once none are left.
            if(m_list_blocks[i].m_state == BLOCK_STATE.PUT_WAIT && !m_list_blocks[i].m_isShowHint && m_list_blocks[i].m_tableBlock.putX >= 0)
            {
                m_list_blocks[i].m_isShowHint = true;
                return m_list_blocks[i].m_tableBlock.index;
            }
        }
        return -1;
    }

    public List<int> GetShowAllHintBlockIndex()
    {
        List<int> list_indexs = new List<int>();
        for(int i = 0, count = m_list_blocks.Count; i < count; ++i)
        {
            // Uses the same filter as GetShowHintBlockIndex but sets no flags, so calling it uses
            // up no hints.
            if (m_list_blocks[i].m_state == BLOCK_STATE.PUT_WAIT && !m_list_blocks[i].m_isShowHint && m_list_blocks[i].m_tableBlock.putX >= 0)
            {
                list_indexs.Add(m_list_blocks[i].m_tableBlock.index);
            }
        }
        return list_indexs;
    }

    // for test
    public List<int> GetWaitBlockIndexs()
    {
        List<int> list_indexs = new List<int>();
        for (int i = 0, count = m_list_blocks.Count; i < count; ++i)
        {
            // Every waiting block counts here, whether it has been hinted or not.
            if (m_list_blocks[i].m_state == BLOCK_STATE.PUT_WAIT)
            {
                list_indexs.Add(m_list_blocks[i].m_tableBlock.index);
            }
        }
        return list_indexs;
    }


}
