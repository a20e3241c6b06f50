/// <summary>
/// イベント戦の編成
/// </summary>
public class event_formation_param_t : IDataPool
{
	public formation_param_t[]	cheer_formation_param;
}
