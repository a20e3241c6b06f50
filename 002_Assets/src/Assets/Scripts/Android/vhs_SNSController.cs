/*
 * Reports whether a given Android package is installed by asking the current Unity activity's
 * PackageManager for its installed applications and comparing each package name in turn.
 * CheckInstalledPackage walks the returned Java list by index and calls GetPackageName for each
 * entry. Both methods attach the thread to the JVM and wrap their JNI work in a local reference
 * frame that is popped in finally, so the local references made for each entry are released as the
 * loop runs.
 */
using UnityEngine;
using System;

public class vhs_SNSController : MonoBehaviour {

///-----------------------------------------------------------------------------
/// <summary>
/// 指定したパッケージがインストールされているかチェック
/// </summary>
/// <returns></returns>
public static bool CheckInstalledPackage(string packageName)
{		
	// Stays false if no entry matches or if any Java call throws; the exception is only logged.
	bool check_result = false;

	AndroidJNI.AttachCurrentThread();		
	AndroidJNI.PushLocalFrame(0);
	
	
	try {
		//現在のUnityアプリのActivityからインストール済みアプリ一覧を取得
		using(AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
			using(AndroidJavaObject tmp1 = 
				up.GetStatic<AndroidJavaObject>("currentActivity")){
				using(AndroidJavaObject tmp2 = 
					tmp1.Call<AndroidJavaObject>("getPackageManager")){
					using(AndroidJavaObject tmp3 = 
						tmp2.Call<AndroidJavaObject>("getInstalledApplications", 0)){
						
						// The flag 0 passed to getInstalledApplications asks for plain entries;
						// only each entry's packageName field is read.
						int list_num = tmp3.Call<int>("size");	
						
						for (int i = 0; i < list_num; i++) {
							string name = GetPackageName(tmp3, i);
							
							if (string.IsNullOrEmpty(name))
								continue;
							
							// Exact, case-sensitive comparison; a null packageName throws here, is
							// caught below, and the method returns false.
							if (packageName.Equals(name)) {
								check_result = true;
								break;
							}
							
						}
					}
				}
			}
		}
	} catch(Exception ex) {
		Debug.Log( ex.Message );
	}
	finally {
		// IntPtr.Zero keeps no reference out of the popped frame.
		AndroidJNI.PopLocalFrame(System.IntPtr.Zero);
	}	

	return check_result;
}


//----------------------------------------------------------------
/// <summary>
/// 指定されたIndexのパッケージ名を取得する
/// </summary>
/// <returns>パッケージ名</returns>
/// <param name="joApplicationInfoList">AndroidJavaObjectの配列</param>
/// <param name="index">調査するIndex番号</param>
private static string GetPackageName(AndroidJavaObject joApplicationInfoList, int index)
{
    string name = string.Empty;
	
	AndroidJNI.AttachCurrentThread();		
	AndroidJNI.PushLocalFrame(0);
	
	
	try {
		using(AndroidJavaObject applicationInfo = joApplicationInfoList.Call<AndroidJavaObject>("get", index)){
			//Stringに入れてしまわないと、returnがstringクラスではないとはねられてしまう
    		name = applicationInfo.Get<string>("packageName");
		}
	} catch(Exception) {
		// A failure on one entry gives an empty name, which the caller skips, so the scan moves on
		// to the next index.
		return string.Empty;
	}
	finally {
		AndroidJNI.PopLocalFrame(System.IntPtr.Zero);
	}	
	
    return name;
}


}
