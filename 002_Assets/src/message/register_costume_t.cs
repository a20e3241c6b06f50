/// <summary>
/// 図鑑登録済み装備
/// </summary>
public class register_costume_t : IDataPool
{
	public int	id;
}
