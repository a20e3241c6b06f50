/// <summary>
/// スキルアイテム売却(item/skill/sale)の結果
/// </summary>
public class item_skill_sale_result_t : IDataPool
{
	public item_skill_sale_reward_t[]	reward;
}
