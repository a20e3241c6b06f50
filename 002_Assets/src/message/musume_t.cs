/// <summary>
/// 娘(ジョブ)
/// </summary>
public class musume_t : IDataPool
{
	public string				musume_unique;
	public string				name;
	public string				uid;
	public int					girl_id;
	public int					rival_girl_id;
	public int					job_id;
	public int					job_stamp;
	public int					job_grow;
	public int					level;
	public int					days;
	/// <summary>
	/// param_1 to param_5 are the five common parameters in DEFINE.COMMON_PARAM order, from
	/// PHYSICAL at index 0 to ELEGANT at index 4.
	/// </summary>
	public int					param_1;
	public int					param_2;
	public int					param_3;
	public int					param_4;
	public int					param_5;
	public int					param_1001;
	public int					param_1002;
	public int					param_1003;
	public int					param_1004;
	public avatar_costume_t[]	avatar_costume;
}
