/*
 * Moves a number linearly from a start value to a target value over a duration in seconds. Each
 * frame's value goes to a listener, the last call gets the exact target, and then the component
 * removes itself. SetCounter arms it, and Skip makes the next frame finish.
 */
using UnityEngine;

/// <summary>
/// 数値カウンター
/// </summary>
public class vhs_Counter : MonoBehaviour {
	private float	mStartTime;
	private double	mValueS;
	private double	mValueT;
	private float	mFrame;
	private System.Action<double>	mListener;

	/// ==============================================================
	/// <summary>カウンターを設定する
	/// </summary>
	public void SetCounter(double valueS, double valueT, float frame, System.Action<double> listener)
	{
		mValueS   = valueS;
		mValueT   = valueT;
		mFrame    = frame;
		mStartTime= Time.time;
		mListener = listener;
	}
	
	/// ==============================================================
	/// <summary>カウンターを設定する
	/// </summary>
	public void SetCounter(float valueS, float valueT, float frame, System.Action<double> listener)
	{
		mValueS   = valueS;
		mValueT   = valueT;
		mFrame    = frame;
		mStartTime= Time.time;
		mListener = listener;
	} // SetCounter()

	/// ==============================================================
	/// <summary>更新
	/// </summary>
	void Update ()
	{
        /// 初期化チェック
		if ( mStartTime == 0f ) {

            // A zero start time means SetCounter has not run yet, so Update does nothing until
            // then.
            return;
        }

		float currentTime = Time.time;

        // 最終
        if(currentTime >= mStartTime + mFrame)
        {
			// Destroy(this) removes only this counter component, not the GameObject it sits on.
			mListener(mValueT);
			Object.Destroy(this);

			return;
        }

		/// 差分
		float delta = (currentTime - mStartTime) / mFrame;

		/// 数値
		double value = mValueS + (mValueT - mValueS) * delta;

		// Example: counting from 0 to 100 over 2 seconds, at 0.5 seconds delta is 0.25 and the
		// listener receives 25.
		mListener(value);

	} // Update()

	/// <summary>すぐ完了させる
	/// </summary>
	public void Skip()
	{
		// With a zero duration the end check passes on the next Update, so the division below
		// never runs with a zero divisor.
		mFrame = 0f;
	}
} // vhs_Counter
