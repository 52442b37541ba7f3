/*
 * Holds one puzzle block's runtime state: its table definition, its waiting, selected or placed
 * state, its map origin and a hint-shown flag.
 */
using UnityEngine;

public class BlockData{

    public TableBlock m_tableBlock;
    public BLOCK_STATE m_state;

    public int m_putPosiX;
    public int m_putPosiY;
    public ROTATE rotate;

    public bool m_isShowHint;

    public BlockData() { }
    public BlockData(TableBlock tableBlock)
    {
        m_tableBlock = tableBlock;
        m_state = BLOCK_STATE.PUT_WAIT;
        m_isShowHint = false;
    }
}
