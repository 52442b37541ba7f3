// Stand-in for the Unity player loop: UnityPlayer (the driver the player and the tests call) and the engine's state; plain.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class UnityPlayer
	{
		public static void Start(string persistentDataPath)
		{
			Engine.Reset();
			Application.persistentDataPath = persistentDataPath;
			Directory.CreateDirectory(persistentDataPath);
			PlayerPrefs.Load();
			Engine.LoadScene("Init");
		}

		public static void RunFrame() { Engine.RunFrame(); }

		public static void RunSeconds(float seconds)
		{
			double end = Engine.s_time + seconds - 1e-6;
			while (Engine.s_time < end) Engine.RunFrame();
		}

		public static void KeyDown(KeyCode key) { Engine.s_nextKeys.Add(key); }
		public static void Pause(bool paused) { Engine.Broadcast("OnApplicationPause", paused); }
		public static void Quit() { Application.Quit(); }

		public static IEnumerable<GameObject> RootObjects
		{
			get { return Engine.s_objects.Where(go => !go.m_asset && go.transform.m_parent is null).ToArray(); }
		}
	}

	internal static class Engine
	{
		internal const float FrameTime = 1f / 60f;
		internal static readonly List<GameObject> s_objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> s_invokes = new List<Invocation>();
		internal static readonly List<Object> s_pendingDestroy = new List<Object>();
		internal static readonly HashSet<KeyCode> s_keys = new HashSet<KeyCode>(), s_nextKeys = new HashSet<KeyCode>();
		internal static double s_time;
		internal static int s_frame;
		internal static string s_nextScene;
		static readonly Dictionary<(Type, string, string), MethodInfo> s_methods = new Dictionary<(Type, string, string), MethodInfo>();
		static readonly Stack<Type> s_filling = new Stack<Type>();
		static readonly List<MonoBehaviour> s_pending = new List<MonoBehaviour>();

		internal class Invocation
		{
			public MonoBehaviour m_target;
			public string m_method;
			public double m_time;
		}

		internal static void Reset()
		{
			foreach (GameObject go in s_objects)
			{
				go.m_destroyed = true;
				foreach (Component c in go.m_components) c.m_destroyed = true;
			}
			s_objects.Clear(); s_behaviours.Clear(); s_coroutines.Clear(); s_invokes.Clear(); s_pendingDestroy.Clear();
			s_keys.Clear(); s_nextKeys.Clear(); Resources.s_cache.Clear();
			s_time = 0; s_frame = 0; s_nextScene = null;
		}

		internal static void RunFrame()
		{
			s_frame++;
			s_time += FrameTime;
			s_keys.Clear(); s_keys.UnionWith(s_nextKeys); s_nextKeys.Clear();
			MonoBehaviour[] all = s_behaviours.ToArray();
			foreach (MonoBehaviour mb in all)
				if (!mb.m_started && !mb.m_destroyed && mb.isActiveAndEnabled)
				{
					mb.m_started = true;
					if (Call(mb, "Start") is IEnumerator routine) mb.StartCoroutine(routine);
				}
			foreach (MonoBehaviour mb in all)
				if (mb.m_started && !mb.m_destroyed && mb.isActiveAndEnabled) Call(mb, "Update");
			foreach (Invocation i in s_invokes.Where(i => i.m_time <= s_time + 1e-6).ToArray())
			{
				s_invokes.Remove(i);
				if (!i.m_target.m_destroyed) Call(i.m_target, i.m_method);
			}
			foreach (Coroutine co in s_coroutines.ToArray())
				if (!co.m_done && co.m_frame != s_frame && Ready(co)) Step(co);
			s_coroutines.RemoveAll(co => co.m_done);
			while (s_pendingDestroy.Count > 0)
			{
				Object[] list = s_pendingDestroy.ToArray();
				s_pendingDestroy.Clear();
				foreach (Object o in list) DestroyNow(o);
			}
			if (s_nextScene != null)
			{
				string scene = s_nextScene;
				s_nextScene = null;
				LoadScene(scene);
			}
			s_keys.Clear();
		}

		internal static void LoadScene(string scene)
		{
			foreach (GameObject go in s_objects.ToArray())
				if (!go.m_asset && go.transform.m_parent is null && !go.m_dontDestroy && !go.m_destroyed) DestroyNow(go);
			string name = scene + "Scene";
			Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null)
				?? Assembly.Load("Assembly-CSharp").GetType(name, true);
			new GameObject(name, type);
		}

		internal static void Broadcast(string method, params object[] args)
		{
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
				if (mb.m_awoken && !mb.m_destroyed) Call(mb, method, args);
		}

		static bool Ready(Coroutine co)
		{
			if (co.m_owner.m_destroyed || !co.m_owner.gameObject.activeInHierarchy)
			{
				co.m_done = true;
				return false;
			}
			if (co.m_wait is WaitForSeconds) return s_time >= co.m_resumeAt - 1e-6;
			if (co.m_wait is Coroutine inner) return inner.m_done;
			return true;
		}

		internal static void Step(Coroutine co)
		{
			co.m_frame = s_frame;
			try
			{
				if (!co.m_routine.MoveNext()) { co.m_done = true; return; }
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e);
				co.m_done = true;
				return;
			}
			object wait = co.m_routine.Current;
			if (wait is WaitForSeconds w) co.m_resumeAt = s_time + w.m_seconds;
			if (wait is IEnumerator nested) wait = co.m_owner.StartCoroutine(nested);
			co.m_wait = wait;
		}

		internal static void StopCoroutines(MonoBehaviour mb)
		{
			foreach (Coroutine co in s_coroutines)
				if (ReferenceEquals(co.m_owner, mb)) co.m_done = true;
		}

		internal static MethodInfo FindMethod(Type type, string name, Type[] parameters)
		{
			var key = (type, name, parameters is null ? "*" : string.Join(",", parameters.Select(p => p.Name)));
			if (!s_methods.TryGetValue(key, out MethodInfo found))
			{
				for (Type t = type; found is null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && (parameters is null ? m.GetParameters().Length <= 1
							: m.GetParameters().Select(p => p.ParameterType).SequenceEqual(parameters)));
				s_methods[key] = found;
			}
			return found;
		}

		internal static object Call(MonoBehaviour mb, string name, params object[] args)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, args.Select(a => a.GetType()).ToArray());
			return m is null ? null : Invoke(mb, m, args.Length == 0 ? null : args);
		}

		internal static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine(e.InnerException);
				return null;
			}
		}

		internal static Component AddComponent(GameObject go, Type type, bool enabled)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_gameObject = go;
			if (c is Behaviour b) b.m_enabled = enabled;
			go.m_components.Add(c);
			int mark = s_pending.Count;
			Fill(c, go);
			if (c is MonoBehaviour mb)
			{
				s_behaviours.Add(mb);
				if (go.m_placeholder && s_filling.Count > 0) { s_pending.Insert(mark, mb); return c; } // woken after its owner, parents first
				List<MonoBehaviour> pending = s_pending.GetRange(mark, s_pending.Count - mark);
				s_pending.RemoveRange(mark, pending.Count);
				foreach (MonoBehaviour m in pending.Prepend(mb))
				{
					if (m != mb && m.m_awoken) continue; // an activation woke it already
					if (m.gameObject.activeInHierarchy) Awake(m);
					if (m.gameObject.activeInHierarchy && m.m_enabled && !m.m_destroyed) Call(m, "OnEnable");
				}
			}
			return c;
		}

		static void Awake(MonoBehaviour mb)
		{
			if (mb.m_awoken) return;
			mb.m_awoken = true;
			Call(mb, "Awake");
		}

		static void Fill(Component c, GameObject go)
		{
			s_filling.Push(c.GetType());
			for (Type t = c.GetType(); t.Assembly != typeof(Object).Assembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))
						|| f.GetValue(c) != null) continue;
					Type ft = f.FieldType, et = ft.IsArray ? ft.GetElementType() : ft;
					if (!(et == typeof(GameObject) || et == typeof(Sprite) || et == typeof(Texture2D) || et == typeof(AudioClip)
						|| typeof(Component).IsAssignableFrom(et) && !et.IsAbstract)) continue;
					if (!ft.IsArray) { f.SetValue(c, Placeholder(et, f.Name, go)); continue; }
					Array array = Array.CreateInstance(et, 5);
					for (int i = 0; i < 5; i++) array.SetValue(Placeholder(et, f.Name + "[" + i + "]", go), i);
					f.SetValue(c, array);
				}
			s_filling.Pop();
		}

		static object Placeholder(Type type, string name, GameObject parent)
		{
			if (type == typeof(Sprite)) return Sprite.Blank(name);
			if (type == typeof(Texture2D)) return new Texture2D(100, 100) { name = name };
			if (type == typeof(AudioClip)) return new AudioClip { name = name };
			if (s_filling.Contains(type) || s_filling.Count > 8) return null;
			GameObject go = new GameObject(name) { m_autoAdd = true, m_placeholder = true };
			go.transform.m_parent = parent.transform;
			parent.transform.m_children.Add(go.transform);
			return type == typeof(GameObject) ? go : (object)go.GetComponent(type);
		}

		internal static void Activation(GameObject go, bool active)
		{
			foreach (Component c in go.m_components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.m_destroyed || go.activeInHierarchy != active) continue;
				if (active) Awake(mb);
				else StopCoroutines(mb);
				if (mb.m_enabled && mb.m_awoken && go.activeInHierarchy == active) Call(mb, active ? "OnEnable" : "OnDisable");
			}
			foreach (Transform child in go.transform.m_children.ToArray())
				if (child.gameObject.m_activeSelf) Activation(child.gameObject, active);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b is MonoBehaviour mb && mb.m_awoken && !mb.m_destroyed && mb.gameObject.activeInHierarchy) Call(mb, mb.m_enabled ? "OnEnable" : "OnDisable");
		}

		internal static GameObject Clone(GameObject src, Transform parent, bool worldPositionStays, bool root)
		{
			GameObject go = new GameObject(root ? src.name + "(Clone)" : src.name) { m_activeSelf = src.m_activeSelf, m_autoAdd = src.m_autoAdd || src.m_asset };
			Transform s = src.transform, t = go.transform;
			if (!(parent is null)) { t.m_parent = parent; parent.m_children.Add(t); }
			t.localPosition = s.localPosition;
			if (root && worldPositionStays) t.position = s.position;
			t.localScale = s.localScale;
			t.localEulerAngles = s.localEulerAngles;
			((RectTransform)t).sizeDelta = ((RectTransform)s).sizeDelta;
			foreach (Transform child in s.m_children.ToArray())
				if (!child.gameObject.m_placeholder) Clone(child.gameObject, t, false, false);
			foreach (Component c in src.m_components.ToArray())
				if (!(c is Transform) && !c.m_destroyed && !go.m_components.Any(k => k.GetType() == c.GetType()))
					AddComponent(go, c.GetType(), !(c is Behaviour b) || b.m_enabled);
			return go;
		}

		static void DestroyNow(Object o)
		{
			if (o.m_destroyed) return;
			if (o is GameObject go)
			{
				bool was = go.activeInHierarchy;
				go.m_dying = true;
				if (was) Activation(go, false);
				Finish(go);
			}
			else if (o is Component c && !(c is Transform))
			{
				if (c is MonoBehaviour mb)
				{
					StopCoroutines(mb);
					if (mb.m_awoken && mb.isActiveAndEnabled) Call(mb, "OnDisable");
					if (mb.m_awoken) Call(mb, "OnDestroy");
					s_behaviours.Remove(mb);
				}
				c.m_destroyed = true;
				c.gameObject.m_components.Remove(c);
			}
			else if (!(o is Component)) o.m_destroyed = true;
		}

		static void Finish(GameObject go)
		{
			go.m_dying = true;
			foreach (Transform child in go.transform.m_children.ToArray()) Finish(child.gameObject);
			foreach (Component c in go.m_components)
				if (c is MonoBehaviour mb)
				{
					StopCoroutines(mb);
					if (mb.m_awoken) Call(mb, "OnDestroy");
					s_behaviours.Remove(mb);
				}
			foreach (Component c in go.m_components) c.m_destroyed = true;
			go.m_destroyed = true;
			s_objects.Remove(go);
			go.transform.m_parent?.m_children.Remove(go.transform);
		}
	}
}
