/// <summary>
/// 選択可能になったキャラクター
/// </summary>
public class new_selection_t : IDataPool
{
	public int[]	character;
}
