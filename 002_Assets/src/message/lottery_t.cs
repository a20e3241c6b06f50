/// <summary>
/// ガチャの当選
/// </summary>
public class lottery_t : IDataPool
{
	public int	id;
	public int	is_new;
}
