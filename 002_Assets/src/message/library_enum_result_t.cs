/// <summary>
/// 図鑑(library/enum)の結果
/// </summary>
public class library_enum_result_t : IDataPool
{
	/// <summary>
	/// Registered jobs and costumes, each entry carrying only an id.
	/// </summary>
	public register_job_t[]		register_job;
	public register_costume_t[]	register_costume;
}
