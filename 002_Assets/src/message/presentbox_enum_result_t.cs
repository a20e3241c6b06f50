/// <summary>
/// プレゼント一覧(presentbox/enum)の結果
/// </summary>
public class presentbox_enum_result_t : IDataPool
{
	public present_t[]	presents;
}
