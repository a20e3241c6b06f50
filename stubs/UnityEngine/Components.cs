// Stand-in for UnityEngine (Unity 4.x engine API): built-in components (audio, camera, colliders, GUIText); no rendering.
using System;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		double m_playStart = -1, m_endAt = -1;
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float time { get { return isPlaying ? (float)(AudioSettings.dspTime - m_playStart) : 0f; } }
		public bool isPlaying
		{
			get
			{
				if (m_endAt < 0 || clip == null) return false;
				if (loop) return true;
				return AudioSettings.dspTime < m_endAt;
			}
		}
		public void Play() { PlayScheduled(AudioSettings.dspTime); }
		public void PlayScheduled(double dspTime)
		{
			if (clip == null) return;
			m_playStart = dspTime;
			m_endAt = dspTime + clip.length / (pitch <= 0 ? 1f : pitch);
		}
		public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1f); }
		public void PlayOneShot(AudioClip c, float volumeScale) { if (c != null) Debug.Log("[audio] one shot " + c.name); }
		public void Stop() { m_endAt = -1; m_playStart = -1; }
		public void Pause() { Stop(); }
	}

	public static class AudioSettings
	{
		public static double dspTime { get { return Time.realtimeSinceStartup; } }
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (Component c in Engine.AllLiveComponents())
					if (c is Camera && c.gameObject.tag == "MainCamera" && c.gameObject.activeInHierarchy) return (Camera)c;
				return current;
			}
		}
		public static Camera current
		{
			get
			{
				foreach (Component c in Engine.AllLiveComponents())
					if (c is Camera && c.gameObject.activeInHierarchy && ((Camera)c).enabled) return (Camera)c;
				return null;
			}
		}
		public static Camera[] allCameras { get { return Array.ConvertAll(Object.FindObjectsOfType(typeof(Camera)), o => (Camera)o); } }
		public int cullingMask { get; set; } = -1;
		public float depth { get; set; }
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 1f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float fieldOfView { get; set; } = 60f;
		public Color backgroundColor { get; set; }
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
		public float aspect { get { return (float)Screen.width / Screen.height; } }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
		public Vector3 center { get; set; }
	}

	public class GUIElement : Behaviour { }

	public class GUIText : GUIElement
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
		public int fontSize { get; set; }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material material { get; set; }
		public Material sharedMaterial { get { return material; } set { material = value; } }
	}
}
