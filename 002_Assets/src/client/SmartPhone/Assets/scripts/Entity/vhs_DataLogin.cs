/// <summary>
/// Process-wide login flags that the downloading and relogin screens read and reset to choose which
/// startup steps run next.
/// </summary>
public class vhs_DataLogin
{
	public static bool login             = true;
	public static bool updateStaticdata  = true;
	public static bool selectcharacter   = false;
	public static bool reauth            = false;
	public static long authtime          = 0;
}
