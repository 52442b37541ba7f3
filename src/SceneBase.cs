using UnityEngine;

public class SceneBase : MonoBehaviour
{
    public virtual void AndroidBackKey()
    {
    }
}
