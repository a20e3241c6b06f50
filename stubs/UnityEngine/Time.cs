// Stand-in for UnityEngine (Unity 4.x engine API): simulated time (1/30 s a frame), Debug output to stdout.
using System;

namespace UnityEngine
{
	public static class Time
	{
		public const float FrameSeconds = 1f / 30f;
		static float s_timeScale = 1f;
		public static float time { get; private set; }
		public static float deltaTime { get; private set; } = FrameSeconds;
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale
		{
			get { return s_timeScale; }
			set { s_timeScale = value < 0 ? 0 : value; }
		}
		internal static void Advance()
		{
			deltaTime = FrameSeconds * s_timeScale;
			time += deltaTime;
			// Real time grows by a fixed 1/30 s a frame here, not with the wall clock as in Unity.
			realtimeSinceStartup += FrameSeconds;
			frameCount++;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
	}
}
