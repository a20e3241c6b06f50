/// <summary>
/// ガチャ一覧(gacha/enum)の結果
/// </summary>
public class gacha_enum_result_t : IDataPool
{
	public staticdata.gacha[]	gacha_found;
}
