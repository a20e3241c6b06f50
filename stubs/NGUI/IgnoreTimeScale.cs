// Stand-in for NGUI 2.x (Tasharen): IgnoreTimeScale, a behaviour that measures time regardless of Time.timeScale.
using UnityEngine;

public class IgnoreTimeScale : MonoBehaviour
{
	float mRt = 0f;
	float mTimeStart = 0f;
	float mTimeDelta = 0f;
	float mActual = 0f;
	bool mTimeStarted = false;

	protected float realTime { get { return mRt; } }

	protected virtual void OnEnable ()
	{
		mTimeStarted = true;
		mTimeDelta = 0f;
		mTimeStart = Time.realtimeSinceStartup;
	}

	protected float UpdateRealTimeDelta ()
	{
		mRt = Time.realtimeSinceStartup;
		if (mTimeStarted)
		{
			float delta = mRt - mTimeStart;
			mActual += System.Math.Max(0f, delta);
			mTimeDelta = 0.001f * (float)System.Math.Round(mActual * 1000f);
			mActual -= mTimeDelta;
			if (mTimeDelta > 1f) mTimeDelta = 1f;
			mTimeStart = mRt;
		}
		else
		{
			mTimeStarted = true;
			mTimeStart = mRt;
			mTimeDelta = 0f;
		}
		return mTimeDelta;
	}
}
