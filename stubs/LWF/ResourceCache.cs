// Stand-in for the LWF (GREE LWF runtime) Unity renderer's resource cache; no LWF rendering here, so nothing is cached.
using System.Collections.Generic;
using UnityEngine;

namespace LWF.UnityRenderer
{
	public class TextureContext
	{
		public Texture2D texture;
		public string name;
		public TextureContext(Texture2D texture, string name) { this.texture = texture; this.name = name; }
	}

	public class CacheItem<T>
	{
		public T entity;
		public int refCount;
		public CacheItem(T entity) { this.entity = entity; refCount = 1; }
	}

	public class ResourceCache
	{
		static ResourceCache s_instance;
		public Dictionary<string, CacheItem<TextureContext>> textureCache = new Dictionary<string, CacheItem<TextureContext>>();
		public static ResourceCache SharedInstance()
		{
			if (s_instance == null) s_instance = new ResourceCache();
			return s_instance;
		}
	}
}
