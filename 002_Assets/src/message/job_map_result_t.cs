/// <summary>
/// ジョブツリーの状態
/// </summary>
public class job_map_result_t : IDataPool
{
	public int	id;
	public int	lib;
	public int	unl;
}
