/*
 * Keeps one shared round counter that starts at 1; SetInitializeFor2nd moves it to 2 and logs the
 * new value.
 */
using UnityEngine;

/// <summary>
/// デバッグ用スケジュール（チュートリアルの何周目か）
/// </summary>
public class vhs_DataDebugSchedule
{
	public static readonly vhs_DataDebugSchedule root = new vhs_DataDebugSchedule();

	private int _round = 1;

	// 2周目のチュートリアル用に初期化
	public void SetInitializeFor2nd()
	{
		_round = 2;
		Debug.Log("vhs_DataDebugSchedule.SetInitializeFor2nd( round:" + _round + " )");
	}
}
