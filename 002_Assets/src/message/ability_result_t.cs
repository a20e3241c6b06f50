/// <summary>
/// バトル能力結果
/// </summary>
public class ability_result_t : IDataPool
{
	public effect_t[]	effect;
}
