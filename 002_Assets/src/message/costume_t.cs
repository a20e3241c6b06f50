/// <summary>
/// 所持装備
/// </summary>
public class costume_t : IDataPool
{
	public string	costume_unique;
	/// <summary>
	/// The server builds a girl's musume_unique as "m", uid, "_", count.
	/// </summary>
	public string	musume_unique;
	public int		item_id;
	public int		level;
	public int		exp;
	public int		limit_num;
	public int		stamp;
}
