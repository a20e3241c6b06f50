/// <summary>
/// クエスト戦績
/// </summary>
public class questrecord_t : IDataPool
{
	public int	win_cnt;
	public int	perfect_win_cnt;
}
