/// <summary>
/// 特訓結果のパラメータ効果
/// </summary>
public class puzzle_effect_info_t : IDataPool
{
	public int						clearrank;
	/// <summary>
	/// There is one effect entry per common parameter, param_1 to param_5 in COMMON_PARAM order.
	/// </summary>
	public puzzle_effect_params_t	param_1;
	public puzzle_effect_params_t	param_2;
	public puzzle_effect_params_t	param_3;
	public puzzle_effect_params_t	param_4;
	public puzzle_effect_params_t	param_5;
}
