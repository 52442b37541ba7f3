// Stand-in for Unity's UnityEngine.MonoBehaviour, coroutines and their yield instructions, WWW (offline): plain, only what src/ uses.
using System;
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken, m_started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { m_routine = routine, m_owner = this };
			Engine.s_coroutines.Add(co);
			Engine.Step(co);
			return co;
		}

		public void StopCoroutine(Coroutine routine) { if (!(routine is null)) routine.m_done = true; }
		public void StopAllCoroutines() { Engine.StopCoroutines(this); }

		public void Invoke(string methodName, float time)
		{
			Engine.s_invokes.Add(new Engine.Invocation { m_target = this, m_method = methodName, m_time = Engine.s_time + time });
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator m_routine;
		internal MonoBehaviour m_owner;
		internal object m_wait;
		internal double m_resumeAt;
		internal int m_frame;
		internal bool m_done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_seconds;
		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> m_predicate;
		public WaitUntil(Func<bool> predicate) { m_predicate = predicate; }
		public override bool keepWaiting { get { return !m_predicate(); } }
	}

	public class WWW : CustomYieldInstruction
	{
		public WWW(string url) { }
		public bool isDone { get { return true; } }
		public string error { get { return "Unable to resolve host: the device is offline"; } }
		public byte[] bytes { get { return new byte[0]; } }
		public string text { get { return ""; } }
		public override bool keepWaiting { get { return !isDone; } }
		public void Dispose() { }
	}
}
