/// <summary>
/// 編成スロット
/// </summary>
public class formation_slot_t : IDataPool
{
	public string[]	musume_unique;
}
