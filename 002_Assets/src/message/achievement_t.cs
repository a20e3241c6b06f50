/// <summary>
/// ミッション達成状態(ミッションIDごと 0:進行中 1:達成 2:受取済)
/// </summary>
public class achievement_t : IDataPool
{
	public array_string_int	daily_status;
	public array_string_int	total_status;
}
