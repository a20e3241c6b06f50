// Stand-in for NGUI 2.x (Tasharen): UIScrollBar keeps its scroll value (0..1).
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
	float mScroll = 0f;

	public float scrollValue { get { return mScroll; } set { mScroll = Mathf.Clamp01(value); } }
}
