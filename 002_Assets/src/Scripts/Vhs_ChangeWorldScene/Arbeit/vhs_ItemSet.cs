/// <summary>
/// アルバイト報酬で扱うアイテムID
/// </summary>
public class vhs_ItemSet
{
	public enum ITEMS
	{
		EVENT = CONSTPARAM.DEF_item.id_event_point,			// イベントポイント
		DREAM_COIN = CONSTPARAM.DEF_item.id_gacha_point,	// ドリームコイン（ガチャpt）
		DOLLAR = CONSTPARAM.DEF_item.id_money,				// お金
	}
}
