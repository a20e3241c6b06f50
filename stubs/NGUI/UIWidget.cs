// Stand-in for NGUI 2.x (Tasharen): UIWidget, base of labels, sprites and textures (colour, alpha, pivot, texture).
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	Color mColor = new Color(1f, 1f, 1f, 1f);
	Pivot mPivot = Pivot.Center;
	Texture mTexture;

	/// <summary>
	/// Setting a colour only stores it here; NGUI also marks the widget changed so its panel
	/// redraws it.
	/// </summary>
	public Color color { get { return mColor; } set { mColor = value; } }

	public float alpha
	{
		get { return mColor.a; }
		set { Color c = mColor; c.a = value; mColor = c; }
	}

	public Pivot pivot { get { return mPivot; } set { mPivot = value; } }

	public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }

	public virtual void MakePixelPerfect ()
	{
		Transform t = transform;
		Vector3 pos = t.localPosition;
		t.localPosition = new Vector3((float)System.Math.Round(pos.x), (float)System.Math.Round(pos.y), pos.z);
		Vector3 scale = t.localScale;
		t.localScale = new Vector3((float)System.Math.Round(scale.x), (float)System.Math.Round(scale.y), 1f);
	}
}
