public class SaveSkinData 
{
	public int index;
	public bool isGet;

	public SaveSkinData() { }
}
