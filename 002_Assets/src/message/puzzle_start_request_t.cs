/// <summary>
/// 特訓開始(lesson/puzzle/start)のリクエスト
/// </summary>
public class puzzle_start_request_t : IDataPool
{
	public int[]	setskill;
}
