/// <summary>
/// ジョブ強化(job/musume/grow)の結果
/// </summary>
public class job_musume_grow_result_t : IDataPool
{
	public musume_t	after;
}
