public class SaveSoundData 
{
	public int index;
	public bool isGet;

	public SaveSoundData() { }
}
