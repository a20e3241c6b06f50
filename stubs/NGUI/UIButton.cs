// Stand-in for NGUI 2.x (Tasharen): UIButton (enabled state in UIButtonColor).
public class UIButton : UIButtonColor
{
}
