// Stand-in for the Unity engine: Resources (text assets read from the Resources folder beside the program; prefabs the host registers per path; other assets blank), TextAsset, ScriptableObject.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public static class Resources
	{
		/// <summary>The folder that stands for Unity's Resources: src/Resources, copied beside the built program.</summary>
		public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		/// <summary>A registered prefab's asset (or its root's component of the type); a file under the root with that path (any extension) is a TextAsset; anything else asked for is a blank placeholder of the type.</summary>
		public static Object Load(string path, Type type)
		{
			GameObject prefab = Prefab(path);
			if (prefab != null && (type == typeof(Object) || type == typeof(GameObject))) return prefab;
			if (prefab != null && typeof(Component).IsAssignableFrom(type)) return prefab.GetComponent(type);
			string file = Find(path);
			if (file != null && type.IsAssignableFrom(typeof(TextAsset)))
				return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) };
			if (typeof(TextAsset).IsAssignableFrom(type)) return null;
			string name = Path.GetFileName(path);
			if (type == typeof(Object) || type == typeof(GameObject)) return new GameObject(name, false);
			if (typeof(ScriptableObject).IsAssignableFrom(type)) { ScriptableObject s = ScriptableObject.CreateInstance(type); s.name = name; return s; }
			if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(1, 1) { name = name };
			if (type.IsAbstract || typeof(Component).IsAssignableFrom(type) || type.GetConstructor(Type.EmptyTypes) == null) return null;
			Object blank = (Object)Activator.CreateInstance(type);
			blank.name = name;
			return blank;
		}

		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
		public static Object[] LoadAll(string path, Type type)
		{
			string dir = Path.Combine(Root, path);
			if (!Directory.Exists(dir)) return new Object[0];
			return Directory.GetFiles(dir).Select(f => Load(Path.Combine(path, Path.GetFileNameWithoutExtension(f)), type)).Where(o => o != null).ToArray();
		}
		public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }
		public static void UnloadAsset(Object asset) { }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

		static readonly Dictionary<string, GameObject> prefabAssets = new Dictionary<string, GameObject>();

		/// <summary>The prefab registered for the path (Host.RegisterPrefab), built once as an asset outside the scene; null when none is registered.</summary>
		static GameObject Prefab(string path)
		{
			if (!Host.Prefabs.TryGetValue(path, out Action<GameObject> build)) return null;
			if (prefabAssets.TryGetValue(path, out GameObject asset) && asset != null) return asset;
			asset = new GameObject(Path.GetFileName(path), false);
			GameObject.assetDepth++;
			try { build(asset); }
			finally { GameObject.assetDepth--; }
			return prefabAssets[path] = asset;
		}

		/// <summary>Drops the built asset of a path (all of them for null), so that the next Load builds it again.</summary>
		internal static void Forget(string path)
		{
			if (path == null) prefabAssets.Clear();
			else prefabAssets.Remove(path);
		}

		static string Find(string path)
		{
			string full = Path.Combine(Root, path);
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			string name = Path.GetFileName(full);
			return Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name || Path.GetFileName(f) == name);
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
	}

	public class TextAsset : Object
	{
		readonly byte[] data;
		public TextAsset() : this(new byte[0]) { }
		public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text)) { }
		internal TextAsset(byte[] bytes) { data = bytes; }
		public byte[] bytes { get { return data; } }
		public string text { get { return new UTF8Encoding(false).GetString(data).TrimStart('\uFEFF'); } }
		public override string ToString() { return text; }
	}

	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject s = (ScriptableObject)Activator.CreateInstance(type, true);
			s.name = "";
			PlayerLoop.Send(s, "Awake");
			PlayerLoop.Send(s, "OnEnable");
			return s;
		}
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance(string className)
		{
			Type t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(x => x != null);
			return t == null ? null : CreateInstance(t);
		}
	}
}
