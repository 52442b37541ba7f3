/*
 * Fades a full-screen image to opaque black and back by changing its alpha in coroutines, and
 * records the current phase in UIManager's fade type. ShowFadeInOut runs both halves one after the
 * other. The fade-out resets the fade type to NONE and deactivates this object, so the next show
 * call has to reactivate it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;

public class FadeInOut : MonoBehaviour 
{
	public Image img_fade;

	public void ShowFadeInOut(float fadetime, UnityEngine.Events.UnityAction onCompleteFadeIn, UnityEngine.Events.UnityAction onCompleteFadeOut)
	{
		gameObject.SetActive (true);

		StartCoroutine(PlayFadeInOut(fadetime,onCompleteFadeIn,onCompleteFadeOut));
	}

	IEnumerator PlayFadeInOut(float fadetime, UnityEngine.Events.UnityAction onCompleteFadeIn, UnityEngine.Events.UnityAction onCompleteFadeOut)
	{
		// Waiting on the nested coroutine holds the fade-out until the screen is black and
		// onCompleteFadeIn has run. The three empty yields then keep it black for three more
		// frames.
		yield return StartCoroutine (FadeIn (fadetime, onCompleteFadeIn));
		yield return null;
		yield return null;
		yield return null;
		yield return StartCoroutine (FadeOut (fadetime, onCompleteFadeOut));
	}

	public void ShowFadeIn(float fadetime, UnityEngine.Events.UnityAction onCompleteFadeIn = null)
	{
		gameObject.SetActive (true);

		StartCoroutine (FadeIn (fadetime, onCompleteFadeIn));
	}
    IEnumerator FadeIn(float fadetime,UnityEngine.Events.UnityAction onCompleteFadeIn)
    {
		UIManager.Instance.m_fade_type = UIManager.FADE_TYPE.FADE_IN;
		float time = 0f;
		while (time < 1f) {
			// Alpha rises by the share of fadetime that has passed. With fadetime 0.5 at 60 fps,
			// each frame adds about 0.033, so the fade takes about 30 frames. The last step can
			// pass 1, which is why the colour is set to exact black afterwards.
			time += Time.deltaTime / fadetime;
			img_fade.color = new Color (0f, 0f, 0f, time);

			yield return null;
		}
		img_fade.color = Color.black;

		if (onCompleteFadeIn != null) {
			onCompleteFadeIn ();
		}
        
    }
    public void ShowFadeOut(float fadetime, UnityEngine.Events.UnityAction onCompleteFadeOut = null)
	{
		// This does not activate the object, so it relies on the object still being active, as
		// ShowFadeIn leaves it.
		StartCoroutine (FadeOut (fadetime, onCompleteFadeOut));
	}
	IEnumerator FadeOut(float fadetime, UnityEngine.Events.UnityAction onCompleteFadeOut)
	{
		UIManager.Instance.m_fade_type = UIManager.FADE_TYPE.FADE_OUT;
		float time = 1f;
		while (time > 0f) {
			time -= Time.deltaTime / fadetime;
			img_fade.color = new Color (0f, 0f, 0f, time);

			yield return null;
		}
		UIManager.Instance.m_fade_type = UIManager.FADE_TYPE.NONE;

		gameObject.SetActive (false);

		if (onCompleteFadeOut != null) {
			onCompleteFadeOut ();
		}
	}
}
