// Stand-in for UnityEngine (Unity 4.x engine API): Screen, Input, QualitySettings, GUI, GUIUtility, PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Screen
	{
		/// <summary>
		/// These are settable here with a fixed 640 by 960 default, while Unity's Screen.width and
		/// height are read-only and come from the real display.
		/// </summary>
		public static int width { get; set; } = 640;
		public static int height { get; set; } = 960;
	}

	public static class Input
	{
		internal static readonly HashSet<int> s_buttonsDown = new HashSet<int>();
		internal static readonly HashSet<KeyCode> s_keys = new HashSet<KeyCode>();
		public static bool multiTouchEnabled { get; set; } = true;
		public static bool GetMouseButtonDown(int button) { return s_buttonsDown.Contains(button); }
		public static bool GetKey(KeyCode key) { return s_keys.Contains(key); }
		internal static void EndFrame() { s_buttonsDown.Clear(); s_keys.Clear(); }
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; } = 1;
	}

	public static class GUI
	{
		/// <summary>
		/// Nothing is drawn; the text is only kept in s_lastLabel, whereas Unity's GUI.Label
		/// renders it.
		/// </summary>
		public static void Label(Rect position, string text) { GUIUtility.s_lastLabel = text; }
		/// <summary>
		/// With no real slider to drag, this just returns the value clamped to the range.
		/// </summary>
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			float lo = Math.Min(leftValue, rightValue), hi = Math.Max(leftValue, rightValue);
			return Mathf.Clamp(value, lo, hi);
		}
	}

	public class GUIUtility
	{
		internal static string s_lastLabel;
		static string s_copyBuffer = "";
		internal static string systemCopyBuffer
		{
			get { return s_copyBuffer; }
			set { s_copyBuffer = value ?? ""; Console.WriteLine("[clipboard] " + s_copyBuffer); }
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_values;
		static readonly object s_lock = new object();

		internal static string FilePath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");
				if (!string.IsNullOrEmpty(p)) return p;
				string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
				if (string.IsNullOrEmpty(home)) home = Path.GetTempPath();
				return Path.Combine(home, ".vhs_playerprefs.txt");
			}
		}
		static Dictionary<string, string> Values
		{
			get
			{
				if (s_values != null) return s_values;
				s_values = new Dictionary<string, string>();
				string path = FilePath;
				if (File.Exists(path))
					foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) s_values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
					}
				return s_values;
			}
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char c = s[++i];
					b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
				}
				else b.Append(s[i]);
			}
			return b.ToString();
		}
		static void Set(string key, string value)
		{
			// Each change is written to the file at once, while Unity keeps PlayerPrefs changes in
			// memory until Save or quit.
			lock (s_lock) { Values[key] = value; Save(); }
		}
		static string Get(string key)
		{
			lock (s_lock) { string v; return Values.TryGetValue(key, out v) ? v : null; }
		}

		public static void SetInt(string key, int value) { Set(key, "i:" + value); }
		public static void SetFloat(string key, float value) { Set(key, "f:" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, "s:" + value); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			string v = Get(key);
			int r;
			return v != null && v.StartsWith("i:") && int.TryParse(v.Substring(2), out r) ? r : defaultValue;
		}
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			string v = Get(key);
			float r;
			return v != null && v.StartsWith("f:") && float.TryParse(v.Substring(2), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out r) ? r : defaultValue;
		}
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			string v = Get(key);
			return v != null && v.StartsWith("s:") ? v.Substring(2) : defaultValue;
		}
		public static bool HasKey(string key) { return Get(key) != null; }
		public static void DeleteAll() { lock (s_lock) { Values.Clear(); Save(); } }
		public static void Save()
		{
			lock (s_lock)
			{
				StringBuilder b = new StringBuilder();
				foreach (KeyValuePair<string, string> p in Values) b.Append(Escape(p.Key)).Append('\t').Append(Escape(p.Value)).Append('\n');
				string path = FilePath;
				string dir = Path.GetDirectoryName(Path.GetFullPath(path));
				if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
				File.WriteAllText(path, b.ToString(), new UTF8Encoding(false));
			}
		}
	}
}
