/// <summary>
/// 能力発動の効果
/// </summary>
public class effect_t : IDataPool
{
	/// <summary>
	/// User fields pair with rival fields: current param, then result status arrays.
	/// </summary>
	public int		user;
	public int		ability_id;
	public int		ability_position;
	public int		user_current_param;
	public int		rival_current_param;
	public int[]	user_result_status;
	public int[]	rival_result_status;
}
