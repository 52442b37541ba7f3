/*
 * Makes a tile image pulse while the object is enabled. A coroutine started in OnEnable and
 * stopped in OnDisable fades the image colour back and forth between opaque and half-transparent
 * white.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutorialTile : MonoBehaviour
{
    public Image m_imgTile;
    private Coroutine m_coroutineTwinkle;

    private void OnEnable()
    {
        m_coroutineTwinkle = StartCoroutine(TwinkleTile());
    }

    private void OnDisable()
    {
        StopCoroutine(m_coroutineTwinkle);
        m_coroutineTwinkle = null;
    }

    private IEnumerator TwinkleTile()
    {
        float twinkleTime = 0.0f;
        Color from = Color.white;
        Color to = new Color(1.0f, 1.0f, 1.0f, 0.5f);
        while (true)
        {
            twinkleTime = 0.0f;
            while (twinkleTime < 1.0f)
            {
                // Doubling deltaTime makes each fade take about half a second, so a full pulse
                // takes about one second. Lerp clamps its parameter, so the last step lands
                // exactly on the target colour.
                twinkleTime += Time.deltaTime * 2.0f;
                m_imgTile.color = Color.Lerp(from, to, twinkleTime);
                yield return null;
            }
            twinkleTime = 0.0f;
            while (twinkleTime < 1.0f)
            {
                twinkleTime += Time.deltaTime * 2.0f;
                m_imgTile.color = Color.Lerp(to, from, twinkleTime);
                yield return null;
            }
        }
    }
}
