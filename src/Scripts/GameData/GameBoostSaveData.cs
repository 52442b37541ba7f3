/// <summary>
/// Pairs a file name with raw texture bytes; the parameterless constructor leaves both null.
/// </summary>
public class GameBoostSaveData
{
	public string fileName;
	public byte[] texture;

	public GameBoostSaveData() { }

	public GameBoostSaveData(string fileName, byte[] texture)
	{
		this.fileName = fileName;
		this.texture = texture;
	}
}
