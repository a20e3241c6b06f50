// Stand-in for NGUI 2.x (Tasharen): UICenterOnChild picks the child nearest the panel's clip centre and moves the panel onto it.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	GameObject mCenteredObject;

	public GameObject centeredObject { get { return mCenteredObject; } }

	protected void OnEnable ()
	{
		Recenter();
	}

	public void Recenter ()
	{
		UIPanel panel = null;
		for (Transform p = transform; p != null && panel == null; p = p.parent)
		{
			UIPanel[] panels = p.GetComponents<UIPanel>();
			if (panels.Length > 0) panel = panels[0];
		}
		if (panel == null) return;

		Transform pt = panel.transform;
		Vector4 clip = panel.clipRange;
		float min = float.MaxValue;
		Transform closest = null;
		Vector3 closestPos = Vector3.zero;

		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeInHierarchy) continue;
			Vector3 pos = PanelPosition(t, pt);
			float dx = pos.x - clip.x;
			float dy = pos.y - clip.y;
			float dist = dx * dx + dy * dy;
			if (dist < min)
			{
				min = dist;
				closest = t;
				closestPos = pos;
			}
		}
		if (closest == null) return;

		mCenteredObject = closest.gameObject;
		float ox = closestPos.x - clip.x;
		float oy = closestPos.y - clip.y;
		Vector3 lp = pt.localPosition;
		// This stub moves the panel at once, while NGUI's UICenterOnChild springs it there over
		// time through SpringPanel.
		pt.localPosition = new Vector3(lp.x - ox, lp.y - oy, lp.z);
		panel.clipRange = new Vector4(clip.x + ox, clip.y + oy, clip.z, clip.w);
	}

	static Vector3 PanelPosition (Transform t, Transform panel)
	{
		Vector3 p = t.localPosition;
		for (Transform c = t.parent; c != null && c != panel; c = c.parent)
		{
			Vector3 s = c.localScale;
			Vector3 l = c.localPosition;
			p = new Vector3(l.x + s.x * p.x, l.y + s.y * p.y, l.z + s.z * p.z);
		}
		return p;
	}
}
