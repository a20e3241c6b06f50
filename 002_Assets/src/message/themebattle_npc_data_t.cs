/// <summary>
/// テーマバトルの対戦NPC
/// </summary>
public class themebattle_npc_data_t : IDataPool
{
	/// <summary>
	/// Name from npcList's player_name; the other fields come from the npc row.
	/// </summary>
	public string	name;
	public int[]	param;
	public int[]	graID;
	public int		minichara_gra;
}
