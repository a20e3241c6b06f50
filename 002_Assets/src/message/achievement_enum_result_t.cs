/// <summary>
/// ミッション一覧(achievement/enum)の結果
/// </summary>
public class achievement_enum_result_t : IDataPool
{
	public staticdata.mission[]	mission_found;
	/// <summary>
	/// IDs of cleared missions not yet viewed, as strings; achievement/info removes one.
	/// </summary>
	public string[]				new_mission;
	public achievement_t		achievement;
}
