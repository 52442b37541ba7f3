/// <summary>
/// Describes one shop item: hint amount, bonus percent, prices, in-app identifiers and its kind.
/// </summary>
public class ShopData {

	public enum SHOP_TYPE
	{
		HINT,
		REMOVE_AD,
		SHOW_AD
	}

	public int index;
	public int inappIndex;
	public int hint;
	public int bonusPercent;
	public int price;
	public string inappID;
	public string localPrice;
	public SHOP_TYPE type;
}
