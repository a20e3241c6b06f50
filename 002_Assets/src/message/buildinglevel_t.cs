/// <summary>
/// 建物レベルによるボーナス
/// </summary>
public class buildinglevel_t : IDataPool
{
	public int	moneybonus;
	public int	dropbonus;
}
