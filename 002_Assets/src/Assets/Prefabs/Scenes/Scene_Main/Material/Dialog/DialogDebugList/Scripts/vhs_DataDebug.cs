/// <summary>
/// デバッグ用データ
/// </summary>
public class vhs_DataDebug
{
	/// <summary>
	/// Built once, when the class is first used; datalist gets one entry for each DIALOG_ID member
	/// name.
	/// </summary>
	public static readonly vhs_DataDebug root = new vhs_DataDebug();

	// デバッグのダイアログ一覧に出す項目（ダイアログID）
	public string[] datalist = System.Enum.GetNames(typeof(vhs_DialogController.DIALOG_ID));
}
