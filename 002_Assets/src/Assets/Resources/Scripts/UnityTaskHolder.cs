/*
 * Pairs one action with a manual-reset event. Exec runs the action through the overridable Run,
 * logs any exception, and then signals; Abort signals without running anything. Either way Wait
 * returns, and later Wait calls don't block, because the event is never reset.
 */
using System;
using System.Threading;
using UnityEngine;

namespace VGThreadUtil
{
	/// <summary>
	/// メインスレッドで実行する処理の入れ物。実行するか中止されると完了になる
	/// </summary>
	public class UnityTaskHolder
	{
		readonly Action _action;
		readonly ManualResetEvent _done = new ManualResetEvent(false);

		/// <summary>
		/// This constructor leaves _action null, so a subclass that uses it has to override Run.
		/// </summary>
		protected UnityTaskHolder()
		{
		}

		public UnityTaskHolder(Action action)
		{
			_action = action;
		}

		// ポンプ（メインスレッド）から呼ばれる
		public void Exec()
		{
			try {
				Run();
			}
			catch (Exception ex) {
				Debug.LogError(ex.ToString());
			}
			finally {
				_done.Set();
			}
		}

		// ポンプが破棄された時：待っているスレッドを解放する
		public void Abort()
		{
			_done.Set();
		}

		// 実行か中止まで待つ
		public void Wait()
		{
			_done.WaitOne();
		}

		protected virtual void Run()
		{
			_action();
		}
	}
}
