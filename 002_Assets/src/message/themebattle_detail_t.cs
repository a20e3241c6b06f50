/// <summary>
/// テーマバトルのパラメータ別結果
/// </summary>
public class themebattle_detail_t : IDataPool
{
	public int		param_id;
	public int		user;
	public int		rival;
	/// <summary>
	/// 1 when the user's value is at least the rival's, else 0, so a tie counts as a win.
	/// </summary>
	public int		result;
	public int		user_npc;
	public int		rival_npc;
	public string	user_musume_unique;
	public string	rival_musume_unique;
}
