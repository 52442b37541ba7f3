public class TableMyPage
{
	public int index;
	public int theme;
	public string translate;
}
