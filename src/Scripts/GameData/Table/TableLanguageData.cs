public class TableLanguageData
{
	public string item;
	public string KR;
	public string US;
	public string JP;
	public string FR;
	public string RU;
	public string PT;
	public string DE;
	public string ES;
	public string TH;
	public string IT;
	public string ID;
	public string VN;
	public string SC;
	public string TC;
}
