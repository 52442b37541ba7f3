using UnityEngine;

public class Custom_Scrollrect_Item : MonoBehaviour
{
    protected virtual void OnEnable()
    {
    }

    protected virtual void OnDisable()
    {
    }
}
