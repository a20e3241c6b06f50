/// <summary>
/// Holds theme-battle data in one shared static instance, root, created when the class is first
/// used. The constructor gives battleResult and npcData new objects and leaves themeData null. The
/// four int arrays are fixed at three entries each.
/// </summary>
public class vhs_DataBattle
{
	public vhs_DataBattle () {
		battleResult = new themebattle_t ();
		themeData = null;
		npcData = new themebattle_npc_data_t ();
	}

	public static readonly vhs_DataBattle root = new vhs_DataBattle();

	public const int STATE_BATTLE_NONE = 0;
	public const int STATE_BATTLE_PREVIEW = 1;
	public const int STATE_BATTLE_OPEN = 2;
	public const int STATE_BATTLE_BLANK = 3;

	public staticdata.growthTheme themeData;
	public themebattle_t battleResult;
	public staticdata.battleability abilitydata;
	
	public int[] battleResultParamID = new int[3];
	public int[] battleResultMyParams = new int[3];
	public int[] battleResultRivalParams = new int[3];
	public int[] battleResultResults = new int[3];

	public themebattle_npc_data_t npcData;
	public apreward_t[] apreward;
}
