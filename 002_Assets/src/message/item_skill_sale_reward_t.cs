/// <summary>
/// スキルアイテム売却の報酬
/// </summary>
public class item_skill_sale_reward_t : IDataPool
{
	public int	item_id;
	public int	num;
}
