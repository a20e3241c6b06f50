/// <summary>
/// 応援
/// </summary>
public class cheer_t : IDataPool
{
	public string	uid;
	public string	name;
	public string	tid_unique;
	public int		leader_job_id;
	public int		win_point;
	public int		last_ranking;
	public int		school_level;
	/// <summary>
	/// Kept as int; cheer_enum_result_t reports a separate total in accpet_total_num.
	/// </summary>
	public int		is_accept;
}
