/// <summary>
/// フレンド一覧(friend/enum)の結果
/// </summary>
public class friend_enum_result_t : IDataPool
{
	public friend_userdata_t[]	friend_userdata;
}
