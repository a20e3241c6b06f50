/// <summary>
/// 次の建物レベル達成目標
/// </summary>
public class next_achievement_t : IDataPool
{
	public int	ID;
	public int	clear_buildinglevel;
}
