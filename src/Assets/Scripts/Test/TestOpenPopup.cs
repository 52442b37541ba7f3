using UnityEngine;

public class TestOpenPopup : MonoBehaviour
{
    public bool OpenSmallNotice;
    public bool OpenNotice;

    // Update is called once per frame
    void Update()
    {
        if (OpenSmallNotice)
        {
            OpenSmallNotice = false;
        }
    }
}
