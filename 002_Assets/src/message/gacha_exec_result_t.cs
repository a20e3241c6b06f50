/// <summary>
/// ガチャ実行(gacha/exec)の結果
/// </summary>
public class gacha_exec_result_t : IDataPool
{
	public int				gacha_id;
	/// <summary>
	/// Each lottery_t holds an id and an int is_new; bonus entries add a num.
	/// </summary>
	public lottery_t[]		lottery;
	public gacha_item_t[]	bonus;
}
