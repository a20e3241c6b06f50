/// <summary>
/// ジョブ売却(job/musume/sale)の結果
/// </summary>
public class job_musume_sale_result_t : IDataPool
{
	public job_musume_sale_reward_t[]	reward;
}
