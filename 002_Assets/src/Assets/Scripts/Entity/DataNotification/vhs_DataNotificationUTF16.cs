using UnityEngine;

///=============================================================================
/// <summary>
/// 通知UTF16管理用データ
/// </summary>
///=============================================================================

public class vhs_DataNotificationUTF16
{
    // Application Name Short
	public static string _APPLI_NAME_SHORT =
		"ＪＫＶ";
	
	// Local Notification Message Ap full recovery
	public static string _LOCAL_NOTIFICATION_MESSAGE_AP_FULL_RECOVERY =
		"ＡＰが満タンになりました";
	
	
}
