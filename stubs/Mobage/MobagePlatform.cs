// Stand-in for the Mobage SDK (DeNA): sign-in of one player whose id comes from the setting MOBAGE_USER_ID.
using System;

public enum MBG_TargetUserGrade
{
	MBG_TargetUserGradeRegular = 1,
	MBG_TargetUserGradePremium = 2,
	MBG_TargetUserGradeChairman = 3,
}

public class MobagePlatform
{
	static int region;
	static int serverMode;
	static string consumerKey;
	static string consumerSecret;
	static string appId;

	static Action<string> onLoginComplete;
	static Action onLoginRequired;
	static Action onLoginCancel;
	static Action<MobageError> onLoginError;

	// the signed-in player's id, null while signed out (the app starts signed out)
	public static string UserId { get; private set; }

	public static string SettingUserId
	{
		get
		{
			string id = Environment.GetEnvironmentVariable("MOBAGE_USER_ID");
			return string.IsNullOrEmpty(id) ? "1000001" : id;
		}
	}

	public static string SettingNickname
	{
		get
		{
			string name = Environment.GetEnvironmentVariable("MOBAGE_NICKNAME");
			return string.IsNullOrEmpty(name) ? "Player" + SettingUserId : name;
		}
	}

	public static void Initialize(int region, int serverMode, string consumerKey, string consumerSecret, string appId)
	{
		MobagePlatform.region = region;
		MobagePlatform.serverMode = serverMode;
		MobagePlatform.consumerKey = consumerKey;
		MobagePlatform.consumerSecret = consumerSecret;
		MobagePlatform.appId = appId;
	}

	public static void addLoginListener(Action<string> onComplete, Action onRequired, Action onCancel, Action<MobageError> onError)
	{
		onLoginComplete = onComplete;
		onLoginRequired = onRequired;
		onLoginCancel = onCancel;
		onLoginError = onError;
	}

	// login events reach the game only through the callback receiver (MobageCallback.AddCallback), as in the SDK
	static bool CanDeliver(Delegate listener)
	{
		return listener != null && MBGUnity.Social.MobageCallback.Added;
	}

	static bool CheckInitialized()
	{
		if (appId != null)
			return true;
		if (CanDeliver(onLoginError))
			onLoginError(MobageError.CreateInternalError("MobagePlatform.Initialize has not been called"));
		return false;
	}

	internal static void CheckLoginStatus()
	{
		if (!CheckInitialized())
			return;
		if (UserId != null)
		{
			if (CanDeliver(onLoginComplete))
				onLoginComplete(UserId);
		}
		else if (CanDeliver(onLoginRequired))
		{
			onLoginRequired();
		}
	}

	public static void showLoginDialog()
	{
		if (!CheckInitialized())
			return;
		UserId = SettingUserId;
		if (CanDeliver(onLoginComplete))
			onLoginComplete(UserId);
	}

	// once nobody is signed in, the SDK asks the login listener for a new sign-in (see LoginRequest)
	public static void showLogoutDialog(Action onComplete, Action onCancel)
	{
		UserId = null;
		onComplete();
		UnityEngine.Object.DontDestroyOnLoad(new UnityEngine.GameObject("MobageLoginRequest").AddComponent<LoginRequest>().gameObject);
	}

	// the SDK's request for a sign-in after a logout: it reaches the game a moment after the logout screen closed,
	// as the phone's SDK screens take their time (the game's own screens are up by then)
	class LoginRequest : UnityEngine.MonoBehaviour
	{
		float at;

		void Start()
		{
			at = UnityEngine.Time.time + 1f;
		}

		void Update()
		{
			if (UnityEngine.Time.time < at)
				return;
			Destroy(gameObject);
			CheckLoginStatus();
		}
	}

	public static void openUpgradeDialog(MBG_TargetUserGrade grade, Action onDismiss)
	{
		onDismiss();
	}
}
