/// <summary>
/// Links one skin piece's index and type to its saved and table data.
/// </summary>
public class SkinPieceData
{
	public int index;

    public SKIN_TYPE type;

    public SaveSkinData m_saveSkinData;
    public TableSkin m_tableSkinData;
}
