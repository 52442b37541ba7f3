// Stand-in for Unity's UnityEngine.Events.UnityEvent: runtime listeners only, 0..4 arguments.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public abstract class UnityEventBase<TAction> where TAction : Delegate
	{
		readonly List<TAction> m_calls = new List<TAction>();

		public void AddListener(TAction call) => m_calls.Add(call);
		// a delegate equal to the added one (same target and method) removes it
		public void RemoveListener(TAction call) => m_calls.RemoveAll(c => c.Equals(call));
		public void RemoveAllListeners() => m_calls.Clear();
		// listeners added or removed while invoking take effect on the next Invoke
		protected TAction[] Calls => m_calls.ToArray();
	}

	public class UnityEvent : UnityEventBase<UnityAction>
	{
		public void Invoke() { foreach (var c in Calls) c(); }
	}

	public class UnityEvent<T0> : UnityEventBase<UnityAction<T0>>
	{
		public void Invoke(T0 arg0) { foreach (var c in Calls) c(arg0); }
	}

	public class UnityEvent<T0, T1> : UnityEventBase<UnityAction<T0, T1>>
	{
		public void Invoke(T0 arg0, T1 arg1) { foreach (var c in Calls) c(arg0, arg1); }
	}

	public class UnityEvent<T0, T1, T2> : UnityEventBase<UnityAction<T0, T1, T2>>
	{
		public void Invoke(T0 arg0, T1 arg1, T2 arg2) { foreach (var c in Calls) c(arg0, arg1, arg2); }
	}

	public class UnityEvent<T0, T1, T2, T3> : UnityEventBase<UnityAction<T0, T1, T2, T3>>
	{
		public void Invoke(T0 arg0, T1 arg1, T2 arg2, T3 arg3) { foreach (var c in Calls) c(arg0, arg1, arg2, arg3); }
	}
}
