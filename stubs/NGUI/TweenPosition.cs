// Stand-in for NGUI 2.x (Tasharen): TweenPosition moves the local position; updateListener is called on every step.
using UnityEngine;

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;
	public System.Action<UITweener> updateListener;

	protected override void OnUpdate (float factor, bool isFinished)
	{
		transform.localPosition = new Vector3(
			from.x + (to.x - from.x) * factor,
			from.y + (to.y - from.y) * factor,
			from.z + (to.z - from.z) * factor);
		if (updateListener != null) updateListener(this);
	}

	static public TweenPosition Begin (GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = UITweener.Begin<TweenPosition>(go, duration);
		comp.from = comp.transform.localPosition;
		comp.to = pos;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
