/*
 * Moves a transform's local position from m_from to m_to over m_time seconds, with the chosen
 * easing, inside a coroutine. Play restarts the move, OnEnable falls back to this object's own
 * transform and may start it, and OnDisable stops it. After each leg the completion callback runs,
 * and the loop and pingpong flags decide whether another leg starts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;

public class TweenPosition : MonoBehaviour {

	public enum TWEEN_EASE_TYPE{
		LINER,
		Spring,
		EaseOutCubic,
		EaseOutBack
	}

	[Header("Target")]
	public Transform m_target;

	[Header("Move Data")]
	public Vector3 m_from;
	public Vector3 m_to;
	public float m_time;
	public bool m_onAwake;
	public bool m_loop;
	public bool m_pingpong;
	public bool m_reverse = false;
	/// <summary>
	/// Play sets this and the end of the first leg clears it, so a non-looping pingpong runs
	/// exactly one return leg.
	/// </summary>
	bool isfirst = false;
	public TWEEN_EASE_TYPE m_ease_type = TWEEN_EASE_TYPE.LINER;

	public UnityAction m_action_complete;
        
	Coroutine m_coroutine_move = null;
    void OnEnable()
    {
		if (m_target == null) {
			m_target = this.transform;
		}

		if (m_onAwake) {
			Play ();
		}
    }

	public void Play()
	{
		if (m_coroutine_move != null) {
			StopCoroutine (m_coroutine_move);
		}

		isfirst = true;
        // With m_reverse set, the first leg runs from m_to back to m_from.
        m_coroutine_move = StartCoroutine(Move(m_reverse ? false : true));
	}
	public void ResetStartPosition()
	{
		m_target.localPosition = m_from;
	}

    void OnDisable()
	{
		if (m_coroutine_move != null) {
			StopCoroutine (m_coroutine_move);
		}
		m_coroutine_move = null;
	}

	IEnumerator Move(bool forward)
	{
		float time = 0f;

		float from_x = forward ? m_from.x : m_to.x;
		float from_y = forward ? m_from.y : m_to.y;
		float from_z = forward ? m_from.z : m_to.z;

		float to_x = forward ? m_to.x : m_from.x;
		float to_y = forward ? m_to.y : m_from.y;
		float to_z = forward ? m_to.z : m_from.z;

		while (time < 1f) {
			// time is a fraction from 0 to 1; with m_time 2 at 60 fps it grows by about 0.0083 per
			// frame. It can pass 1 on the last frame, so the exact end position is set after the
			// loop.
			time += Time.deltaTime / m_time;
            // An axis whose two ends are equal is held fixed instead of being eased.
            float vec_x = from_x == to_x ? from_x : getValueEaseType(from_x, to_x,time);
            float vec_y = from_y == to_y ? from_y : getValueEaseType(from_y, to_y,time);
            float vec_z = from_z == to_z ? from_z : getValueEaseType(from_z, to_z,time);

			Vector3 position = new Vector3(vec_x, vec_y, vec_z);
			m_target.localPosition = position;

			yield return null;
		}
		m_target.localPosition = new Vector3 (to_x, to_y, to_z);

        if (m_action_complete != null)
        {
            m_action_complete();
        }
        // With loop and pingpong the direction alternates forever, and with loop alone each leg
        // restarts in the m_reverse direction. With pingpong alone the tween goes back once and
        // stops.
        if (m_pingpong && m_loop)  // pingpong
        {
            m_coroutine_move = StartCoroutine(Move(!forward));
        }
        else if (!m_pingpong && m_loop)
        {
            m_coroutine_move = StartCoroutine(Move(m_reverse ? false : true));
        }
        else if (m_pingpong && !m_loop && isfirst)
        {
            m_coroutine_move = StartCoroutine(Move(!forward));
        }
        isfirst = false;
	}

	private float getValueEaseType(float from,float to,float time)
	{
		switch(m_ease_type)
		{
		case TWEEN_EASE_TYPE.LINER:    return EasingCurve.Linear(from,to,time);
		case TWEEN_EASE_TYPE.Spring:   return EasingCurve.Spring(from,to,time);
		case TWEEN_EASE_TYPE.EaseOutCubic: return EasingCurve.EaseOutCubic(from,to,time);
		case TWEEN_EASE_TYPE.EaseOutBack: return EasingCurve.EaseOutBack(from,to,time);
		}
		// An unlisted ease type gives 0.
		return 0f;
	}
}
