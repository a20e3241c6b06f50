// Stand-in for UnityEngine (Unity 4.x engine API): Android JNI bridge; this host has no Java VM, so every call fails as a missing Java class would.
using System;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	public sealed class AndroidJavaException : Exception
	{
		public AndroidJavaException(string message) : base(message) { }
	}

	public class AndroidJavaObject : IDisposable
	{
		protected readonly string m_className;
		/// <summary>
		/// The constructor always throws here, so no instance ever exists; Unity on Android builds
		/// the Java object through JNI.
		/// </summary>
		public AndroidJavaObject(string className, params object[] args) { m_className = className; throw Missing(className); }
		internal static AndroidJavaException Missing(string what) { return new AndroidJavaException("java.lang.ClassNotFoundException: " + what + " (no Java VM on this host)"); }
		public void Call(string methodName, params object[] args) { throw Missing(m_className + "." + methodName); }
		public T Call<T>(string methodName, params object[] args) { throw Missing(m_className + "." + methodName); }
		public void CallStatic(string methodName, params object[] args) { throw Missing(m_className + "." + methodName); }
		public T CallStatic<T>(string methodName, params object[] args) { throw Missing(m_className + "." + methodName); }
		public T Get<T>(string fieldName) { throw Missing(m_className + "." + fieldName); }
		public T GetStatic<T>(string fieldName) { throw Missing(m_className + "." + fieldName); }
		public void Set<T>(string fieldName, T val) { throw Missing(m_className + "." + fieldName); }
		public void Dispose() { GC.SuppressFinalize(this); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public static class AndroidJNI
	{
		const int JNI_ERR = -1;
		/// <summary>
		/// These give -1 (JNI_ERR) here, where Unity's JNI calls return 0 on success.
		/// </summary>
		public static int AttachCurrentThread() { return JNI_ERR; }
		public static int DetachCurrentThread() { return JNI_ERR; }
		public static int PushLocalFrame(int capacity) { return JNI_ERR; }
		public static IntPtr PopLocalFrame(IntPtr result) { return IntPtr.Zero; }
	}
}
