/// <summary>
/// プレゼント
/// </summary>
public class present_t : IDataPool
{
	public string	present_unique;
	public string	message;
	/// <summary>
	/// Mission rewards of reward_type 1 reach the player as presents.
	/// </summary>
	public int		item_id;
	public int		num;
	public long		stamp;
}
