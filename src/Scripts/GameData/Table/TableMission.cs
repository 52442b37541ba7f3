public class TableMission
{
	public int index;
	public string name;
	public string translate;
	public string sub_name;
	public int count;
	public int reward;
	public bool repeat;
}
