// Stand-in for NGUI 2.x (Tasharen): UITexture keeps its texture; pixel-perfect scales to the texture size.
using UnityEngine;

public class UITexture : UIWidget
{
	public override void MakePixelPerfect ()
	{
		Texture tex = mainTexture;
		if (tex != null) transform.localScale = new Vector3(tex.width, tex.height, 1f);
		base.MakePixelPerfect();
	}
}
