using System;

namespace VGThreadUtil
{
	/// <summary>
	/// 処理をメインスレッドで実行する（ワーカーからは VGThreadPumpBehaviour の Update に渡す）
	/// </summary>
	public class UnityTask
	{
		/// <summary>
		/// 処理をメインスレッドで実行する。ワーカーからは渡すだけで待たない
		/// </summary>
		public static void Exec(Action action)
		{
			VGThreadPumpBehaviour pump = VGThread.Pump;
			if (pump == null) {
				// メインスレッドからはその場で実行
				action();
				return;
			}
			pump.AddTask(new UnityTaskHolder(action));
		}

		/// <summary>
		/// 入れ物の処理をメインスレッドで実行し、終わるまで待つ（直後に Result を読めるように）
		/// </summary>
		public static void Exec(UnityTaskHolder holder)
		{
			VGThreadPumpBehaviour pump = VGThread.Pump;
			if (pump == null) {
				holder.Exec();
				return;
			}
			pump.AddTask(holder);
			holder.Wait();
		}
	}
}
