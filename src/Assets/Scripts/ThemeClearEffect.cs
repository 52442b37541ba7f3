/*
 * Plays a theme-clear Animator effect and runs a callback on completion. StartAnimation enables
 * the Animator and stores the callback. OnComplete runs that callback.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ThemeClearEffect : MonoBehaviour 
{
	public Animator m_animClearEffect;

	public Image m_imgHalo;
	
	public Image m_imgComplete;

	public Transform m_transComplete;

	UnityAction m_actionComplete;

	private bool m_isStartAnim;

	public void StartAnimation(UnityAction actionComplete)
	{
		m_animClearEffect.enabled = true;
		m_isStartAnim = true;
		m_actionComplete = actionComplete;
	}

	public void StopAnimationState()
	{
		m_animClearEffect.enabled = false;

		// Colours and scale go back to defaults only while a run is in progress. Once OnComplete
		// has cleared the flag, the final pose stays.
		if (m_isStartAnim)
		{
			m_imgHalo.color = Color.white;
			m_imgComplete.color = Color.white;
			m_transComplete.localScale = Vector3.one;
			m_isStartAnim = false;
		}	
	}

	public void OnComplete()
	{
		m_isStartAnim = false;

		if (m_actionComplete != null)
		{
			m_actionComplete();
		}
	}
}
