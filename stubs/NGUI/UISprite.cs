// Stand-in for NGUI 2.x (Tasharen): UISprite keeps its sprite name.
public class UISprite : UIWidget
{
	string mSpriteName = "";

	public string spriteName { get { return mSpriteName; } set { mSpriteName = value ?? ""; } }
}
