/// <summary>
/// パラメータ効果
/// </summary>
public class puzzle_effect_params_t : IDataPool
{
	public int	value;
	public int	bonus;
}
