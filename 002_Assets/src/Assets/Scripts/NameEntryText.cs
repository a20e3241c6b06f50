/// <summary>
/// Holds the fixed name list that vhs_MusumeNameEntry2nd.SetAutoName picks from at random, plus a
/// prompt string.
/// </summary>
public class vhs_NameEntryText {

    public static string[] NAME_AUTO_LIST = new string[]
    {
        "ルーシー",
        "ベッキー",
        "キャメロン",
        "エイミー",
        "オードリー",
        "クラリッサ",
        "クレア",
        "カミラ",
        "コニー",
        "高岡美咲",
        "シェリー",
        "キャサリン",
        "アンジェリカ",
        "ベアトリス",
        "ベティ",
    };
    public static string CATION_TEXT = "あなたの名前を入力してください";
}
