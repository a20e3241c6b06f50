/// <summary>
/// ユーザーデータ
/// </summary>
public class userdata_t : IDataPool
{
	public string					uid;
	public string					name;
	public string					invite_code;
	public string					invite_uid;
	public int						rank;
	public int						level;
	public int						exp;
	public int						stamp;
	public int						stamp_born;
	public long						stamp_login;
	public long						sns_stamp;
	public int						tutorial_step;
	public int						splesson_id;
	/// <summary>
	/// vhs_ScreenMap compares this count with the last count it showed, so the login bonus screen
	/// opens only when this value changes.
	/// </summary>
	public int						loginbonus_count;
	public int						present_count;
	public int						ext_friend;
	public int						ext_job;
	public int						ext_costume;
	public int						ext_puzzle;
	public int						options_push_ap;
	public int						options_push_cheer;
	public int						options_push_info;
	public int						options_push_return;
	public ap_t						ap;
	/// <summary>
	/// musume and job_musume both hold musume_t entries, the same type job_musume_grow_result_t
	/// returns as its after state.
	/// </summary>
	public musume_t[]				musume;
	public musume_t[]				job_musume;
	public costume_t[]				costume;
	public item_t[]					item;
	public puzzle_t[]				puzzle;
	public talkevent_t[]			talkevent;
	public string[]					formation;
	public int						formation_current;
	public formation_slot_t[]		formation_slot;
	public new_selection_t			new_selection;
	public puzzle_start_info_t		puzzle_state;
	public random_building_bonus_t	random_building_bonus;
}
