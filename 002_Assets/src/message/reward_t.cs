/// <summary>
/// 報酬
/// </summary>
public class reward_t : IDataPool
{
	/// <summary>
	/// In the battle result dialog, item_id 999 is money, not an item.
	/// </summary>
	public int	item_id;
	public int	num;
}
