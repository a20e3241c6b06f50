/// <summary>
/// 建物ランダムボーナス
/// </summary>
public class random_building_bonus_t : IDataPool
{
	public int	building_id;
	public int	bonus_type;
}
