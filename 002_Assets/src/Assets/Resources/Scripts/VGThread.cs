/*
 * Starts background threads that carry, in a thread-static field, the pump read on the creating
 * thread. UnityTask calls on those threads hand their work to that pump. The creating thread sees
 * null and runs the work in place.
 */
using System;
using System.Threading;

namespace VGThreadUtil
{
	/// <summary>
	/// ワーカースレッドを起こす
	/// </summary>
	public class VGThread
	{
		// ワーカーがメインスレッドへ処理を渡すポンプ（メインスレッドではnull）
		[ThreadStatic]
		static VGThreadPumpBehaviour _pump;

		public static VGThreadPumpBehaviour Pump
		{
			get { return _pump; }
		}

		/// <summary>
		/// スレッドを起こして処理を実行する。ポンプは呼び出し側（メインスレッド）で用意する
		/// </summary>
		public static Thread CreateThread(Action action)
		{
			VGThreadPumpBehaviour pump = VGThreadPumpBehaviour.Instance;
			Thread thread = new Thread(() => {
				_pump = pump;
				action();
			});
			thread.IsBackground = true;
			thread.Start();
			return thread;
		}
	}
}
