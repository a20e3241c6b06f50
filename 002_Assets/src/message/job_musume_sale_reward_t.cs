/// <summary>
/// ジョブ売却の報酬
/// </summary>
public class job_musume_sale_reward_t : IDataPool
{
	public int	item_id;
	public int	num;
}
