/// <summary>
/// シリアル一覧(serial/enum)の結果
/// </summary>
public class serial_enum_result_t : IDataPool
{
	public staticdata.serialVersion[]	list_found;
}
