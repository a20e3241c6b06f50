/// <summary>
/// テーマバトル
/// </summary>
public class themebattle_t : IDataPool
{
	public int						tid;
	public int						result;
	public int						win_point;
	public int						cheer_cnt;
	public string					rival_name;
	/// <summary>
	/// Player and rival values come in pairs: param with rival_param, ability_boost with
	/// rival_ability_boost, job with rival_job, and equip with rival_equip.
	/// </summary>
	public int[]					param;
	public int[]					image;
	public int[]					rival_param;
	public int[]					ability_boost;
	public int[]					rival_ability_boost;
	public int[]					cheer_boost;
	public reward_t[]				reward;
	public themebattle_detail_t[]	result_detail;
	public array_string_int			job;
	public array_string_int			rival_job;
	public equip_t[]				equip;
	public rival_equip_t[]			rival_equip;
}
