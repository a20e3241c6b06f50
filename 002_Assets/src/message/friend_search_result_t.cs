/// <summary>
/// フレンド検索(friend/search)の結果
/// </summary>
public class friend_search_result_t : IDataPool
{
	/// <summary>
	/// The found user is a plain userdata_t, unlike friend/info's friend_userdata_t.
	/// </summary>
	public userdata_t	search_userdata;
	public musume_t		search_musume;
}
