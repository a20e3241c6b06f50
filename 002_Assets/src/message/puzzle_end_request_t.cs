/// <summary>
/// 特訓終了(lesson/puzzle/end)のリクエスト
/// </summary>
public class puzzle_end_request_t : IDataPool
{
	public int[]	del_param;
	public int[]	use_item;
}
