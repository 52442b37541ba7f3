using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// a number shown with one digit image a digit, centred on this object
public class ImageNumber : MonoBehaviour
{
    public string m_spritePath = "Sprites/Number/";

    public float m_digitWidth = 24f;

    private List<Image> m_listDigit = new List<Image>();

    private int m_digitCount;

    public void SetNumber(int number)
    {
        string digits = number.ToString();
        m_digitCount = digits.Length;

        while (m_listDigit.Count < m_digitCount)
        {
            GameObject obj = new GameObject("digit", typeof(Image));
            obj.transform.SetParent(transform, false);
            m_listDigit.Add(obj.GetComponent<Image>());
        }

        for (int i = 0; i < m_listDigit.Count; i++)
        {
            m_listDigit[i].gameObject.SetActive(i < m_digitCount);

            if (i < m_digitCount)
            {
                m_listDigit[i].sprite = Resources.Load<Sprite>(m_spritePath + digits[i]);
                m_listDigit[i].transform.localPosition = new Vector3((i - (m_digitCount - 1) / 2f) * m_digitWidth, 0f, 0f);
            }
        }
    }

    public float GetTotalWitdh()
    {
        return m_digitCount * m_digitWidth;
    }
}
