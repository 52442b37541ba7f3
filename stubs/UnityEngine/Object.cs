// Stand-in for Unity's UnityEngine.Object, Component, Behaviour and the inspector attributes: plain, only what src/ uses.
using System;

namespace UnityEngine
{
	public class Object
	{
		string m_name;
		internal bool m_destroyed;

		public virtual string name { get { return m_name; } set { m_name = value; } }

		public static T Instantiate<T>(T original) where T : Object { return Instantiate(original, null, true); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return Instantiate(original, parent, false); }

		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
		{
			GameObject source = original is Component c ? c.gameObject : original as GameObject;
			if (source is null) return (T)original.MemberwiseClone();
			GameObject clone = Engine.Clone(source, parent, worldPositionStays, true);
			if (original is GameObject) return clone as T;
			return (T)(Object)clone.GetComponent(original.GetType());
		}

		public static void Destroy(Object obj) { if (!(obj is null)) Engine.s_pendingDestroy.Add(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component c ? c.gameObject : target as GameObject;
			if (!(go.transform.m_parent is null)) go.transform.SetParent(null); // a placeholder stands for a scene's root object
			go.m_dontDestroy = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in Engine.s_objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.m_components)
						if (c is T t) return t;
			return null;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.m_destroyed, bNull = b is null || b.m_destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object other) { return other is Object o ? this == o : other is null && this == null; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }
		public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;

		public bool enabled { get { return m_enabled; } set { if (m_enabled != value) { m_enabled = value; Engine.EnabledChanged(this); } } }
		public bool isActiveAndEnabled { get { return m_enabled && m_gameObject.activeInHierarchy; } }
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
}
