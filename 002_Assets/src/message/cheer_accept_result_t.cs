/// <summary>
/// 応援受諾(cheer/accept)の結果
/// </summary>
public class cheer_accept_result_t : IDataPool
{
	public int		has_reward_present;
	/// <summary>
	/// Each entry is an item_t: an item_id with its num.
	/// </summary>
	public item_t[]	reward_present_items;
}
