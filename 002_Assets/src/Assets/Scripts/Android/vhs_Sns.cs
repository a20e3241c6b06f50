/*
 * Sends a message to an SNS app, a mail app or the system share chooser through static methods of
 * one Java class, passing the current Unity activity as the last argument. The class holds no
 * state, and the root instance is the shared access point. Each method creates its Java class
 * handles anew on every call. Only SendMailMessage returns the Java method's boolean; the others
 * discard it. For Facebook, mail and share, the title is passed before the message, the opposite
 * of the C# parameter order.
 */
using UnityEngine;

public class vhs_Sns 
{
	/// <summary>
	/// Single shared instance; since the class has no fields, every call behaves the same whichever
	/// instance makes it.
	/// </summary>
	public static readonly vhs_Sns root = new vhs_Sns();
	
	/// <summary>
	/// ツイートする
	/// </summary>
	/// <param name="message">本文</param>
	/// <param name="url">URL</param>
	public void SendTwitterMessage(string message, string url) {
		//Javaのオブジェクトを作る
		AndroidJavaClass paramObj = new AndroidJavaClass ("com.mobage.android.postmessagesns.PostMessageSNS" );
		//Applicationから、現在のActivityを取得する
		AndroidJavaClass up= new AndroidJavaClass ("com.unity3d.player.UnityPlayer" );
		// The activity is fetched fresh on each call, so it reflects whatever activity is current
		// at that moment.
		AndroidJavaObject	clname	= up.GetStatic<AndroidJavaObject>("currentActivity");
		
		// Only message and URL go to the Twitter method; it takes no title.
		paramObj.CallStatic<bool>( "postMessage2Twitter", message , url , clname );
	}
	
	/// <summary>
	/// LINEを起動してメッセージ送る
	/// </summary>
	/// <param name="message">本文</param>
	/// <param name="url">URL</param>
	public void SendLineMessage(string message, string url) {
		//Javaのオブジェクトを作る
		AndroidJavaClass paramObj = new AndroidJavaClass ( "com.mobage.android.postmessagesns.PostMessageSNS" );
		
		//Applicationから、現在のActivityを取得する
		AndroidJavaClass up= new AndroidJavaClass ("com.unity3d.player.UnityPlayer" );
		AndroidJavaObject	clname	= up.GetStatic<AndroidJavaObject>("currentActivity");
		
		paramObj.CallStatic<bool>( "postMessage2LINE", message , url , clname );
	}
	
	/// <summary>
	/// Facebookを起動してメッセージ送る
	/// </summary>
	/// <param name="message">本文詳細</param>
	/// <param name="title">本文題</param>
	/// <param name="url">URL</param>
	public void SendFacebookMessage(string message, string title, string url) {
		//Javaのオブジェクトを作る
		AndroidJavaClass paramObj = new AndroidJavaClass ("com.mobage.android.postmessagesns.PostMessageSNS" );
		
		//Applicationから、現在のActivityを取得する
		AndroidJavaClass up= new AndroidJavaClass ("com.unity3d.player.UnityPlayer" );
		AndroidJavaObject	clname	= up.GetStatic<AndroidJavaObject>("currentActivity");
		
		// Facebook is the only target that takes an extra string, placed between the URL and the
		// activity.
		paramObj.CallStatic<bool>( "postMessage2Facebook", title , message , url , "YOUR_FACEBOOK_APP_ID" , clname );
	}
	
	/// <summary>
	/// メールアプリ起動してメッセージ送る
	/// </summary>
	/// <returns>成功したか</returns>
	/// <param name="message">本文詳細</param>
	/// <param name="title">本文題</param>
	/// <param name="url">URL</param>
	public bool SendMailMessage( string message, string title, string url ) {
		bool rc;
		//Javaのオブジェクトを作る
		AndroidJavaClass paramObj = new AndroidJavaClass ("com.mobage.android.postmessagesns.PostMessageSNS" );
		
		//Applicationから、現在のActivityを取得する
		AndroidJavaClass up= new AndroidJavaClass ("com.unity3d.player.UnityPlayer" );
		AndroidJavaObject	clname	= up.GetStatic<AndroidJavaObject>("currentActivity");
		
		// rc is exactly the Java return value; exceptions from the call are not caught here and
		// reach the caller.
		rc = paramObj.CallStatic<bool>( "postMessage2Mail", title , message , url , clname );
		return rc;
	}
	
	/// <summary>
	/// アプリを選択して起動してメッセージ送る
	/// </summary>
	/// <param name="message">本文詳細</param>
	/// <param name="title">本文題</param>
	/// <param name="url">URL</param>
	public void ShareIntent( string message, string title, string url ) {
		//Javaのオブジェクトを作る
		AndroidJavaClass paramObj = new AndroidJavaClass ("com.mobage.android.postmessagesns.PostMessageSNS" );
		
		//Applicationから、現在のActivityを取得する
		AndroidJavaClass up= new AndroidJavaClass ("com.unity3d.player.UnityPlayer" );
		AndroidJavaObject	clname	= up.GetStatic<AndroidJavaObject>("currentActivity");
		
		// No target app is named here; the Java side receives the same title, message, URL and
		// activity order as the mail call.
		paramObj.CallStatic<bool>( "postMessage2ShareIntent", title , message , url , clname );
	}
	
}
