public class TableDailyGift
{
	public int index;
	public DAILY_GIFT_FEELING feeling;
	public string text;
}
