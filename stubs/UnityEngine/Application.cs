// Stand-in for UnityEngine (Unity 4.x engine API): Application (scene loading from the index, OpenURL, Quit) and Resources.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		internal static readonly List<string> s_openedUrls = new List<string>();
		static AsyncOperation s_pendingOp;
		static string s_pendingLevel;

		/// <summary>
		/// Fixed to Android whatever the host is, while Unity reports the platform it runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static int targetFrameRate { get; set; } = -1;
		public static string loadedLevelName { get; private set; } = "";
		public static bool isQuitting { get; private set; }
		public static string persistentDataPath { get { return DataDir("persistent"); } }
		public static string temporaryCachePath { get { return DataDir("cache"); } }
		// beside the PlayerPrefs file
		static string DataDir(string sub)
		{
			string d = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(PlayerPrefs.FilePath)), "vhs_" + sub);
			Directory.CreateDirectory(d);
			return d;
		}

		public static void OpenURL(string url)
		{
			// The address is only recorded and printed; Unity hands it to the system to open.
			s_openedUrls.Add(url);
			Console.WriteLine("[OpenURL] " + url);
		}
		public static void Quit()
		{
			// The process keeps running: this stub only sets isQuitting, where Unity's Quit ends
			// the player.
			isQuitting = true;
			Console.WriteLine("[Application.Quit]");
		}

		public static void LoadLevel(string name)
		{
			s_pendingLevel = name;
			s_pendingOp = null;
		}
		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			s_pendingLevel = name;
			s_pendingOp = op;
			return op;
		}

		// end of frame: a requested load happens (an async one once allowSceneActivation is set)
		internal static void EndOfFrame()
		{
			if (s_pendingLevel == null) return;
			if (s_pendingOp != null)
			{
				// The load takes no time here: progress reads 0.9 from the first frame end and 1
				// once activation is allowed, unlike Unity, where it rises as the scene loads.
				s_pendingOp.m_progress = 0.9f;
				if (!s_pendingOp.allowSceneActivation) return;
			}
			string level = s_pendingLevel;
			AsyncOperation op = s_pendingOp;
			s_pendingLevel = null;
			s_pendingOp = null;
			LoadNow(level);
			if (op != null) { op.m_progress = 1f; op.m_done = true; }
		}

		internal static void Reset()
		{
			s_pendingLevel = null;
			s_pendingOp = null;
			s_openedUrls.Clear();
			isQuitting = false;
			loadedLevelName = "";
		}

		internal static void LoadNow(string name)
		{
			foreach (GameObject g in Engine.Roots())
				if (!g.m_dontDestroy) Engine.DestroyNow(g);
			loadedLevelName = name;
			SceneIndex.BuildScene(name);
		}
	}

	public static class Resources
	{
		static string s_root;
		static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();
		static readonly string[] TextExtensions = { ".txt", ".json", ".bytes", ".xml", ".csv", ".html", ".htm", ".yaml" };

		// Resources root: $UNITY_RESOURCES, else 002_Assets/src/Assets/Resources found upward from the program or the working directory.
		internal static string Root
		{
			get
			{
				if (s_root != null) return s_root;
				string env = Environment.GetEnvironmentVariable("UNITY_RESOURCES");
				if (!string.IsNullOrEmpty(env)) return s_root = Path.GetFullPath(env);
				foreach (string start in new[] { AppDomain.CurrentDomain.BaseDirectory, Directory.GetCurrentDirectory() })
					for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
					{
						string p = Path.Combine(d.FullName, "002_Assets", "src", "Assets", "Resources");
						if (Directory.Exists(p)) return s_root = p;
						p = Path.Combine(d.FullName, "main", "002_Assets", "src", "Assets", "Resources");
						if (Directory.Exists(p)) return s_root = p;
					}
				return s_root = Path.Combine(Directory.GetCurrentDirectory(), "Resources");
			}
			set { s_root = value; }
		}

		public static Object Load(string path) { return Load(path, null); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type type)
		{
			if (string.IsNullOrEmpty(path)) return null;
			string key = path + "|" + (type == null ? "" : type.FullName);
			Object o;
			if (s_loaded.TryGetValue(key, out o) && o) return o;
			o = LoadUncached(path, type);
			if (o != null) s_loaded[key] = o;
			return o;
		}
		static Object LoadUncached(string path, Type type)
		{
			if (type == null || type == typeof(Object) || type == typeof(GameObject))
			{
				GameObject prefab = SceneIndex.Prefab(path);
				if (prefab != null || type == typeof(GameObject)) return prefab;
			}
			if (type == null || typeof(TextAsset).IsAssignableFrom(type))
			{
				TextAsset t = ReadText(path);
				if (t != null || type != null) return t;
			}
			if (type == null || type == typeof(Object)) type = GuessType(path);
			// A path with no prefab or text file still gives a blank asset here, where Unity's
			// Resources.Load returns null.
			return Placeholder(path, type);
		}
		static Type GuessType(string path)
		{
			string top = path.Split('/')[0].ToUpperInvariant();
			return top == "BGM" || top == "SE" || top == "VOICE" || top == "SOUND" ? typeof(AudioClip) : typeof(Texture2D);
		}
		internal static TextAsset ReadText(string path)
		{
			foreach (string ext in TextExtensions)
			{
				string f = Path.Combine(Root, path.Replace('/', Path.DirectorySeparatorChar) + ext);
				if (File.Exists(f)) return new TextAsset(Path.GetFileName(path), File.ReadAllBytes(f));
			}
			return null;
		}
		// A blank asset of the requested type standing for art; prefabs come from the index.
		internal static Object Placeholder(string path, Type type)
		{
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (type == typeof(GameObject))
			{
				GameObject prefab = SceneIndex.Prefab(path);
				if (prefab != null) return prefab;
				GameObject g = new GameObject(name, true);
				g.m_fromIndex = true;
				return g;
			}
			if (typeof(TextAsset).IsAssignableFrom(type)) return ReadText(path) ?? new TextAsset(name, new byte[0]);
			// Texture placeholders are 2x2 blanks, not the size of any real art.
			if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D(2, 2) { name = name };
			if (type == typeof(AudioClip)) return new AudioClip { name = name };
			if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract && !typeof(Component).IsAssignableFrom(type)
				&& type.GetConstructor(Type.EmptyTypes) != null)
			{
				Object o = (Object)Activator.CreateInstance(type);
				o.name = name;
				return o;
			}
			return null;
		}

		internal static void Reset() { s_loaded.Clear(); }

		public static void UnloadAsset(Object asset)
		{
			foreach (string k in new List<string>(s_loaded.Keys))
				if (ReferenceEquals(s_loaded[k], asset)) s_loaded.Remove(k);
		}
		public static AsyncOperation UnloadUnusedAssets()
		{
			// Every cached non-GameObject is dropped whether or not it is still used; Unity
			// unloads only assets nothing refers to.
			foreach (string k in new List<string>(s_loaded.Keys))
				if (!(s_loaded[k] is GameObject)) s_loaded.Remove(k);
			return new AsyncOperation { m_done = true, m_progress = 1f };
		}
	}
}
