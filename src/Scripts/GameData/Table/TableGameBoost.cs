public class TableGameBoost
{
	public int adshowplaycount;
	public GAMEBOOST_AD_TYPE[] mediationArray;
	public GAMEBOOST_AD_TYPE[] videomediArray;

	public TableGameBoostInHouse[] androad;

	public void SetFileName()
	{
		for(int i = 0, max = androad.Length; i < max; i++)
		{
			androad[i].SetFileName();
		}
	}
}

public class TableGameBoostInHouse
{
	public string adlink;
	public string adimgurl;
	public string fileName;

	// the image's file name is the last part of its url
	public void SetFileName()
	{
		fileName = adimgurl.Substring(adimgurl.LastIndexOf('/') + 1);
	}
}
