// Stand-in for UnityEngine (Unity 4.x engine API): WWW (real HTTP on a background thread), Caching, AssetBundle placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static int s_inFlight;
		internal static int InFlight { get { return s_inFlight; } }

		readonly string m_url;
		volatile bool m_done;
		byte[] m_bytes = new byte[0];
		string m_error;
		float m_progress;
		AssetBundle m_bundle;
		int m_cacheVersion = -1;

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			m_url = url;
			Start(postData, headers);
		}
		WWW(string url, int version)
		{
			m_url = url;
			m_cacheVersion = version;
			byte[] cached = Caching.Get(url, version);
			if (cached != null)
			{
				m_bytes = cached;
				m_progress = 1f;
				m_done = true;
			}
			else Start(null, null);
		}
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url, version); }

		void Start(byte[] postData, Dictionary<string, string> headers)
		{
			Interlocked.Increment(ref s_inFlight);
			Thread t = new Thread(() => Run(postData, headers));
			t.IsBackground = true;
			t.Start();
		}

		void Run(byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				HttpWebRequest req = (HttpWebRequest)WebRequest.Create(m_url);
				req.Method = postData != null ? "POST" : "GET";
				req.Timeout = 60000;
				if (headers != null)
					foreach (KeyValuePair<string, string> h in headers)
					{
						if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) req.ContentType = h.Value;
						else if (string.Equals(h.Key, "User-Agent", StringComparison.OrdinalIgnoreCase)) req.UserAgent = h.Value;
						else req.Headers[h.Key] = h.Value;
					}
				if (postData != null)
				{
					if (req.ContentType == null) req.ContentType = "application/x-www-form-urlencoded";
					req.ContentLength = postData.Length;
					using (Stream s = req.GetRequestStream()) s.Write(postData, 0, postData.Length);
				}
				HttpWebResponse resp;
				try { resp = (HttpWebResponse)req.GetResponse(); }
				catch (WebException e)
				{
					resp = e.Response as HttpWebResponse;
					if (resp == null) throw;
				}
				using (resp)
				{
					byte[] body = ReadAll(resp);
					m_bytes = body;
					int code = (int)resp.StatusCode;
					if (code >= 400) m_error = code + " " + resp.StatusDescription;
					else if (m_cacheVersion >= 0) Caching.Put(m_url, m_cacheVersion, body);
				}
			}
			catch (Exception e)
			{
				m_error = e is WebException ? "Couldn't connect to host: " + e.Message : e.Message;
			}
			finally
			{
				m_progress = 1f;
				m_done = true;
				Interlocked.Decrement(ref s_inFlight);
			}
		}

		static byte[] ReadAll(HttpWebResponse resp)
		{
			using (Stream s = resp.GetResponseStream())
			using (MemoryStream ms = new MemoryStream())
			{
				s.CopyTo(ms);
				return ms.ToArray();
			}
		}

		public string url { get { return m_url; } }
		public bool isDone { get { return m_done; } }
		public float progress { get { return m_progress; } }
		public string error { get { return m_done ? m_error : null; } }
		public byte[] bytes { get { return m_done ? m_bytes : new byte[0]; } }
		public string text { get { return m_done ? Encoding.UTF8.GetString(m_bytes) : ""; } }
		public AssetBundle assetBundle
		{
			get
			{
				if (!m_done || m_error != null) return null;
				if (m_bundle == null) m_bundle = AssetBundle.FromBytes(m_url, m_bytes);
				return m_bundle;
			}
		}
		/// <summary>
		/// This only drops the bundle reference and lets the download thread run on, whereas
		/// Unity's Dispose also stops a request still in progress.
		/// </summary>
		public void Dispose() { m_bundle = null; }

		public static string EscapeURL(string s)
		{
			StringBuilder b = new StringBuilder();
			foreach (byte c in Encoding.UTF8.GetBytes(s))
			{
				if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.') b.Append((char)c);
				else if (c == ' ') b.Append('+');
				else b.Append('%').Append(c.ToString("x2"));
			}
			return b.ToString();
		}
	}

	public static class Caching
	{
		static readonly Dictionary<string, KeyValuePair<int, byte[]>> s_cache = new Dictionary<string, KeyValuePair<int, byte[]>>();
		static readonly object s_lock = new object();
		/// <summary>
		/// The cache lives only in memory for the life of the process, unlike Unity's Caching,
		/// which keeps downloaded bundles on disk. The query string is left out of the key.
		/// </summary>
		static string Key(string url) { int q = url.IndexOf('?'); return q < 0 ? url : url.Substring(0, q); }
		internal static void Put(string url, int version, byte[] data) { lock (s_lock) s_cache[Key(url)] = new KeyValuePair<int, byte[]>(version, data); }
		internal static byte[] Get(string url, int version)
		{
			lock (s_lock)
			{
				KeyValuePair<int, byte[]> e;
				return s_cache.TryGetValue(Key(url), out e) && e.Key == version ? e.Value : null;
			}
		}
		public static bool IsVersionCached(string url, int version) { return Get(url, version) != null; }
		public static bool CleanCache() { lock (s_lock) s_cache.Clear(); return true; }
	}

	// A placeholder bundle: its bytes are UTF-8 text naming the assets it holds, one name a line ('#' starts a comment).
	public class AssetBundle : Object
	{
		readonly HashSet<string> m_names = new HashSet<string>();
		bool m_unloaded;
		readonly Dictionary<string, Object> m_loaded = new Dictionary<string, Object>();

		internal static AssetBundle FromBytes(string url, byte[] bytes)
		{
			AssetBundle b = new AssetBundle();
			b.name = Path.GetFileNameWithoutExtension(new Uri(url, UriKind.RelativeOrAbsolute).IsAbsoluteUri ? new Uri(url).AbsolutePath : url);
			string text = Encoding.UTF8.GetString(bytes ?? new byte[0]);
			foreach (string raw in text.Split('\n'))
			{
				string line = raw.Trim();
				if (line.Length > 0 && !line.StartsWith("#") && line.IndexOf('\0') < 0) b.m_names.Add(line);
			}
			return b;
		}
		public bool Contains(string name) { return !m_unloaded && m_names.Contains(name); }
		public Object Load(string name, Type type)
		{
			if (!Contains(name)) return null;
			string key = name + "|" + type.FullName;
			Object o;
			if (m_loaded.TryGetValue(key, out o) && o) return o;
			o = Resources.Placeholder(name, type);
			if (o != null) m_loaded[key] = o;
			return o;
		}
		public void Unload(bool unloadAllLoadedObjects)
		{
			m_unloaded = true;
			if (unloadAllLoadedObjects) foreach (Object o in m_loaded.Values) o.m_destroyed = true;
			m_loaded.Clear();
		}
	}
}
