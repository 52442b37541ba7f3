/*
 * Shows a number image each time the all-hint wait count changes. It subscribes to the count's
 * change event while enabled and shows the current value at once. Each new value swaps the sprite
 * and restarts two animations: the image scales from half size to full, and it stays opaque before
 * fading out.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PopupCountAllHint : PopupBase
{
    public Transform m_transImg;

    public Image m_imgNum;

    public Sprite[] m_arraySpriteNum;

    private void OnEnable()
    {
        Singleton<DataManager>.Instance.ingame.m_eventChangeAllHintWaitCount.AddListener(SetNumber);
        SetNumber(Singleton<DataManager>.Instance.ingame.m_allHintWaitCount);
    }

    private void OnDisable()
    {
        Singleton<DataManager>.Instance.ingame.m_eventChangeAllHintWaitCount.RemoveListener(SetNumber);
    }

    /// <summary>
    /// A count of 0 is ignored. Any other count picks the sprite at num - 1; for example, 3 shows
    /// m_arraySpriteNum[2]. StopAllCoroutines ends any running animation so the new one starts from
    /// its beginning.
    /// </summary>
    public void SetNumber(int num)
    {
        if (num == 0)
            return;

        m_imgNum.sprite = m_arraySpriteNum[num - 1];
        m_imgNum.SetNativeSize();
        StopAllCoroutines();
        StartCoroutine(SizeUp());
        StartCoroutine(AlphaChange());
    }

    /// <summary>
    /// Scales from 0.5 to 1 over about 0.5 seconds, then sets exactly 1 to remove overshoot.
    /// </summary>
    private IEnumerator SizeUp()
    {
        float sizeTime = 0;
        Vector3 smallSize = new Vector3(0.5f, 0.5f, 1);
        while(sizeTime < 1)
        {
            sizeTime += Time.deltaTime*2f;
            m_transImg.localScale = Vector3.Lerp(smallSize, Vector3.one, sizeTime);
            yield return null;
        }

        m_transImg.localScale = Vector3.one;
    }

    /// <summary>
    /// Holds full alpha for 0.6 seconds, then fades out over about 0.3 seconds. It ends at alpha 0
    /// because the loop can stop below 0.
    /// </summary>
    private IEnumerator AlphaChange()
    {
        m_imgNum.color = new Color(1, 1, 1, 1);
        yield return new WaitForSeconds(0.6f);
        float alphaTime = 1;
        while (alphaTime > 0)
        {
            alphaTime -= Time.deltaTime * 3.3f;
            m_imgNum.color = new Color(1, 1, 1, alphaTime);
            yield return null;
        }

        m_imgNum.color = new Color(1, 1, 1, 0);
    }

}
