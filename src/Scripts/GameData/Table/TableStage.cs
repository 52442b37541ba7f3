public class TableStage
{
	public bool isMapEven;
	public bool isWaitEven;

	public TableMapTile[][] maps;
	public TableBlock[] blocks;
}

public class TableMapTile
{
	public int x;
	public int y;
	public MAP_TILE_TYPE type;
}

public class TableBlock
{
	public int index;
	public int colorIndex;
	public int waitX;
	public int waitY;
	public int putX;
	public int putY;

	public TableBlockTile[] tiles;
}

public class TableBlockTile
{
	public int x;
	public int y;
}
