/*
 * Keeps a fixed 9 by 8 grid of tiles, indexed [x][y], that records which tiles accept blocks and
 * which are covered. SetMapData copies a stage layout into the grid and collects the enabled
 * tiles, and the game ends when all of them are covered. The placement check, PutBlock and
 * RemoveBlock each add the block's origin to every tile offset of the block.
 */
using UnityEngine;
using System.Collections.Generic;

public class FantasyMapManager {

    public MapTileData[][] m_arrayMap;
    /// <summary>
    /// These are the enabled tiles collected by SetMapData, and IsEndGame checks only them.
    /// </summary>
    List<MapTileData> m_list_enable_map = new List<MapTileData>();

    public void Init()
    {
        // The grid has 9 columns of 8 tiles. IsInsideMap hard-codes the same bounds, so the two
        // must change together.
        m_arrayMap = new MapTileData[9][];
        for (int i = 0, count = m_arrayMap.Length; i < count; i++)
        {
            m_arrayMap[i] = new MapTileData[8];
            for (int j = 0, jcount = m_arrayMap[i].Length; j < jcount; j++)
            {
                m_arrayMap[i][j] = new MapTileData();
            }
        }
    }

    /// <summary>
    /// 스테이지에 배정된 맵을 map data로 변환
    /// </summary>
    public void SetMapData(TableMapTile[][] arrayMap)
    {
        // Writes into the existing grid tiles, so the input must fit within 9 by 8. Cells the
        // input does not reach keep their earlier data.
        m_list_enable_map.Clear();
        for (int i = 0, count = arrayMap.Length; i < count; i++)
        {
            for (int j = 0, jcount = arrayMap[i].Length; j < jcount; j++)
            {
                m_arrayMap[i][j].SetTileData(arrayMap[i][j]);
                if(m_arrayMap[i][j].m_tileType == MAP_TILE_TYPE.ENABLE)
                {
                    m_list_enable_map.Add(m_arrayMap[i][j]);
                }
                    
            }
        }
    }

    /// <summary>
    /// 블록을 맵에 놓을때
    /// </summary>
    public void PutBlock(BlockData blockData, int posiX, int posiY)
    {
        // Expects a position already accepted by IsEnablePutBlock, because every offset tile is
        // indexed directly.
        for(int i = 0, count = blockData.m_tableBlock.tiles.Length; i < count; ++i)
        {
            int _x = blockData.m_tableBlock.tiles[i].x + posiX;
            int _y = blockData.m_tableBlock.tiles[i].y + posiY;

            m_arrayMap[_x][_y].m_isHasBlock = true;
        }
    }

    /// <summary>
    /// 맵위에있던 블록을 맵에서 치울때
    /// </summary>
    public void RemoveBlock(BlockData blockData)
    {
        for (int i = 0, count = blockData.m_tableBlock.tiles.Length; i < count; ++i)
        {
            // Relies on the origin stored on the block, so it must run while m_putPosiX and
            // m_putPosiY still hold it. For example, tile (1,0) of a block at (3,2) clears cell
            // [4][2].
            int _x = blockData.m_tableBlock.tiles[i].x + blockData.m_putPosiX;
            int _y = blockData.m_tableBlock.tiles[i].y + blockData.m_putPosiY;

            m_arrayMap[_x][_y].m_isHasBlock = false;
        }
    }

    /// <summary>
    /// 게임이 끝났는지 확인
    /// </summary>
    public bool IsEndGame()
    {
        // Returns true only when every enabled tile is covered and stops at the first uncovered
        // one. With no enabled tiles at all it returns true.
        bool isClear = true;
        for(int i = 0, count = m_list_enable_map.Count; i < count; ++i)
        {
            if(m_list_enable_map[i].m_isHasBlock == false)
            {
                isClear = false;
                break;
            }
        }

        return isClear;
    }

    /// <summary>
    /// 블록을 놓을 수 있는 자리인지 확인
    /// </summary>
    public bool IsEnablePutBlock(BlockData blockData, int posiX, int posiY)
    {
        bool result = true;
        for (int i = 0, count = blockData.m_tableBlock.tiles.Length; i < count; ++i)
        {
            TableBlockTile tile = blockData.m_tableBlock.tiles[i];
            // Bounds are checked first, so short-circuiting keeps IsEnablePutTile from indexing
            // outside the grid. A single bad tile rejects the whole placement.
            if (IsInsideMap(tile.x + posiX, tile.y + posiY) == false
                || IsEnablePutTile(tile.x + posiX, tile.y + posiY) == false)
            {
                result = false;
                break;
            }
        }
        return result;
    }

    bool IsInsideMap(int posiX, int posiY)
    {
        if(posiX >= 0 && posiX < 9 && posiY >=0 && posiY < 8)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 해당 자리가 비어있고 놓을수 있는 맵 타입일때
    /// </summary>
    bool IsEnablePutTile(int posiX, int posiY)
    {
        // A tile accepts a block only if it is empty and its type is ENABLE.
        return (m_arrayMap[posiX][posiY].m_isHasBlock == false && m_arrayMap[posiX][posiY].m_tileType == MAP_TILE_TYPE.ENABLE);
    }

}
