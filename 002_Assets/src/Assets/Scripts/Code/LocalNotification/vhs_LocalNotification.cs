/*
 * Schedules an Android local notification that fires when AP is fully recovered. It does so only
 * when the tutorial phase is 9999 and the AP push option is 1. The delay in seconds comes from the
 * data pool, and a delay of exactly zero schedules nothing. A fixed notification ID is passed with
 * each request.
 */
using UnityEngine;

public class vhs_LocalNotification
{
	///==========================================================================
	/// <summary>
	/// 通知ID
	/// </summary>
	///==========================================================================
	
	// AP回復
	private static int _NOTIFICATION_ID_AP_RECOVERY = 1;
	
	
	///==========================================================================
	/// <summary>
	/// APが満タンになりましたの通知を送る for Android
	/// </summary>
	///==========================================================================
	public static void SendLocalNotificationApRecovery()
	{
		// 進行状態が9999とOptionsのプッシュ通知（AP回復完了）がオンのとき
		if (vhs_Controller.root.tutorialController.GetPhase() == 9999 &&
			DATAPOOL.root.userdata.options_push_ap == 1) {
			
			//Apが満タンになるまでの時間
			double seconds_until_ap_is_full = vhs_DataPool.root.GetApFullRecoveryTime();
			
			// An exact-zero check; any positive delay, however small, is still scheduled.
			if (seconds_until_ap_is_full == 0) {
				return;
			}
			
			//アプリ名
			string appName = vhs_DataNotificationUTF16._APPLI_NAME_SHORT;
			
			//メッセージ
			string message_ap_full_recovery = vhs_DataNotificationUTF16._LOCAL_NOTIFICATION_MESSAGE_AP_FULL_RECOVERY;
			
			//LocalNotificationManager経由でローカル通知を送る
			LocalNotificationManager.root.SendLocalNotification(
				appName,
				message_ap_full_recovery,
				seconds_until_ap_is_full,
				_NOTIFICATION_ID_AP_RECOVERY
			);
			

		}
	}
	
}
