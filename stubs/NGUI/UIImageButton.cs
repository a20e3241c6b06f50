// Stand-in for NGUI 2.x (Tasharen): UIImageButton (enabled state shared with UIButtonColor so the host reads every button alike).
public class UIImageButton : UIButtonColor
{
}
