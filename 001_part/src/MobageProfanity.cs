public class MobageProfanity
{
	/// <summary>
	/// Checks profanity
	/// </summary>
	/// <param name="text">text.</param>
	/// <param name="onSuccess">Callback function will be invoked when the check succeeds.</param>
	/// <param name="onError">Callback function will be invoked when error occurs,
	/// reason is saved in MobageError.</param>
	public static void checkProfanity(string text, 
	                                  ProfanityCallBackLib.OnSuccess onSuccess, ProfanityCallBackLib.OnError onError)
	{
		MobageManager.checkProfanity (text, onSuccess, onError);
	}
}
