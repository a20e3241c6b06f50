/// <summary>
/// ガチャのおまけ
/// </summary>
public class gacha_item_t : IDataPool
{
	public int	id;
	public int	num;
}
