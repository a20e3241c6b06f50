/// <summary>
/// ミッション報酬
/// </summary>
public class achievement_reward_t : IDataPool
{
	public int	rewardID;
}
