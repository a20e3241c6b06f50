// Stand-in for NGUI 2.x (Tasharen): UIPanel keeps its clip range and alpha.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	Vector4 mClipRange;
	float mAlpha = 1f;

	public Vector4 clipRange { get { return mClipRange; } set { mClipRange = value; } }

	public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

	public void SetAlphaRecursive (float val, bool rebuildList)
	{
		UIPanel[] panels = GetComponentsInChildren<UIPanel>(true);
		for (int i = 0; i < panels.Length; ++i) panels[i].alpha = val;
	}
}
