using UnityEngine;

public class PopupBase : MonoBehaviour
{
    public virtual void AndroidBackKey()
    {
    }
}
