/*
 * Shows a page indicator's on or off object, with the other one always inactive.
 */
using UnityEngine;

public class PageIcon : MonoBehaviour
{
    public GameObject m_objOn;
    public GameObject m_objOff;

    public void SetPageIcon(bool isOn)
    {
        m_objOn.SetActive(isOn);
        m_objOff.SetActive(!isOn);
    }

}
