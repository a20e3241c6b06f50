/*
 * Builds the invite-campaign screen and handles its buttons. Building starts with a request to the
 * network controller to refresh the invite code. Only when that callback reports no error does the
 * screen read the invite result and the static invite tables from the data pool. It then shows,
 * hides or moves fixed child objects, fills the labels and banner texture, and shows the invite
 * code with comma grouping. A share button stores its own name in _sendSNSType, reports the
 * submission to the server and, on a normal reply, posts a message with the player's invite code
 * to that service. Mail is the other way round: it sends first and reports afterwards.
 */
using UnityEngine;
using System;

/// <summary>
/// 画面　キャンペーン
/// </summary>
public class vhs_ScreenCampaign : vhs_ScreenBase
{
	//__________________________________________________________________________________________________
	//　定数
	//*

	// 表示ボタン数
	private const int _BUTTON_VIEW_NUM = 2;

	// メニュー最大数
	private const int _MAX_MENU_NUM	= 4;

	// ボタンオフセット
	private const float _BUTTON_OFFSET	= 640.0f;

	// ボタンのラベル
	private const string _BUTTON_LABEL = "Menu_";


	// パス
	private const string _ITEM_PASS			= "Camera/Anchor/Panel_Menu";
	private const string _URL_DUMMY			= "http://www.mbga.jp/";
	private const string _URL_FACEBOOK		= "http://on.mbga.jp/1qDWmKq";
	private const string _URL_TWITTER		= "http://on.mbga.jp/1rVLhqz";
	private const string _URL_LINE			= "http://on.mbga.jp/1lURpgp";
	private const string _URL_MAIL			= "http://on.mbga.jp/1tuN1TT";
	/// <summary>
	/// Text of every share message; the player's invite code is appended directly after it in
	/// ButtonClickedSNS.
	/// </summary>
	private const string _DUMMY_MESSAGE		= "『JKヴァンパイア』Mobageに新登場！学園にやってきた美少女を自分好みに育てよう。招待コードを入力して始めると、限定レアアイテムプレゼント！招待コード：";
	private const string _DUMMY_TITLE		= "『JKヴァンパイア 運命のフェスタ』より";
	//__________________________________________________________________________________________________
	//　メンバー変数
	//*

	private int		_mindex						= 0;
	private int		_buttonnum					= 0;

	private GameObject	_panelM					= null;
	private GameObject[]	_buttonCampaign		= null;

	private staticdata.inviteserial[]	_inviteserial	= null;
	private staticdata.invitebonusdata[]	_invitebonusdata	= null;
	private invite_enum_result_t		_data		= null;

	/// <summary>
	/// One-based campaign number; CreateScreenCampaign subtracts one to index _inviteserial, so the
	/// value 1 reads entry 0.
	/// </summary>
	private int InviteCampaignID = 1;
	/// <summary>
	/// Becomes 1 only when the invite result lists any found bonus data; while it stays 0, the
	/// campaign banner, the period row, the reward button and the common button are hidden.
	/// </summary>
	private int InviteCampaignFlag			= 0;

	private GameObject	parent			= null;
	public GameObject[]	_prefabButton	= null;

	private int				BannerNum = 0;
	/// <summary>
	/// Index 0 is rebuilt at screen creation with the reward amount; index 1 replaces it when the
	/// server says a message was already submitted.
	/// </summary>
	private string[]		Invitation_Transmitting =
	{
		"",
		"本日は既に報酬を獲得しています",
		"現在、招待キャンペーンは実施されていません",
	};

	/// <summary>
	/// Written by ButtonClicked before the network request and read later by ButtonClickedSNS, so
	/// it must be set first; the callback has no other way to know which service was chosen.
	/// </summary>
	private string _sendSNSType				= "";

