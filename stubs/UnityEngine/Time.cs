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
		public static float unscaledDeltaTime { get { return FrameSeconds; } }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get { return time - s_levelLoadTime; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount { get; private set; }
		public static float timeScale
		{
			get { return s_timeScale; }
			set { s_timeScale = value < 0 ? 0 : value; }
		}
		static float s_levelLoadTime;
		internal static void LevelLoaded() { s_levelLoadTime = time; }
		internal static void Advance()
		{
			deltaTime = FrameSeconds * s_timeScale;
			time += deltaTime;
			realtimeSinceStartup += FrameSeconds;
			frameCount++;
		}
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }
		public static void Log(object message) { Console.WriteLine(message); }
		public static void Log(object message, Object context) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
		public static void Break() { Console.WriteLine("Debug.Break"); }
	}
}
