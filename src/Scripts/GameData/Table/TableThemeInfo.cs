public class TableMode
{
	public string translate;
}

public class TableThemeInfo
{
	public int index;
	public MODE_TYPE mode;
	public string name;
	public string translate;
	public int difficulty;
	public int minBlock;
	public int maxBlock;
	public int stages;
	public bool open;
	public int requiredStar;
	public int inapp;

	// the mode is the theme index's first digit
	public void ChangeData()
	{
		mode = (MODE_TYPE)(index / 100);
	}
}
