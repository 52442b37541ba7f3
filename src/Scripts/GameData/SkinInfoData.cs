/*
 * Holds a skin type and two integer lists, listHasSkin and listTotalSkin, each starting empty.
 */
using System.Collections.Generic;

public class SkinInfoData 
{
	public SKIN_TYPE type = SKIN_TYPE.NONE;

	public List<int> listHasSkin = new List<int>();
	public List<int> listTotalSkin = new List<int>();

	public SkinInfoData() { }
}
