/// <summary>
/// ミッション報酬受取(achievement/get)の結果
/// </summary>
public class achievement_get_result_t : IDataPool
{
	/// <summary>
	/// One entry per non-zero reward ID of the received mission.
	/// </summary>
	public achievement_reward_t[]	achievement_reward;
	public int						adventure;
}
