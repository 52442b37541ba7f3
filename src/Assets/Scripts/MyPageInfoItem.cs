/*
 * A scroll row whose only job is showing one text line.
 */
using UnityEngine.UI;

public class MyPageInfoItem : Custom_Scrollrect_Item 
{
    public Text m_textInfo;

    public void SetData(string strInfo)
    {
        m_textInfo.text = strInfo;
    }
}
