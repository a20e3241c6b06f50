// Stand-in for UnityEngine (Unity 4.x engine API): built-in components (audio, camera, colliders, GUIText); no rendering.
using System;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		double m_endAt = -1;
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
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
			// No sound is produced: playing only sets when isPlaying turns false, from the clip
			// length divided by pitch.
			m_endAt = dspTime + clip.length / (pitch <= 0 ? 1f : pitch);
		}
		public void Stop() { m_endAt = -1; }
	}

	public static class AudioSettings
	{
		public static double dspTime { get { return Time.realtimeSinceStartup; } }
	}

	public class Camera : Behaviour
	{
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
	}

	public class GUIText : Behaviour
	{
		public string text { get; set; } = "";
	}
}
