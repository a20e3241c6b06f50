/// <summary>
/// 応援一覧(cheer/enum)の結果
/// </summary>
public class cheer_enum_result_t : IDataPool
{
	public cheer_t[]	cheer_datas;
	public int			accpet_total_num;
}
