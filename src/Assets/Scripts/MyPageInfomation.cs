/*
 * Builds and fills a fixed list of statistic rows on a panel. Init clones one row template per
 * entry in DataManager's mypage array and sizes both the row container and the panel from that
 * count. Each OnEnable then writes every row's text from the saved counts and translation keys,
 * and subscribes the title to language changes until OnDisable. Because SetData indexes
 * m_arrayItems, Init must have run before the panel is first enabled.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MyPageInfomation : MonoBehaviour 
{
    public Text m_textTitle;

    public RectTransform m_rectTransform;

    public MyPageInfoItem m_scrollItem;

    public RectTransform m_transRootItem;

    private MyPageInfoItem[] m_arrayItems;

    public void Init()
    {
        CreateInfoItem();

        // Rows are 48 units tall and the panel adds 100 for its header, so 5 rows give a 240-tall
        // root and a 340-tall panel. GetHeight returns the latter.
        m_transRootItem.sizeDelta = new Vector2(650f, m_arrayItems.Length * 48f);
        m_rectTransform.sizeDelta = new Vector2(650f, m_transRootItem.sizeDelta.y + 100f);
    }
	
    private void OnEnable()
    {
		// The subscription is removed in OnDisable, so enabling again does not stack listeners.
		// Only the title follows a language change; row texts are translated again only on the
		// next enable.
		Singleton<DataManager>.Instance.event_change_languege.AddListener(SetTranslateText);
		SetTranslateText();
		
        ReloadData();
    }

    private void OnDisable()
    {
        Singleton<DataManager>.Instance.event_change_languege.RemoveListener(SetTranslateText);
    }

    public float GetHeight()
    {
        return m_rectTransform.sizeDelta.y;
    }

    private void ReloadData()
    {
        SetData();
    }

    private void CreateInfoItem()
    {
        m_arrayItems = new MyPageInfoItem[Singleton<DataManager>.Instance.mypage.m_arrayMyPage.Length];

        // Each clone is reparented and its local transform reset so it sits unrotated at unit
        // scale under the root.
        for (int i = 0, max = Singleton<DataManager>.Instance.mypage.m_arrayMyPage.Length; i < max; i++)
        {
            GameObject obj = Instantiate(m_scrollItem.gameObject);
            obj.transform.SetParent(m_transRootItem);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localEulerAngles = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            m_arrayItems[i] = obj.GetComponent<MyPageInfoItem>();
        }
    }

    private void SetData()
    {
        for (int i = 0, max = Singleton<DataManager>.Instance.mypage.m_arrayMyPage.Length; i < max; i++)
        {
            string strText = string.Empty;
            string strValue = string.Empty;

            if (Singleton<DataManager>.Instance.mypage.m_arrayMyPage[i].type == MYPAGE_TYPE.CLEAR_THEME)
            {
                // A zero count shows "X"; any other count shows "O". Here the value is appended
                // after the translated text with a space, not inserted into it.
                strValue = string.Format("<color=#eef532>{0}</color>", (Singleton<DataManager>.Instance.mypage.m_arrayMyPage[i].m_saveMyPageData.count == 0 ? "X" : "O"));
                strText = string.Format("{0} {1}", Singleton<TranslateManager>.Instance.GetTranslateText(Singleton<DataManager>.Instance.mypage.m_arrayMyPage[i].m_tableMyPageData.translate), strValue);
                m_arrayItems[i].SetData(strText);
            }
            else
            {
                if (Singleton<DataManager>.Instance.mypage.m_arrayMyPage[i].type == MYPAGE_TYPE.PLAY_TIME)
                {
                    // Count is seconds. TotalHours is used so hours do not wrap at a day: 3725
                    // gives "1:02" and 90000 gives "25:00".
                    TimeSpan ts = TimeSpan.FromSeconds(Singleton<DataManager>.Instance.mypage.m_arrayMyPage[i].m_saveMyPageData.count);

                    int hours = (int)ts.TotalHours;
                    int minutes = ts.Minutes;

                    strValue = string.Format("<color=#eef532>{0}:{1:D2}</color>", hours, minutes);
                }
                else if (Singleton<DataManager>.Instance.mypage.m_arrayMyPage[i].type < MYPAGE_TYPE.CLEAR_STAGE)
                {
                    strValue = string.Format("<color=#eef532>{0:n0}</color>", Singleton<DataManager>.Instance.mypage.m_arrayMyPage[i].m_saveMyPageData.count);
                }
            
                else if(Singleton<DataManager>.Instance.mypage.m_arrayMyPage[i].type < MYPAGE_TYPE.MYPAGE_END)
                {
                    strValue = string.Format("<color=#eef532>{0}</color>", (Singleton<DataManager>.Instance.mypage.m_arrayMyPage[i].m_saveMyPageData.count == 0 ? "X" : "O"));
                }

                // For these types the translated string is the format, with {0} receiving the
                // value. A type at or past MYPAGE_END leaves the value empty.
                strText = string.Format(Singleton<TranslateManager>.Instance.GetTranslateText(Singleton<DataManager>.Instance.mypage.m_arrayMyPage[i].m_tableMyPageData.translate), strValue);

                m_arrayItems[i].SetData(strText);
            }
        }
    }

    private void SetTranslateText()
    {
        m_textTitle.text = Singleton<TranslateManager>.Instance.GetTranslateText("Info_page1");
    }
}
