// Stand-in for UnityEngine (Unity 4.x engine API): asset types (blank placeholders; TextAsset holds real text).
using System;
using System.Text;

namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; } = 2;
		public virtual int height { get; set; } = 2;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public sealed class AudioClip : Object
	{
		/// <summary>
		/// Every clip lasts one second here unless set internally; Unity gives the clip's real
		/// length.
		/// </summary>
		public float length { get; internal set; } = 1f;
	}

	public class TextAsset : Object
	{
		internal byte[] m_bytes = new byte[0];
		internal TextAsset(string name, byte[] bytes) { this.name = name; m_bytes = bytes ?? new byte[0]; }
		public string text { get { return Encoding.UTF8.GetString(m_bytes); } }
		public byte[] bytes { get { return m_bytes; } }
	}
}
