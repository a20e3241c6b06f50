/// <summary>
/// ガチャの課金種別
/// </summary>
public class GashaBank
{
	// vhs_GachaCheck.GetGachaEvent() と比べる値
	public static class GachaType
	{
		public const vhs_GachaCheck._TYPE_EVENT event_charge = vhs_GachaCheck._TYPE_EVENT.USE_MONEY;	// 課金ガチャ
	}
}
