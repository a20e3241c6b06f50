/// <summary>
/// 所持アイテム
/// </summary>
public class item_t : IDataPool
{
	public int	item_id;
	public int	num;
}
