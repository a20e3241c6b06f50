/// <summary>
/// フレンドのユーザー情報
/// </summary>
public class friend_userdata_t : IDataPool
{
	public string	uid;
	public string	name;
	public int		level;
	public int		stamp;
	public int		job_id;
	/// <summary>
	/// No initializer is given, so this is null unless the data fills it.
	/// </summary>
	public int[]	costume_ids;
}
