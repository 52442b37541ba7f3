/*
 * Moves an element upward from y -850 to y 850 at a random x by setting up and starting a
 * TweenPosition.
 */
using UnityEngine;

public class BackgroundEffect : MonoBehaviour {

    public TweenPosition m_tween_posi;
    readonly float fromPosiY = -850f;
    readonly float toPosiY = 850f;

    private void OnEnable()
    {
        float elemHeigth = Random.Range(0f, 1700f);
        float posiX = Random.Range(-250f, 251f);
        m_tween_posi.m_from = new Vector3(posiX, elemHeigth + fromPosiY, 0);

        m_tween_posi.m_to = new Vector3(posiX, toPosiY, 0);
        // The duration is scaled by the distance left, so the speed matches a full pass. For
        // example, elemHeigth 850 starts the element at y 0 and takes half of 8 to 10 seconds.
        m_tween_posi.m_time = Random.Range(8f, 10f) * (1700 - elemHeigth) / 1700f;
        m_tween_posi.m_action_complete = OnCompleteTween;
        m_tween_posi.ResetStartPosition();
        m_tween_posi.Play();
    }

    void OnCompleteTween()
    {
        // Sets up every later pass to start from the bottom over a full 8 to 10 seconds. It does
        // not call Play itself.
        float posiX = Random.Range(-250f, 251f);
        m_tween_posi.m_from = new Vector3(posiX, fromPosiY, 0);
        m_tween_posi.m_to = new Vector3(posiX, toPosiY, 0);
        m_tween_posi.m_time = Random.Range(8f, 10f);
    }
}
