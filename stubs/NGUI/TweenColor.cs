// Stand-in for NGUI 2.x (Tasharen): TweenColor changes the colour of the object's widget.
using UnityEngine;

public class TweenColor : UITweener
{
	public Color from = new Color(1f, 1f, 1f, 1f);
	public Color to = new Color(1f, 1f, 1f, 1f);

	UIWidget mWidget;

	public Color color
	{
		get
		{
			if (mWidget == null) mWidget = GetComponentInChildren<UIWidget>();
			// Only a UIWidget is looked for here; NGUI's TweenColor also drives a Light or a
			// Material.
			return (mWidget != null) ? mWidget.color : new Color(0f, 0f, 0f, 0f);
		}
		set
		{
			if (mWidget == null) mWidget = GetComponentInChildren<UIWidget>();
			if (mWidget != null) mWidget.color = value;
		}
	}

	protected override void OnUpdate (float factor, bool isFinished)
	{
		color = new Color(
			from.r + (to.r - from.r) * factor,
			from.g + (to.g - from.g) * factor,
			from.b + (to.b - from.b) * factor,
			from.a + (to.a - from.a) * factor);
	}

	static public TweenColor Begin (GameObject go, float duration, Color color)
	{
		TweenColor comp = UITweener.Begin<TweenColor>(go, duration);
		comp.from = comp.color;
		comp.to = color;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
