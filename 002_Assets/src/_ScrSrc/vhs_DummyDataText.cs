/// <summary>
/// ダミーデータの名前（vhs_dummy_data の ID-1 番目）
/// </summary>
public class vhs_DummyDataText
{
	// 遊び場
	public static readonly string[] PLAY = {
		"公園",
		"遊園地",
	};

	// アイテム
	public static readonly string[] ITEM = {
		"バトルチケット",
		"APドリンク",
		"ストレスケア",
		"ガチャチケット",
		"救援チケット",
	};
}
