public class TableSkin
{
	public int index;
	public SKIN_TYPE skin;
	public int theme;
	public string translate;
}

public class TableSound
{
	public int index;
	public SOUND_TYPE sound;
	public int theme;
	public string translate;
}
