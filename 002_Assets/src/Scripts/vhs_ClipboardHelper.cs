/*
 * Reads and writes the system copy buffer through reflection on a non-public static GUIUtility
 * property, which is looked up on first use and cached per instance; ExportString instead sends a
 * string to the Android clipboard service on the activity's UI thread.
 */
using System;
using System.Reflection;
using UnityEngine;

//
///
/// @brief クリップボード操作クラス
/// 
public class vhs_ClipboardHelper
{
	private PropertyInfo m_systemCopyBufferProperty = null;
	
	// ゲッター
	private PropertyInfo GetSystemCopyBufferProperty()
	{
		if(m_systemCopyBufferProperty == null)
		{
			var T = typeof(GUIUtility);

			m_systemCopyBufferProperty = T.GetProperty("systemCopyBuffer",
			                                           BindingFlags.Static | BindingFlags.NonPublic);
			// When the lookup fails this throws and the field stays null, so every later access
			// repeats the lookup.
			if(m_systemCopyBufferProperty == null)
			{
				throw new Exception("Can't access internal member "
				                    +"'GUIUtility.systemCopyBuffer' it may have been removed / renamed");
			}
		}
		
		return m_systemCopyBufferProperty;
	}
	
	public string clipBoard
	{
		get {
			PropertyInfo P = GetSystemCopyBufferProperty();
			// The target is null because the property is static.
			return (string) P.GetValue(null, null);
		}
		set {
			PropertyInfo P = GetSystemCopyBufferProperty();
			P.SetValue(null, value, null);
		}
	}
	
	//
	/// @brief 文字列を指定したクリップボードへ出力(Androidのみ）
	/// @param exportData は出力する文字列
	public void ExportString(string exportData)
	{
		AndroidJavaClass jcls  = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jobj = jcls.GetStatic<AndroidJavaObject>("currentActivity");
		
		
		// The clipboard work is queued to the UI thread, so setText may run after this method
		// returns.
		jobj.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			// クリップボードマネージャー取得
			AndroidJavaObject cbm = jobj.Call<AndroidJavaObject>("getSystemService", "clipboard");
			// クリップボードへセット
			cbm.Call("setText",exportData);
		}));
	}
}
