using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Custom_Scrollrect : MonoBehaviour
{
    public RectTransform m_content;

    private ICustom_Scrollrect m_controller;

    private bool m_isVertical;

    private List<Custom_Scrollrect_Item> m_listItem = new List<Custom_Scrollrect_Item>();

    private int m_usedItemCount;

    public void Set_Controller(ICustom_Scrollrect controller, bool isVertical)
    {
        m_controller = controller;
        m_isVertical = isVertical;
    }

    // one item a data index, laid out one after another in the content; items of the last reload are used again
    public void ReloadData()
    {
        m_usedItemCount = 0;

        for (int i = 0, max = m_controller.Custom_Scrollrect_GetItemCount(this); i < max; i++)
        {
            Custom_Scrollrect_Item item = m_controller.GetItem(this, i, i);
            float position = GetPosition(i);
            item.transform.localPosition = m_isVertical ? new Vector3(0f, -position, 0f) : new Vector3(position, 0f, 0f);
        }

        for (int i = m_usedItemCount; i < m_listItem.Count; i++)
        {
            m_listItem[i].gameObject.SetActive(false);
        }
    }

    public Custom_Scrollrect_Item Add_Item(Custom_Scrollrect_Item prefab)
    {
        if (m_usedItemCount == m_listItem.Count)
        {
            m_listItem.Add(Instantiate(prefab, m_content));
        }

        Custom_Scrollrect_Item item = m_listItem[m_usedItemCount++];
        item.gameObject.SetActive(true);
        return item;
    }

    public void JumpToDataIndex(int dataIndex, bool useSpacing = true, EasingCurve.TweenType tweenType = EasingCurve.TweenType.immediate, float tweenTime = 0f, UnityAction jumpComplete = null)
    {
        float position = GetPosition(dataIndex);
        m_content.localPosition = m_isVertical ? new Vector3(0f, position, 0f) : new Vector3(-position, 0f, 0f);

        if (jumpComplete != null)
        {
            jumpComplete();
        }
    }

    private float GetPosition(int dataIndex)
    {
        float position = 0f;

        for (int i = 0; i < dataIndex; i++)
        {
            position += m_controller.Custom_Scrollrect_GetItemSize(this, i);
        }

        return position;
    }
}
