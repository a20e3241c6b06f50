/*
 * Keeps reservations in a dictionary keyed by notification ID and logs each call; nothing here
 * delivers a notification. The stored time is Time.time plus the delay, so it counts seconds since
 * the game started rather than a clock time.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ローカル通知の管理
/// この端末には通知サービスがないので、予約した通知（内容と通知時刻）を一覧に持ってログに出す
/// </summary>
public class LocalNotificationManager
{
	public static readonly LocalNotificationManager root = new LocalNotificationManager();

	// 予約中の通知（通知ID → "通知時刻 タイトル: メッセージ"）。同じIDは上書き
	public readonly Dictionary<int, string> notifications = new Dictionary<int, string>();

	/// <summary>
	/// seconds 秒後に通知を予約する
	/// </summary>
	public void SendLocalNotification(string title, string message, double seconds, int id)
	{
		// Example: at Time.time 100 with seconds 30.0 the entry starts with "[t=130.0]".
		string notification = string.Format("[t={0:F1}] {1}: {2}", Time.time + seconds, title, message);
		notifications[id] = notification;
		Debug.Log("LocalNotificationManager.SendLocalNotification( id:" + id + " " + notification + " )");
	}

	/// <summary>
	/// 予約中の通知をすべて消す
	/// </summary>
	public void ClearLocalNotification()
	{
		// The count is logged before the dictionary is cleared, so it shows how many reservations
		// were dropped.
		Debug.Log("LocalNotificationManager.ClearLocalNotification( " + notifications.Count + " )");
		notifications.Clear();
	}
}