	//　共有クラス
	vhs_ClipboardHelper _vhs_ClipboardHelper	= new vhs_ClipboardHelper();
	//__________________________________________________________________________________________________
	//　メソッド
	//*
	//	初期化
	//
	//---------------------------------
	public override void CreateScreen()
	{
		// The actual build is deferred: onUpdateInviteCode runs CreateScreenCampaign only after
		// the refreshed invite code has arrived.
		vhs_Controller.root.networkController.UpdateInviteCode( this.onUpdateInviteCode );
	}
	//	ＵｎｉｘＴｉｍｅ取得
	//
	//---------------------------------
	long GetUnixTime( DateTime targetTime )
	{
		// The epoch is built with unspecified kind, but DateTime subtraction ignores kind, so
		// converting the target to UTC is what makes the difference correct; 1970-01-02 00:00 UTC
		// gives 86400.
		DateTime unixTime_ = new DateTime( 1970 , 1 , 1 , 0 , 0 , 0 , 0 );
		targetTime = targetTime.ToUniversalTime();
		
		return ( long )( targetTime - unixTime_ ).TotalSeconds;
	}
	//	キャンペーン画面作成
	//
	//---------------------------------
	void CreateScreenCampaign()
	{
		//　データプールから値を読み出す
		_data					= DATAPOOL.root.invite_enum_result;
		_inviteserial			= DATAPOOL.root.sd_inviteserial;
		_invitebonusdata		= DATAPOOL.root.sd_invitebonusdata;
		
		int itemnum = 0;
		// Takes item_num from the last entry whose invite_type is 3; if no entry matches, itemnum
		// stays 0 and the prompt reads 0 points.
		for ( int i = 0 ; i < _invitebonusdata.Length ; ++i )
		{
			if ( _invitebonusdata[i].invite_type == 3 )
			{
				itemnum = _invitebonusdata[i].item_num ;
			}
		}
		Invitation_Transmitting[0] = "1日1回投稿で" + itemnum + "ガチャP！";

		//　子オブジェクト取得
		_panelM				= base.transform.Find( _ITEM_PASS ).gameObject;
		
		//　キャンペーン作成
		parent				= base.transform.Find( _ITEM_PASS ).gameObject;
		
		long nowTime_ = GetUnixTime( System.DateTime.UtcNow );
		
		// A campaign counts as running only when bonus data was found; the banner number comes
		// from the first found serial's graid, or stays 0 when no serial was found.
		if ( _data.invitebonusdata_found.Length != 0 )
		{
			InviteCampaignFlag	= 1;
			if ( _data.inviteserial_found.Length != 0 )
			{
				BannerNum	= _data.inviteserial_found[ 0 ].graid;
			}
		}
			
		DateTime timeStamp_	= new System.DateTime( 1970 , 1 , 1 , 0 , 0 , 0 , System.DateTimeKind.Utc );
		// Converts the first campaign's end time (seconds since the epoch, UTC) into a date label
		// formatted as year, month and day.
		DateTime day_		= timeStamp_.AddSeconds( _inviteserial[InviteCampaignID - 1].end );
		base.transform.Find( "Camera/Anchor/Panel_Menu/Button_Campaign_01/Input_01/Label" ).GetComponent<UILabel>().text = day_.ToString( "yyyy年MM月dd日" );
		long userstamp_	= DATAPOOL.root.userdata.stamp_born + (  14 * 24 * 60 * 60 );
		//	テクスチャ
		string bannerrid	= string.Format( "{0:D4}" , BannerNum );
		
		UITexture texture = base.transform.Find( "Camera/Anchor/Panel_Menu/Button_Campaign_00/Texture" ).GetComponent<UITexture>();
		
		string BundleName = "banner_invitation_"	+	bannerrid;
		UnityEngine.AssetBundle bundle = VGDownloader.DownloadManager.FindContainsAsset( BundleName );
		if ( bundle != null )
		{
			texture.mainTexture = (Texture2D) bundle.Load( BundleName , typeof(Texture2D) );
		}
		else
		{
			// If no bundle holds the banner for this number, the texture falls back to the fixed
			// banner_invitation_0001 asset.
			bundle = VGDownloader.DownloadManager.FindContainsAsset( "banner_invitation_0001" );
			texture.mainTexture = (Texture2D) bundle.Load( "banner_invitation_0001" , typeof(Texture2D) );
		}
		
		string use_invite_uid	= DATAPOOL.root.userdata.invite_uid;
		
		// When input_code is 1, Button_Campaign_03 is hidden and Button_Campaign_04 moves up to y
		// -951 to close the gap.
		if ( _data.input_code == 1 )
		{
			base.transform.Find( "Camera/Anchor/Panel_Menu/Button_Campaign_03" ).gameObject.SetActive( false );
			base.transform.Find( "Camera/Anchor/Panel_Menu/Button_Campaign_04" ).gameObject.transform.localPosition = new Vector3( 8 , -951 , 0 );
		}

		if ( InviteCampaignFlag == 0 )
		{
			base.transform.Find( "Camera/Anchor/Panel_Menu/Button_Campaign_00" ).gameObject.SetActive( false );
			base.transform.Find( "Camera/Anchor/Panel_Menu/Button_Campaign_01" ).gameObject.SetActive( false );
			base.transform.Find( "Camera/Anchor/Panel_Menu/Button_Campaign_03" ).gameObject.SetActive( false );
			base.transform.Find( "Camera/Anchor/Panel_Bottom/Button_Invitation_Remuneration" ).gameObject.SetActive( false );
			
			base.transform.Find( "Camera/Anchor/Panel_Menu/Button_Campaign_04" ).gameObject.transform.localPosition = new Vector3( 8 , -480 , 0 );
			
			// With no campaign running, Button_Campaign_02 is moved up only when the user has an
			// invite_uid; otherwise it keeps its scene position.
			if ( use_invite_uid != null )
			{
				base.transform.Find( "Camera/Anchor/Panel_Menu/Button_Campaign_02" ).gameObject.transform.localPosition = new Vector3( 3.5f , -110 , 0 );
			}
			
			base.transform.Find( "Camera/Anchor/Button_Common" ).gameObject.SetActive( false );
		}

		//　招待コード表示
		vhs_Number Numbers_inviteCode = base.transform.Find( "Camera/Anchor/Panel_Menu/Button_Campaign_02/Input_00/Numbers" ).GetComponent<vhs_Number>();
		// Inserts a comma after any digit followed by a multiple of three digits and then a
		// non-digit, so "1234567" becomes "1,234,567".
		string invite_code_str = System.Text.RegularExpressions.Regex.Replace( DATAPOOL.root.userdata.invite_code , @"(\d)(?=(\d\d\d)+(?!\d))" , "$1,"  );
		Numbers_inviteCode.UpdateNumber( invite_code_str , vhs_Number.NumberColor.BASECOLOR );
		
		base.transform.Find( "Camera/Anchor/Panel_Menu/Button_Campaign_01/Input_00/Label" ).GetComponent<UILabel>().text = string.Empty + _data.invite_num;

		// A submit_message of 0 shows the daily reward prompt built earlier; any other value shows
		// the already-earned text at index 1.
		if ( _data.submit_message == 0 )
		{
			base.transform.Find( "Camera/Anchor/Panel_Menu/Button_Campaign_02/Input_01/Label" ).GetComponent<UILabel>().text = Invitation_Transmitting[0];
		}
		else
		{
			base.transform.Find( "Camera/Anchor/Panel_Menu/Button_Campaign_02/Input_01/Label" ).GetComponent<UILabel>().text = Invitation_Transmitting[1];
		}

		//　キャンペーンメニューの作成
		//
		_mindex					= 0;
		_buttonnum				= 0;
		// The slot array is always sized to the menu maximum of 4, not to the number of campaigns
		// shown.
		int nummap				= _MAX_MENU_NUM;
		
		//　表示キャンペーン分生成
		_buttonCampaign			= new GameObject[nummap];
		
		//　スクロールパネルのクリッピング変更
		_panelM.GetComponent<UIPanel>().clipRange	= new Vector4( 0 , -143 , _BUTTON_OFFSET , 700 );
		//	スクロールの縦長表示用調整
		if ( _buttonCampaign.Length <= _BUTTON_VIEW_NUM )
		{
			UnityEngine.GameObject.Destroy( base.transform.Find( _ITEM_PASS ).gameObject.GetComponent<UIDraggablePanel>() );
			UnityEngine.GameObject.Destroy( base.transform.Find( _ITEM_PASS ).gameObject.GetComponent<UIGrid>() );
		}

		if ( _buttonCampaign.Length <= _BUTTON_VIEW_NUM )
		{
			_buttonCampaign[0].transform.localPosition	= new Vector3( 0.0f , -120.0f , 0.0f );
		}
		
		base.transform.Find( "Camera/Anchor/Panel_Menu/Button_Campaign_02/sns/Button_AppStore" ).gameObject.SetActive( false );
		
		// The base screen setup runs only after every widget above has been configured.
		base.CreateScreen();
	}
	//	ボタン　押されたとき
	//
	//---------------------------------
	public void ButtonClicked( string btnname )
	{
		// Receives the button's object name; names not listed here are ignored.
		switch ( btnname )
		{
		//	共通
		case "Button_Back":
			vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_SUBMENU );
			break;
		//　招待画面へ遷移
		case "Button_Invitation_Remuneration":
			vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_INVITATION );
			break;
		//　招待コード入力ダイアログ表示
		case "Button_Input_Serial_Code":
		{
			vhs_DataDialogCommon.ReplaceTable[] replaceList = new vhs_DataDialogCommon.ReplaceTable[1]
			{
				new vhs_DataDialogCommon.ReplaceTable( "$SCREEN_NAME$" , ("招待" ) ),
			};
			// The dialog text gets "招待" in place of $SCREEN_NAME$ before the code-input dialog
			// opens.
			vhs_DataDialogCommon.SetCommonParam( vhs_DataDialogCommon.COMMON_ID.CODE_INPUT , replaceList );
			vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_CODE_INVITE , null );
			break;
		}
		//　招待コードコピー
		case "Button_Copy_ID":
		{
			//　コピー完了ダイアログ
			vhs_DataDialogCommon.ReplaceTable[] replaceList2 = new vhs_DataDialogCommon.ReplaceTable[1]
			{
				new vhs_DataDialogCommon.ReplaceTable( "$HELP_TEXT$" , ( "IDをコピーしました。" ) ),
			};
			// The confirmation dialog opens before the clipboard export; both happen in the same
			// call.
			vhs_DataDialogCommon.SetCommonParam( vhs_DataDialogCommon.COMMON_ID.DIALOG_HELP , replaceList2 );
			vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON , null );
			
			//　クリップボードにコピー
			_vhs_ClipboardHelper.ExportString( DATAPOOL.root.userdata.invite_code );
			break;
		}
		//　Facebook
		case "Button_Facebook":
		{
			// Facebook, Twitter, LINE and the two store buttons all report the submission first
			// and post only after OnNetworkResult receives "rc_normal".
			_sendSNSType	= btnname;
			//　招待報酬加算（SNS招待メッセージ送信）
			vhs_Controller.root.networkController.SetInviteSubmitMessage( this.OnNetworkResult );
			break;
		}
		//　Twitter
		case "Button_Twitter":
		{
			_sendSNSType	= btnname;
			//　招待報酬加算（SNS招待メッセージ送信）
			vhs_Controller.root.networkController.SetInviteSubmitMessage( this.OnNetworkResult );
			break;
		}
		//　Line
		case "Button_LINE":
		{
			_sendSNSType	= btnname;
			//　招待報酬加算（SNS招待メッセージ送信）
			vhs_Controller.root.networkController.SetInviteSubmitMessage( this.OnNetworkResult );
			break;
		}
		//　メール送信
		case "Button_Mailer":
		{
			// Mail skips the advance report and goes straight to sending; the server is told
			// afterwards.
			_sendSNSType	= btnname;
			ButtonClickedSNS();
			break;
		}
		//　GooglePlay
		case "Button_GooglePlay":
		{
			_sendSNSType	= btnname;
			//　招待報酬加算（SNS招待メッセージ送信）
			vhs_Controller.root.networkController.SetInviteSubmitMessage( this.OnNetworkResult );
			break;
		}
		//　AppStore
		case "Button_AppStore":
		{
			_sendSNSType	= btnname;
			//　招待報酬加算（SNS招待メッセージ送信）
			vhs_Controller.root.networkController.SetInviteSubmitMessage( this.OnNetworkResult );
			break;
		}
		}
	}
	//	通信系ボタンアクション
	//
	//---------------------------------
	private void OnNetworkResult( string result )
	{
		//ErrorCheck
		if ( result != "rc_normal" )
		{
			return;
		}
		
		// Any result other than "rc_normal" drops the share silently; no dialog is shown.
		ButtonClickedSNS();
	}
	/// <summary>
	/// Callback for the report sent after a successful mail; the mail is already out, so this
	/// method does nothing further in either case.
	/// </summary>
	private void OnNetworkResult_Mailer( string result )
	{
		//ErrorCheck
		if ( result != "rc_normal" )
		{
			return;
		}
	}
	//	通信系ボタンアクション
	//
	//---------------------------------
	private void ButtonClickedSNS()
	{
		// Dispatches on the name stored by ButtonClicked; an unknown or empty name does nothing.
		switch ( _sendSNSType )
		{
		//　Facebook
		case "Button_Facebook":
			vhs_Sns.root.SendFacebookMessage( ( _DUMMY_MESSAGE + DATAPOOL.root.userdata.invite_code.ToString() ) , _DUMMY_TITLE , _URL_FACEBOOK );
			break;
		//　Twitter
		case "Button_Twitter":
			vhs_Sns.root.SendTwitterMessage( ( _DUMMY_MESSAGE + DATAPOOL.root.userdata.invite_code.ToString() ) , _URL_TWITTER );
			break;
		//　LINE
		case "Button_LINE":
			vhs_Sns.root.SendLineMessage( ( _DUMMY_MESSAGE + DATAPOOL.root.userdata.invite_code.ToString() ) , _URL_LINE );
			break;
		//　メール送信
		case "Button_Mailer":
		{
			// The report to the server is sent only when the mail helper returns true; otherwise
			// the mailer-error dialog is shown and nothing is reported.
			bool ret = vhs_Sns.root.SendMailMessage( ( _DUMMY_MESSAGE + DATAPOOL.root.userdata.invite_code.ToString() ) , _DUMMY_TITLE , _URL_MAIL );
			if ( ret == true )
			{
				vhs_Controller.root.networkController.SetInviteSubmitMessage( this.OnNetworkResult_Mailer );
			}
			else
			{
				vhs_DataDialogCommon.SetCommonParam( vhs_DataDialogCommon.COMMON_ID.SNS_MAILER_ERROR , null );
				vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON , null );
			}
			break;
		}
		//　GooglePlay
		case "Button_GooglePlay":
			// Both store buttons open the same constant link.
			Application.OpenURL( _URL_DUMMY );
			break;
		//　AppStore
		case "Button_AppStore":
			Application.OpenURL( _URL_DUMMY );
			break;
		}
	}
	//	コールバック
	//
	//---------------------------------
	private void onUpdateInviteCode( string result )
	{
		// When CheckNetworkError returns true, it has already been given ReturnToSubMenu; only the
		// base screen is set up and the campaign widgets are left untouched.
		if ( CheckNetworkError( result , this.ReturnToSubMenu ) )
		{
			base.CreateScreen();
			return;
		}
		CreateScreenCampaign();
	}
}
