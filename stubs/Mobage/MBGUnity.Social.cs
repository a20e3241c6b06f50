// Stand-in for the Mobage SDK (DeNA), namespace MBGUnity.Social: callback receiver, current user, balance button.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MBGUnity.Social
{
	public class MobageCallback
	{
		public static bool Added { get; private set; }

		public static void AddCallback(bool add)
		{
			Added = add;
		}
	}

	public class MobageUser
	{
		public string id;
		public string nickname;
	}

	public class MobagePeople
	{
		public static void getCurrentUser(List<string> fields, Action<MobageUser> onComplete, Action<MobageError> onError)
		{
			if (MobagePlatform.UserId == null)
			{
				onError(MobageError.CreateInternalError("not logged in"));
				return;
			}
			MobageUser user = new MobageUser();
			user.id = MobagePlatform.UserId;
			user.nickname = MobagePlatform.SettingNickname;
			onComplete(user);
		}
	}

	public class MobageBalanceButton
	{
		public static bool BalanceButtonStatus;
		public static Rect frame;

		public static void initWithFrame(Rect rect)
		{
			frame = rect;
			BalanceButtonStatus = true;
		}

		public static void DismissWithFrame()
		{
			BalanceButtonStatus = false;
		}
	}
}
