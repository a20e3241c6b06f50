/// <summary>
/// AP情報
/// </summary>
public class ap_t : IDataPool
{
	public long	nowtime;
	public int	current;
	public int	maximum;
	public int	interval;
}
