/// <summary>
/// 娘が装備中の装備
/// </summary>
public class avatar_costume_t : IDataPool
{
	/// <summary>
	/// Shares costume_unique, item_id, level and limit_num with costume_t, adding ability.
	/// </summary>
	public string	costume_unique;
	public int		item_id;
	public int		level;
	public int		limit_num;
	public int[]	ability;
}
