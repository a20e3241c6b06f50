/// <summary>
/// アルバイトで得たアイテム
/// </summary>
public class parttimejob_result_item_t : IDataPool
{
	public int	item;
	public int	num;
}
