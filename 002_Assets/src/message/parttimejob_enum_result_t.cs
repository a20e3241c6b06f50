/// <summary>
/// アルバイト一覧(parttimejob/enum)の結果
/// </summary>
public class parttimejob_enum_result_t : IDataPool
{
	public staticdata.parttimejob[]	parttimejob_found;
	/// <summary>
	/// ID 0 when no building-level mission of the building remains unreceived.
	/// </summary>
	public next_achievement_t		next_achievement;
	public buildinglevel_t			buildinglevel;
}
