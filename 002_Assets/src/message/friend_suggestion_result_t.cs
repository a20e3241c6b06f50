/// <summary>
/// おすすめフレンド(friend/suggestion)の結果
/// </summary>
public class friend_suggestion_result_t : IDataPool
{
	/// <summary>
	/// Suggested users in the same friend_userdata_t form friend/enum returns.
	/// </summary>
	public friend_userdata_t[]	suggestion_userdata;
}
