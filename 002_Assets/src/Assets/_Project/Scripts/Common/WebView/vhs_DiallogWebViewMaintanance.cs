/*
 * Shows an information web page in a dialog, but only after a maintenance check answers.
 * CreateScreen asks the network controller for maintenance status. Its callback then builds the
 * web view from settings in vhs_DataWebView.root, hides the named status and main-screen objects,
 * and runs the base dialog setup. Signals from the dialog and the web page either toggle the
 * page-back button, or change the URL, destroy the web view and restart CreateScreen, which runs
 * the whole check-and-build sequence again. OnCloseScreen destroys the web view and shows again
 * whatever SetMainStatus hid.
 */
using UnityEngine;

public class vhs_DiallogWebViewMaintanance : vhs_DialogBase {

	public GameObject _WebViewPrefab;

	private GameObject _GoWebView;
	private GameObject _GoMainStatus;
	private GameObject _GoMainScreen;

	private string _Url = string.Empty;
	private string _NameGoMainStatus = string.Empty;
	private string _NameGoMainScreen = string.Empty;

	private int _MarginLeft;
	private int _MarginTop = 80;
	private int _MarginRight;
	private int _MarginBottom = 80;

	/// <summary>
	/// Cleared when the maintenance check returns anything other than "rc_normal".
	/// </summary>
	private bool WebViewAppearanceFlag = true;
	private staticdata.info[] _news;
	/// <summary>
	/// Set when the page sends "WebViewJavaScriptStart_setTimeout", and cleared on "pagePrev" and
	/// on the page-back button.
	/// </summary>
	private bool JavaScriptLoadFlag;
	/// <summary>
	/// Kept so the asynchronous maintenance callback can pass it on to the base CreateScreen.
	/// </summary>
	private System.Action<string> _listener;

	public vhs_DiallogWebViewMaintanance()
	{
	}

	//============================
	// クリエート スクリーン
	//============================

	public override void CreateScreen( System.Action<string> listener = null )
	{
		_listener = listener;
        // The dialog is not built here; onCheckMaintenanceData builds it when the check answers,
        // so nothing appears until then.
        vhs_Controller.root.networkController.CheckMaintenance(onCheckMaintenanceData);
	}
	
	//============================
	// WebViewダイアログ作成
	//============================

	private void CreateWebDialog( System.Action<string> listener ){
        // CreateWebViewObject must run before SetMainStatus, because it loads the object names
        // that SetMainStatus looks up; the base setup comes last.
        print ("CreateWebDialog");
		
		//-------------------
		// WebViewObjectの作成
		//
		CreateWebViewObject ();

		//-------------------
		// 常駐メニューの設定
		//
		SetMainStatus();

		base.CreateScreen( listener );
	}
	
	//============================
	// 常駐メニューの設定
	//============================
	
	private void SetMainStatus(){
        print ("SetMainStatus");

		//-------------------
		// 常駐メニューの設定
		//
		if (_NameGoMainStatus != string.Empty) {
			// The found object is cached, so a restart through CreateScreen can hide it again even
			// though it is now inactive and GameObject.Find, which only sees active objects, would
			// no longer find it.
			if (_GoMainStatus == null) _GoMainStatus = GameObject.Find(_NameGoMainStatus);
			if (_GoMainStatus != null) {
				_GoMainStatus.SetActive (false);
			}
		}
		//-------------------
		// メインスクリーンの設定
		//
		if (_NameGoMainScreen != string.Empty) {
			if (_GoMainScreen == null) _GoMainScreen = GameObject.Find(_NameGoMainScreen);
			if (_GoMainScreen != null) {
				_GoMainScreen.SetActive (false);
			}
		}
	}
	
	//============================
	// WebViewObjectの作成
	//============================
	
	private void CreateWebViewObject(){
        print ("CreateWebViewObject");

		//-------------------
		// WebViewのパラメーターの設定
		//
		_Url = vhs_DataWebView.root.Url;
		print ("Url=" + _Url);

		_NameGoMainStatus		= vhs_DataWebView.root.NameGoMainStatus;
		_NameGoMainScreen		= vhs_DataWebView.root.NameGoMainScreen;

		var ratio 		= vhs_Controller.root.screenController.GetScreenRatio();
		// Design margins are scaled to the screen and the int cast drops the fraction, e.g. 45 *
		// 1.5 = 67.5 becomes 67.
		_MarginLeft 	= (int)( vhs_DataWebView.root.MarginLeft * ratio );
		_MarginTop 		= (int)( vhs_DataWebView.root.MarginTop * ratio );
		_MarginRight 	= (int)( vhs_DataWebView.root.MarginRight * ratio );
		_MarginBottom 	= (int)( vhs_DataWebView.root.MarginBottom * ratio );
		
		//-------------------
		//Webの作成とパラメーターの設定
		//
		if (System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable ()) {
            // With no network no web view is created, so _GoWebView keeps its earlier value (null
            // on first open) and only the title sprite is updated.
            print ("NetworkAvailable");
			_GoWebView								= (GameObject)GameObject.Instantiate (_WebViewPrefab);
			_GoWebView.GetComponent<VGWebView> ().Url = _Url;
			_GoWebView.GetComponent<VGWebView> ().SetMarginParams (_MarginLeft,_MarginTop,_MarginRight,_MarginBottom);
			// The web view calls back with a flag that shows or hides the page-back button.
			_GoWebView.GetComponent<VGWebView> ()._lisner = SetActivePrevButton;
		}

		var sp = transform.Find ("Anchor/Panel_Top/Web_Title").GetComponent<UISprite>();

		// The title sprite is picked by substring tests on the URL; the tests are not exclusive,
		// so if several match the last one wins, and if none match the sprite is left as it was.
		if (_Url.IndexOf ("vhs_DiallogWebViewMaintanance_Parent") != -1) {
            sp.spriteName = "web_title_list_info";
		}

		if(_Url.IndexOf ("vhs_DiallogWebViewGachaOffer") != -1) {
            sp.spriteName = "web_title_list_gatsha";
		}

		if(_Url.IndexOf ("vhs_DiallogWebViewGachaExplanation") != -1) {
            sp.spriteName = "web_title_list_gacha_main";
		}

		if(_Url.IndexOf ("vhs_DiallogWebViewFiestaInfo") != -1) {
            sp.spriteName = "web_title_list_festival";
		}

		if(_Url.IndexOf ("vhs_DiallogWebViewFiestaDetails") != -1) {
            sp.spriteName = "web_title_detail_festival";
		}
	}

