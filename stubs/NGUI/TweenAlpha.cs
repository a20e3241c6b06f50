// Stand-in for NGUI 2.x (Tasharen): TweenAlpha fades the alpha of the object's panel or widget.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	UIPanel mPanel;
	UIWidget mWidget;

	public float alpha
	{
		get
		{
			Find();
			if (mPanel != null) return mPanel.alpha;
			return (mWidget != null) ? mWidget.alpha : 0f;
		}
		set
		{
			Find();
			if (mPanel != null) mPanel.alpha = value;
			else if (mWidget != null) mWidget.alpha = value;
		}
	}

	void Find ()
	{
		if (mPanel != null || mWidget != null) return;
		UIPanel[] panels = GetComponents<UIPanel>();
		if (panels.Length > 0) mPanel = panels[0];
		else mWidget = GetComponentInChildren<UIWidget>();
		if (mPanel == null && mWidget == null) mPanel = GetComponent<UIPanel>();
	}

	protected override void OnUpdate (float factor, bool isFinished)
	{
		alpha = from + (to - from) * factor;
	}

	static public TweenAlpha Begin (GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = UITweener.Begin<TweenAlpha>(go, duration);
		comp.from = comp.alpha;
		comp.to = alpha;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
