/// <summary>
/// バトル時の娘の装備
/// </summary>
public class equip_t : IDataPool
{
	public string	musume_unique;
	public int[]	equip;
}
