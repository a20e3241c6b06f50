/*
 * Shows a general web page in a dialog whose settings all come from vhs_DataWebView.root.
 * CreateScreen copies the URL, scaled margins, object names and dialog ID, hides the named status
 * and main-screen objects, spawns the web view prefab and then runs the base setup. The back
 * button releases the dialog by the copied ID, and OnCloseScreen releases and destroys the web
 * view and shows the hidden objects again.
 */
using UnityEngine;

public class vhs_DialogWebViewCommon : vhs_DialogBase {

	public GameObject _WebViewPrefab;

	private GameObject _GoWebView;
	private GameObject _GoMainStatus;
	private GameObject _GoMainScreen;

	private string _Url = string.Empty;
	private string _NameGoMainStatus = string.Empty;
	private string _NameGoMainScreen = string.Empty;
	
	private int _MarginLeft;
	private int _MarginTop = 100;
	private int _MarginRight;
	private int _MarginBottom;
	
	/// <summary>
	/// Copied in CreateScreen so the back button releases this dialog even if the shared data
	/// changes later.
	/// </summary>
	vhs_DialogController.DIALOG_ID _DialogId;

	public vhs_DialogWebViewCommon()
	{
	}

	//============================
	// WebView用 スクリーン
	//============================
	
	public override void CreateScreen( System.Action<string> listener = null )
	{
		_Url				= vhs_DataWebView.root.Url;
		_NameGoMainStatus	= vhs_DataWebView.root.NameGoMainStatus;
		_NameGoMainScreen	= vhs_DataWebView.root.NameGoMainScreen;
		
		var ratio 			= vhs_Controller.root.screenController.GetScreenRatio();
		// Margins are scaled to the screen and the int cast drops the fraction, e.g. 45 * 1.5 =
		// 67.5 becomes 67.
		_MarginLeft 		= (int)( vhs_DataWebView.root.MarginLeft * ratio );
		_MarginTop 			= (int)( vhs_DataWebView.root.MarginTop * ratio );
		_MarginRight 		= (int)( vhs_DataWebView.root.MarginRight * ratio );
		_MarginBottom 		= (int)( vhs_DataWebView.root.MarginBottom * ratio );

		_DialogId			= vhs_DataWebView.root.DialogId;
		
		//-------------------
		// 常駐メニューの設定
		//
		if (_NameGoMainStatus != string.Empty) {
			// Looked up again on each open; GameObject.Find only sees active objects, so an object
			// that is already hidden is not found here and is not shown again on close.
			_GoMainStatus = GameObject.Find(_NameGoMainStatus);
			if (_GoMainStatus != null) {
				_GoMainStatus.SetActive (false);
			}
		}
		//-------------------
		// メインスクリーンの設定
		//
		if (_NameGoMainScreen != string.Empty) {
			_GoMainScreen = GameObject.Find(_NameGoMainScreen);
			if (_GoMainScreen != null) {
				_GoMainScreen.SetActive (false);
			}
		}
		
		//-------------------
		//Webの作成とパラメーターの設定
		//
		_GoWebView									= (GameObject)GameObject.Instantiate( _WebViewPrefab );
		// The web view is created on every open, with no network check, and OnCloseScreen destroys
		// this same instance.
		_GoWebView.GetComponent<VGWebView>().Url	= _Url;
		_GoWebView.GetComponent<VGWebView>().SetMarginParams( _MarginLeft, _MarginTop, _MarginRight, _MarginBottom );
		
		base.CreateScreen( listener );
	}

	//============================
	// Signal受付
	//============================

	protected override void ButtonClicked( string buttonname )
	{
		switch ( buttonname )
		{
		case "Button_Back" :
			vhs_Controller.root.dialogController.ReleaseDialog( _DialogId );
			break;

		default :
			break;
		}
	}

	//============================
	// スクリーンを閉じる
	//============================
	
	protected override void OnCloseScreen()
	{
		if( _GoWebView != null )
		{
			// The component is released before its GameObject is destroyed.
			_GoWebView.GetComponent<VGWebView>().Release();
			GameObject.Destroy( _GoWebView );
		}
		if( _GoMainStatus != null )
		{
			_GoMainStatus.SetActive( true );
		}
		if( _GoMainScreen != null )
		{
			_GoMainScreen.SetActive( true );
		}
		
		base.OnCloseScreen();
	}
}
