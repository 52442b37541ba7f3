// Stand-in for Unity's Resources and its assets (TextAsset, ScriptableObject, Sprite, Texture2D, AudioClip): files under the output's Resources folder, blank art; plain.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();

		public static T Load<T>(string path) where T : Object
		{
			Type type = typeof(T);
			if (type == typeof(TextAsset) || typeof(ScriptableObject).IsAssignableFrom(type))
			{
				string file = FindFile(path);
				if (file == null) return null;
				string text = File.ReadAllText(file);
				T asset = type == typeof(TextAsset) ? new TextAsset(text) as T : JsonConvert.DeserializeObject<T>(text);
				asset.name = Path.GetFileNameWithoutExtension(file);
				return asset;
			}
			string key = type.Name + ":" + path.ToLowerInvariant();
			if (!s_cache.TryGetValue(key, out Object cached))
			{
				if (type == typeof(GameObject)) cached = new GameObject(path.Split('/').Last()) { m_asset = true, m_autoAdd = true };
				else if (type == typeof(Sprite)) cached = Sprite.Blank(path);
				else if (type == typeof(Texture2D)) cached = new Texture2D(100, 100) { name = path };
				else if (type == typeof(AudioClip)) cached = new AudioClip { name = path };
				s_cache[key] = cached;
			}
			return cached as T;
		}

		static string FindFile(string path)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			string[] parts = path.Split('/');
			for (int i = 0; i < parts.Length && dir != null; i++)
			{
				if (!Directory.Exists(dir)) return null;
				string part = parts[i];
				dir = i < parts.Length - 1
					? Directory.GetDirectories(dir).OrderBy(d => d).FirstOrDefault(d => string.Equals(Path.GetFileName(d), part, StringComparison.OrdinalIgnoreCase))
					: Directory.GetFiles(dir).OrderBy(f => f).FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), part, StringComparison.OrdinalIgnoreCase));
			}
			return dir;
		}
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; }
	}

	public class ScriptableObject : Object { }

	public class AudioClip : Object { }

	public class Texture2D : Object
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public int width { get; }
		public int height { get; }
		public bool LoadImage(byte[] data) { return data.Length > 0; }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, name = texture.name }; }
		internal static Sprite Blank(string name) { return Create(new Texture2D(100, 100) { name = name }, default(Rect), default(Vector2)); }
	}
}
