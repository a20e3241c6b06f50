/// <summary>
/// バトル時のライバル娘の装備
/// </summary>
public class rival_equip_t : IDataPool
{
	public string	musume_unique;
	public int[]	equip;
}
