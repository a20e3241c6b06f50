// Stand-in for NGUI 2.x (Tasharen): UILabel keeps its text.
public class UILabel : UIWidget
{
	string mText = "";

	public string text { get { return mText; } set { mText = value ?? ""; } }
}
