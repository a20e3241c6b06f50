/// <summary>
/// 会話イベント
/// </summary>
public class talkevent_t : IDataPool
{
	public int		type;
	public string	talk_id;
	public int		turn;
	public int		life;
}
