// Stand-in for Unity's UnityEngine.GameObject: components, activation, Find, SendMessage; plain, only what src/ uses.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true, m_asset, m_autoAdd, m_placeholder, m_dontDestroy, m_dying;
		readonly Transform m_transform;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			m_transform = new RectTransform { m_gameObject = this };
			m_components.Add(m_transform);
			Engine.s_objects.Add(this);
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_activeSelf; } }

		public bool activeInHierarchy
		{
			get { return m_activeSelf && !m_asset && !m_dying && (m_transform.m_parent is null || m_transform.m_parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (m_activeSelf == value) return;
			bool was = activeInHierarchy;
			m_activeSelf = value;
			if (was != activeInHierarchy) Engine.Activation(this, !was);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) { return Engine.AddComponent(this, type, true); }

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components)
				if (type.IsInstanceOfType(c) && !c.m_destroyed) return c;
			if (m_autoAdd && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract) return AddComponent(type);
			return null;
		}

		public T[] GetComponents<T>() { return GetComponentsInChildren<T>(true, false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive, true); }

		T[] GetComponentsInChildren<T>(bool includeInactive, bool deep)
		{
			List<T> list = new List<T>();
			Collect(list, includeInactive, deep);
			return list.ToArray();
		}

		void Collect<T>(List<T> list, bool includeInactive, bool deep)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in m_components)
				if (c is T t && !c.m_destroyed) list.Add(t);
			if (deep)
				foreach (Transform child in m_transform.m_children) child.gameObject.Collect(list, includeInactive, true);
		}

		public void SendMessage(string methodName, object value = null)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (Component c in m_components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.m_destroyed) continue;
				MethodInfo m = Engine.FindMethod(c.GetType(), methodName, null);
				if (m is null) continue;
				Engine.Invoke((MonoBehaviour)c, m, m.GetParameters().Length == 0 ? null : new object[] { value });
				received = true;
			}
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.s_objects)
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
	}
}
