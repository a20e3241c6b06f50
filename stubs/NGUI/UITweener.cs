// Stand-in for NGUI 2.x (Tasharen): UITweener runs a tween over (simulated) real time and calls onFinished when a Once tween ends.
using UnityEngine;

public abstract class UITweener : IgnoreTimeScale
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }

	public enum Style { Once, Loop, PingPong }

	public delegate void OnFinished (UITweener tween);

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float duration = 1f;
	public OnFinished onFinished;

	float mAmountPerDelta = 1f;
	float mFactor = 0f;

	float amountPerDelta
	{
		get
		{
			if (duration > 0f) mAmountPerDelta = System.Math.Sign(mAmountPerDelta) / duration;
			else mAmountPerDelta = System.Math.Sign(mAmountPerDelta) * 1000f;
			return mAmountPerDelta;
		}
	}

	protected void Start ()
	{
		Update();
	}

	protected void Update ()
	{
		// Always real time here, while NGUI's UITweener can follow scaled time when
		// ignoreTimeScale is off.
		float delta = UpdateRealTimeDelta();
		mFactor += amountPerDelta * delta;

		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= (float)System.Math.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f)
			{
				mFactor = 1f - (mFactor - (float)System.Math.Floor(mFactor));
				mAmountPerDelta = -mAmountPerDelta;
			}
			else if (mFactor < 0f)
			{
				mFactor = -mFactor;
				mFactor -= (float)System.Math.Floor(mFactor);
				mAmountPerDelta = -mAmountPerDelta;
			}
		}

		if (style == Style.Once && (mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			// Only the onFinished delegate is called; NGUI's UITweener also sends callWhenFinished
			// to its eventReceiver.
			if (onFinished != null) onFinished(this);
			if ((mFactor == 1f && mAmountPerDelta > 0f) || (mFactor == 0f && mAmountPerDelta < 0f)) enabled = false;
		}
		else Sample(mFactor, false);
	}

	public void Sample (float factor, bool isFinished)
	{
		float val = Mathf.Clamp01(factor);
		const float pi = (float)System.Math.PI;

		if (method == Method.EaseIn) val = 1f - (float)System.Math.Sin(0.5f * pi * (1f - val));
		else if (method == Method.EaseOut) val = (float)System.Math.Sin(0.5f * pi * val);
		else if (method == Method.EaseInOut) val = val - (float)System.Math.Sin(val * 2f * pi) / (2f * pi);
		else if (method == Method.BounceIn) val = BounceLogic(val);
		else if (method == Method.BounceOut) val = 1f - BounceLogic(1f - val);

		OnUpdate(val, isFinished);
	}

	static float BounceLogic (float val)
	{
		if (val < 0.363636f) return 7.5685f * val * val;
		if (val < 0.727272f) { val -= 0.545454f; return 7.5625f * val * val + 0.75f; }
		if (val < 0.90909f) { val -= 0.818181f; return 7.5625f * val * val + 0.9375f; }
		val -= 0.9545454f;
		return 7.5625f * val * val + 0.984375f;
	}

	protected abstract void OnUpdate (float factor, bool isFinished);

	static public T Begin<T> (GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mAmountPerDelta = System.Math.Abs(comp.mAmountPerDelta);
		comp.style = Style.Once;
		comp.onFinished = null;
		comp.enabled = true;
		return comp;
	}
}
