/*
 * One shared instance, root, holds the settings an event player reads when it starts;
 * vhs_DialogEventPlayer.CreateScreen reads _eventtype, _jobid and _newcharacterimage from it.
 */
using System;

/// <summary>
/// イベント演出（vhs_ScreenEventPlayer / vhs_DialogEventPlayer）に渡すデータ
/// </summary>
public class vhs_DataEventPlayer
{
	public static readonly vhs_DataEventPlayer root = new vhs_DataEventPlayer();

	// 画面で再生する演出の種類
	public vhs_ScreenEventPlayer.TYPE type = vhs_ScreenEventPlayer.TYPE.ARBEIT;
	public int num = 0;

	// ダイアログで再生する演出の種類
	public vhs_DialogEventPlayer.DEPTYPE _eventtype = vhs_DialogEventPlayer.DEPTYPE.NEWTURN;
	// ジョブ解放で表示するジョブID
	public int _jobid = 0;
	// 新入生で表示する立ち絵
	public string _newcharacterimage = string.Empty;

	// デバッグ再生（結果画面に進まず _debugListener を呼ぶ）
	public bool _isDebugMode = false;
	public Action<string> _debugListener = null;
}
