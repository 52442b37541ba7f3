public class TableDailyGift
{
	public DAILY_GIFT_FEELING feeling;
	public string text;
}
