/// <summary>
/// フレンド情報(friend/info)の結果
/// </summary>
public class friend_info_result_t : IDataPool
{
	/// <summary>
	/// The friend's girl comes as musume_t, separate from their user data.
	/// </summary>
	public musume_t				friend_musume;
	public friend_userdata_t	friend_userdata;
}
