// Stand-in for UnityEngine (Unity 4.x engine API): asset types (blank placeholders; TextAsset holds real text).
using System;
using System.Text;

namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; } = 2;
		public virtual int height { get; set; } = 2;
		public FilterMode filterMode { get; set; }
		public TextureWrapMode wrapMode { get; set; }
	}
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { this.format = format; }
		public TextureFormat format { get; private set; } = TextureFormat.RGBA32;
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length == 0) return false;
			m_data = data;
			return true;
		}
		internal byte[] m_data;
		public void Apply() { m_applied = true; }
		internal bool m_applied;
	}

	public sealed class AudioClip : Object
	{
		public float length { get; internal set; } = 1f;
		public int samples { get { return (int)(length * frequency); } }
		public int frequency { get { return 44100; } }
		public int channels { get { return 2; } }
	}

	public class Material : Object
	{
		public Texture mainTexture { get; set; }
		public Color color { get; set; } = Color.white;
		public Shader shader { get; set; }
	}
	public sealed class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}
	public class Font : Object { }
	public class Mesh : Object { }

	public class TextAsset : Object
	{
		internal byte[] m_bytes = new byte[0];
		public TextAsset() { }
		internal TextAsset(string name, byte[] bytes) { this.name = name; m_bytes = bytes ?? new byte[0]; }
		public string text { get { return Encoding.UTF8.GetString(m_bytes); } }
		public byte[] bytes { get { return m_bytes; } }
		public override string ToString() { return text; }
	}
}
