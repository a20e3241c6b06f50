/// <summary>
/// 所持スキルアイテム
/// </summary>
public class puzzle_t : IDataPool
{
	public int	item_id;
	public int	num;
}
