/*
 * Reports a null token to onError as a MobageError with code 400; otherwise passes token and
 * callbacks to MobageManager.authorizeToken.
 */
using UnityEngine;

public class MobageAuth
{
	public static void authorizeToken (string token, AuthCallBackLib.OnSuccess onSuccess, AuthCallBackLib.OnError onError)
	{
		// Only null is rejected here, so an empty string still goes on to MobageManager.
		if (token == null){
			MobageError e = new MobageError();
			e.description = "token is empty";
			e.code = 400;
			onError(e);
			return;
		}
		MobageManager.authorizeToken(token, onSuccess, onError);
	}
}
