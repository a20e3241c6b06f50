/// <summary>
/// 装備強化(equip/grow)の結果
/// </summary>
public class equip_grow_result_t : IDataPool
{
	public costume_t[]	costume_data;
}
