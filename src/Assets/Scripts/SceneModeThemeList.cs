/*
 * Drives a Custom_Scrollrect listing the themes of the selected mode, acting as its data source
 * through ICustom_Scrollrect. Init stores the selection callback and registers this object as the
 * controller. SetData then reads the selected mode from DataManager, reloads the list and can jump
 * near the selected theme.
 */
using UnityEngine;
using UnityEngine.Events;

public class SceneModeThemeList : MonoBehaviour, ICustom_Scrollrect
{
    public Custom_Scrollrect m_scroll;

    public ThemeListItem m_scrollItem;

    public ModeData m_modeData;
    
    UnityAction<ThemeData> m_actionSelectTheme;

    public void Init(UnityAction<ThemeData> actionSelectTheme)
    {
        m_actionSelectTheme = actionSelectTheme;
        
        m_scroll.Set_Controller(this, true);
    }
    
    public void SetData(bool isJumpScroll)
    {
        m_modeData = Singleton<DataManager>.Instance.stage.m_selectModeData;

        m_scroll.ReloadData();

        if (isJumpScroll)
        {
            m_scroll.JumpToDataIndex(GetScrollPositionIndex());
        }
    }

    private int GetScrollPositionIndex()
    {
        // The theme index is reduced modulo 100 and made zero-based. The view then starts two rows
        // earlier and is clamped so the last four rows stay filled. With 10 themes, theme 107
        // gives 6, then 4. Theme 110 gives 9, then 7, clamped to 6.
        int index = Singleton<DataManager>.Instance.stage.m_selectThemeData.index % 100 - 1;

        if (index < 2)
        {
            index = 0;
        }
        else
        {
            index = index - 2;
        }

        if (index > m_modeData.themes.Length - 1 - 3)
        {
            index = m_modeData.themes.Length - 1 - 3;
        }

        return index;
    }

    public int Custom_Scrollrect_GetItemCount(Custom_Scrollrect scroller)
    {
        return m_modeData == null ? 0 : m_modeData.themes.Length;
    }

    public float Custom_Scrollrect_GetItemSize(Custom_Scrollrect scroller, int dataIndex)
    {
        // Every row has the same fixed height of 145.
        return 145f;
    }

    public Custom_Scrollrect_Item GetItem(Custom_Scrollrect scroller, int dataIndex, int cellIndex)
    {
        ThemeListItem item = scroller.Add_Item(m_scrollItem) as ThemeListItem;

        if (m_modeData != null)
        {
            item.SetData(m_modeData.themes[dataIndex], m_actionSelectTheme);
        }

        return item;
    }
}
