using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class PopupBaseAnimation : PopupBase
{
    public enum POPUP_ANIMATION_STATE
    {
        NONE,
        OPEN,
        OPEN_COMPLETE,
        CLOSE,
    }

    public POPUP_ANIMATION_STATE popupState { get; private set; }

    private readonly float m_animationTime = 0.2f;

    private Coroutine m_coroutineAnimation;

    protected virtual void OnEnable()
    {
        popupState = POPUP_ANIMATION_STATE.OPEN;
        m_coroutineAnimation = StartCoroutine(PlayAnimation(Vector3.zero, Vector3.one, OnCompleteOpenAniamtion));
    }

    protected virtual void OnDisable()
    {
        popupState = POPUP_ANIMATION_STATE.NONE;
    }

    protected virtual void OnCompleteOpenAniamtion()
    {
        popupState = POPUP_ANIMATION_STATE.OPEN_COMPLETE;
    }

    protected virtual void OnCompleteCloseAniamtion()
    {
        UIManager.Instance.ClosePopup(this);
    }

    public virtual void Close()
    {
        StopCoroutine(m_coroutineAnimation);
        popupState = POPUP_ANIMATION_STATE.CLOSE;
        m_coroutineAnimation = StartCoroutine(PlayAnimation(Vector3.one, Vector3.zero, OnCompleteCloseAniamtion));
    }

    private IEnumerator PlayAnimation(Vector3 from, Vector3 to, UnityAction onComplete)
    {
        float time = 0f;
        while (time < 1f)
        {
            time += Time.deltaTime / m_animationTime;
            transform.localScale = Vector3.Lerp(from, to, time);
            yield return null;
        }
        transform.localScale = to;

        onComplete();
    }
}
