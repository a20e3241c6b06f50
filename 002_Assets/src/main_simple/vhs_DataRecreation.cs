// 遊園地用データ定義
public class vhs_DataRecreation  {
	// 内容
	public string	buildingid;	// 建物ＩＤ
	public staticdata.playground		data;		// 遊園地データ
	public string	name;		// 名前
	public int		ap;			//体力消費値
	public int		stress;		// ストレス消費値
	public int		money;		// 売上
	public string	eventid;	// 発生イベント

	public string	message;	// メッセージ

	// コンストラクタ
	public vhs_DataRecreation()
	{
		buildingid	= string.Empty;
		data		= null;
	}

	/* シングルトン */
	public static readonly vhs_DataRecreation root = new vhs_DataRecreation();

};
