/*
 * Wraps a function so the UnityTaskHolder run path can call it and keep its return value in
 * Result, which stays default(T) if the function throws.
 */
using System;

namespace VGThreadUtil
{
	/// <summary>
	/// メインスレッドで値を求める処理の入れ物。実行後に Result で受け取る
	/// </summary>
	public class UnityFuncHolder<T> : UnityTaskHolder
	{
		readonly Func<T> _func;
		T _result;

		public UnityFuncHolder(Func<T> func)
		{
			_func = func;
		}

		public T Result
		{
			get { return _result; }
		}

		protected override void Run()
		{
			_result = _func();
		}
	}
}
