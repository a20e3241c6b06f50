using UnityEngine;

/// <summary>
/// BGM管理データ
/// </summary>
public class vhs_DataBGM
{
	/// <summary>タウン</summary>
	public const int BGM_TOWN = 0;

	/// <summary>エンディング</summary>
	public const int BGM_ENDING = 1;

	/// <summary>練習</summary>
	public const int BGM_LESSON = 2;

	/// <summary>
	/// ジョブマップ
	/// </summary>
	public const int BGM_ADVENTURE = 3;

	/// <summary>
	/// バトル
	/// </summary>
	public const int BGM_BATTLE = 4;

	/// <summary>
	/// タイトル
	/// </summary>
	public const int BGM_TITLE = 5;
}
