/// <summary>
/// 建物一覧(building/enum)の結果
/// </summary>
public class building_enum_result_t : IDataPool
{
	public building_t[]	info;
}
