/// <summary>
/// Pairs a my-page entry type with its table row and saved data.
/// </summary>
public class MyPageData 
{
	public MYPAGE_TYPE type;

	public TableMyPage m_tableMyPageData;
	public SaveMyPageData m_saveMyPageData;

	public MyPageData() { }
}
