/// <summary>
/// 建物
/// </summary>
public class building_t : IDataPool
{
	public int	building_id;
	public int	exp;
}
