/// <summary>
/// 装備売却(costume/sale)の結果
/// </summary>
public class costume_sale_result_t : IDataPool
{
	public reward_t[]	reward;
}
