/// <summary>
/// アルバイトで発動した能力
/// </summary>
public class parttimejob_ability_t : IDataPool
{
	public int	ability_id;
}
