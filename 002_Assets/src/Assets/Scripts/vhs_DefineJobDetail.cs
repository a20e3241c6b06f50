/// <summary>
/// Fixed tables that map the six equip slots to equip types and to array indexes.
/// </summary>
public class vhs_DefineJobDetail
{
	public const int _EQUIP_NUM = 6;
	
	public static int[] _SLOT2TYPE = {1,2,3,4,4,4};
	public static int[] _INDEX2SLOT = {0,1,2,3,4,5};
	public static int[] _SLOT2INDEX = {0,1,2,3,4,5};
}
