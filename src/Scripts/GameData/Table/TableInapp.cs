public class TableInappConsumable
{
	public int index;
	public string id;
	public int hint;
	public int bonus_percent;
	public int price;
}

public class TableInappNonConsumable
{
	public int index;
	public string id;
	public int price;
}