	//============================
	// WebViewObjectの破棄
	//============================
	
	private void DestroyWebObject(){
        print ("DestroyWebObject");

		// Objects are found by root-level name rather than through _GoWebView, so any root object
		// with these names is destroyed.
		var w = GameObject.Find ("/WebView(Clone)");
		var o = GameObject.Find ("/WebViewObject");
		Destroy (w);
		Destroy (o);
	}

	//============================
	// Signal受付
	//============================

	protected override void ButtonClicked( string buttonname )
	{
		switch ( buttonname )
		{
		case "pagePrev" :
            print ("pagePrev");

			// Going back inside the page clears the JavaScript flag and shows the page-back
			// button.
			JavaScriptLoadFlag = false;
			transform.Find ("Anchor_Bottom/Panel_Button/Button_Page_back").gameObject.SetActive (true);
			break;

		case "pageLoad" :
            print ("pageLoad");
			break;
			
		case "Button_Page_back" :
			transform.Find ("Anchor_Bottom/Panel_Button/Button_Page_back").gameObject.SetActive (false);
			// Returns to the information list: the URL in shared data is reset, the current web
			// view is destroyed, and CreateScreen reruns the maintenance check and the rebuild.
			// CreateScreen is called without a listener, so _listener becomes null from here on.
			vhs_DataWebView.root.Url = vhs_Define.INFOMATION_PATH ;
			JavaScriptLoadFlag = false;
			DestroyWebObject ();

			CreateScreen ();
			break;

		case "WebViewJavaScriptStart_setTimeout" :
            print ("JavaScriptLoadFlag_on");
			
			JavaScriptLoadFlag = true;
			break;

		case "Web_View_Button_Back":
			vhs_Controller.root.dialogController.ReleaseDialog (vhs_DialogController.DIALOG_ID.DIALOG_WEB_VIEW_MAINETENANCE_INFO);
			break;
		}

		// Checked after the switch, so it applies to any signal that contains the marker; e.g.
		// "GoToInfomationDetails:12" opens INFOMATIONDETAILE_PATH + "12" through the same
		// destroy-and-rebuild path.
		if (buttonname.IndexOf ("GoToInfomationDetails:") != -1) {
			var s = buttonname.Replace("GoToInfomationDetails:", string.Empty);
			vhs_DataWebView.root.Url = vhs_Define.INFOMATIONDETAILE_PATH + s ;
			DestroyWebObject ();
			CreateScreen();
		}
	}

	public void SetActivePrevButton( bool b ){
		transform.Find ("Anchor_Bottom/Panel_Button/Button_Page_back").gameObject.SetActive (b);
	}


	//============================
	// 閉じる前の制御
	//============================
	
	public override void CloseScreen()
	{
		// Calls OnCloseScreen directly instead of base.CloseScreen.
		OnCloseScreen();
	}
	
	//============================
	// スクリーンを閉じる
	//============================
	
	protected override void OnCloseScreen()
	{
		if( _GoWebView != null )
		{
			// The view is hidden before its objects are destroyed by name.
			_GoWebView.GetComponent<VGWebView> ().SetVisibility (false);
			DestroyWebObject ();
		}
		if( _GoMainStatus != null )
		{
			// Shows again the objects that SetMainStatus hid.
			_GoMainStatus.SetActive( true );
		}
		if( _GoMainScreen != null )
		{
			_GoMainScreen.SetActive( true );
		}
				
		base.OnCloseScreen();
	}

	private void onCheckMaintenanceData( string result )
	{
		// Both results build the dialog; a result other than "rc_normal" only clears
		// WebViewAppearanceFlag first.
		if( result != "rc_normal" )
		{
			WebViewAppearanceFlag = false;
			CreateWebDialog(_listener);
		}
		else
		{
			CreateWebDialog(_listener);
		}
	}
	
	private void OnCloseNetworkError( string buttonname )
	{
	}
}
