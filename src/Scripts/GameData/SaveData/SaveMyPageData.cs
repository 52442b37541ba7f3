public class SaveMyPageData 
{
	public int index;
	public MYPAGE_TYPE type;
	public int count;

	public SaveMyPageData() { }
}
