// Stand-in for the Mobage SDK (DeNA): documents, share, community and bank UIs (completion callbacks at once), remote notifications.
using System;

public class MobageJPService
{
	public static bool CommunityButtonVisible { get; private set; }

	public static void openDocument(int documentType, Action onComplete)
	{
		onComplete();
	}

	public static void shareMessage(string message, string title, string pictureUrl, Action onComplete)
	{
		onComplete();
	}

	public static void showCommunityButton(int anchor, string theme)
	{
		CommunityButtonVisible = true;
	}

	public static void hideCommunityButton()
	{
		CommunityButtonVisible = false;
	}
}

public class MobageService
{
	public static void showBankUI(Action onDismiss)
	{
		onDismiss();
	}

	public static void showCommunityUI(Action onDismiss)
	{
		onDismiss();
	}
}

public class MobageRemoteNotificationPayload : EventArgs
{
	public string message;
}

public class MobageSocialRemoteNotification
{
	public static readonly MobageSocialRemoteNotification Instance = new MobageSocialRemoteNotification();

	public event EventHandler<MobageRemoteNotificationPayload> Receive;

	public static bool Enabled { get; private set; }

	public static void setRemoteNotificationsEnabled(bool enabled, Action onSuccess, Action<MobageError> onError)
	{
		Enabled = enabled;
		onSuccess();
	}
}
