/// <summary>
/// プレゼント受取(presentbox/get)の結果
/// </summary>
public class presentbox_get_result_t : IDataPool
{
	public int			max_over;
	/// <summary>
	/// Uses the same present_t form as presentbox/enum's list.
	/// </summary>
	public present_t[]	presents;
}
