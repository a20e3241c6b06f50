// Stand-in for UnityEngine: the host's handle on the engine (not Unity API) for the Player and the tests.
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;

namespace UnityEngine
{
	public static class EngineHost
	{
		// Path of the scene/prefab index (default: $UNITY_INDEX, else index.txt in the Resources root).
		public static string IndexPath { get { return SceneIndex.Path; } set { SceneIndex.Path = value; } }
		// Real milliseconds each frame sleeps, so background threads of the game keep pace with simulated time.
		public static int FrameSleepMs { get; set; } = 2;
		// Real seconds a frame waits for WWW requests still running before it goes on.
		public static float NetworkWaitSeconds { get; set; } = 30f;
		public static IList<string> OpenedUrls { get { return Application.s_openedUrls.AsReadOnly(); } }
		public static bool QuitRequested { get { return Application.isQuitting; } }

		// Destroys every object (DontDestroyOnLoad ones too) and loads the scene now.
		public static void LoadScene(string name)
		{
			foreach (GameObject g in Engine.Roots()) g.m_dontDestroy = false;
			Application.LoadNow(name);
		}

		// Back to a fresh start: every object destroyed (DontDestroyOnLoad ones too), coroutines, invokes, the pending
		// level, loaded resources and the parsed index dropped. Simulated time keeps running.
		public static void Reset()
		{
			Engine.Reset();
			Application.Reset();
			Resources.Reset();
			SceneIndex.Reset();
		}

		// One frame: Start (pending) -> Update -> Invoke/coroutines (waits, WWW) -> LateUpdate -> OnGUI -> destroys,
		// a requested level load -> time advances by 1/30 s.
		public static void Frame()
		{
			if (WWW.InFlight > 0)
			{
				DateTime until = DateTime.UtcNow.AddSeconds(NetworkWaitSeconds);
				while (WWW.InFlight > 0 && DateTime.UtcNow < until) Thread.Sleep(1);
			}
			Engine.Frame();
			if (FrameSleepMs > 0) Thread.Sleep(FrameSleepMs);
		}
		public static void RunFrames(int frames) { for (int i = 0; i < frames; i++) Frame(); }
		public static void RunSeconds(float seconds) { RunFrames(Math.Max(1, (int)Math.Ceiling(seconds / Time.FrameSeconds - 1e-4))); }
		// Runs frames until the condition holds (true) or the simulated time runs out (false).
		public static bool RunUntil(Func<bool> condition, float maxSeconds)
		{
			float end = Time.realtimeSinceStartup + maxSeconds;
			while (!condition())
			{
				if (Time.realtimeSinceStartup >= end) return false;
				Frame();
			}
			return true;
		}

		// Taps: a mouse button counts as pressed during the next frame.
		public static void PressMouse(int button) { Input.s_buttonsDown.Add(button); }
		public static void PressKey(KeyCode key) { Input.s_keys.Add(key); }

		public static GameObject[] Roots() { return Engine.Roots().ToArray(); }

		// Finds an object by path "Root/Child/..." (a leading '/' is allowed), inactive ones included; no placeholders are made.
		public static GameObject Find(string path)
		{
			string[] parts = path.TrimStart('/').Split(new[] { '/' }, 2);
			foreach (GameObject r in Engine.Roots())
			{
				if (r.name != parts[0]) continue;
				if (parts.Length == 1) return r;
				Transform t = r.transform.FindExisting(parts[1]);
				if (t != null) return t.gameObject;
			}
			return null;
		}
		public static string PathOf(GameObject g)
		{
			string p = g.name;
			for (Transform t = g.transform.parent; t != null; t = t.parent) p = t.name + "/" + p;
			return p;
		}
		public static bool IsPlaceholder(GameObject g) { return g.m_placeholder; }

		// Sends a message (e.g. OnApplicationPause(true)) to every component of every active object.
		public static void SendToAll(string methodName, object value)
		{
			foreach (GameObject r in Engine.Roots())
				foreach (Transform t in new List<Transform>(r.transform.AllBelow()))
					Messages.Send(t.gameObject, methodName, value, true);
		}

		// The object tree as text: one object a line, indented, with its components; inactive objects marked.
		public static string Tree(GameObject root, bool activeOnly)
		{
			StringBuilder b = new StringBuilder();
			if (root != null) Write(b, root.transform, 0, activeOnly);
			else foreach (GameObject r in Engine.Roots()) Write(b, r.transform, 0, activeOnly);
			return b.ToString();
		}
		static void Write(StringBuilder b, Transform t, int depth, bool activeOnly)
		{
			GameObject g = t.gameObject;
			if (activeOnly && !g.activeSelf) return;
			b.Append(' ', depth * 2).Append(g.name);
			if (!g.activeSelf) b.Append(" [inactive]");
			if (g.m_placeholder) b.Append(" [placeholder]");
			List<string> comps = new List<string>();
			foreach (Component c in g.m_components)
				if (!(c is Transform) && !c.m_destroyed)
					comps.Add(c.GetType().Name + (c is Behaviour && !((Behaviour)c).enabled ? "(disabled)" : ""));
			if (comps.Count > 0) b.Append(" : ").Append(string.Join(", ", comps.ToArray()));
			b.Append('\n');
			foreach (Transform c in t.m_children) Write(b, c, depth + 1, activeOnly);
		}
	}
}
