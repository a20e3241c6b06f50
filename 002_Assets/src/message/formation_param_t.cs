/// <summary>
/// 編成スロット
/// </summary>
public class formation_param_t : IDataPool
{
	public string	musume_unique;
	public string[]	param;
}
