/// <summary>
/// 図鑑登録済みジョブ
/// </summary>
public class register_job_t : IDataPool
{
	public int	id;
}
