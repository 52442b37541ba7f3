public class MapTileData {

    public MAP_TILE_TYPE m_tileType;
    public bool m_isHasBlock;

    public void SetTileData(TableMapTile tableMapTile)
    {
        m_tileType = tableMapTile.type;
        m_isHasBlock = false;
    }
}
