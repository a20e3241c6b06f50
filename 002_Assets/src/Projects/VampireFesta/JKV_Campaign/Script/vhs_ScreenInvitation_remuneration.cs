/*
 * Lists the invite rewards of the campaigns currently running and lets the player confirm
 * receiving them. CreateScreen creates one row from the prefab for each bonus entry whose
 * invite_id falls in an active campaign and whose item_id is non-zero. Each row is named Item_NN
 * after its index in the bonus table. It then asks the network controller for the invite count,
 * and the callback fills each row through UpdateItems. A row click becomes the same table index
 * again by parsing its name. Confirming a dialog leads to a second dialog, and closing that one
 * redraws the rows.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 画面報酬一覧　
/// </summary>
public class vhs_ScreenInvitation_remuneration : vhs_ScreenBase
{
	//__________________________________________________________________________________________________
	//　定数
	//*
	
	private const string	_ITEM_LABEL	= "Item_";
	// パス
	private const string	_ITEM_PASS	= "Camera/Anchor/Panel_Menu";
	// ドラッガブル表示数
	private const int		_DRAGGABLE_NUM = 3;
	// 項目数
	private const int		_DUMMY_ITEM_NUM	= 10;

	// ボタンのPrefab。これをシーン上に沢山作ってつぶして、情報の数だけ並べる
	public GameObject	_prefabButton 	= null;
	
	// ボタンオブジェクト格納場所
	private GameObject[]	_button		= null;
	
	/// <summary>
	/// Holds the length of the whole bonus table, including entries that get no row.
	/// </summary>
	private int				view_items;
	// 選択した項目のインデックス(アイテム一覧から見てこないといけないので)
	private int				_selectindex	= 0;

	/// <summary>
	/// The menu panel that rows are added under; the rows do not scroll when the table has 3 or
	/// fewer entries.
	/// </summary>
	private GameObject	parent;

	vhs_Number Numbers_Denominator;
	vhs_Number Numbers_Molecule;
	vhs_Number Numbers_Term;

	staticdata.item[]						_item_data		= null;
	List<staticdata.item>					_viewdata		= null;
	staticdata.invitebonusdata[]			_invitebonusdata		= null;
	staticdata.inviteserial[]				_inviteserial	= null;
	List<int>								InviteCampaignID;

	present_t[]								_data			= null;

	private MonoBehaviour					test;


	//__________________________________________________________________________________________________
	//　メソッド
	//*
	//	スタティックデータ取得
	//
	//---------------------------------
	private staticdata.item GetItemDataForId( int id )
	{
		//　IDを検索
		foreach ( staticdata.item data in _item_data )
		{
			// Linear search by ID; if no item matches, the first item in the table is returned
			// instead of null.
			if (data.ID == id)
			{
				return data;
			}
		}
		return _item_data[0];
	}
	//	初期化
	//
	//---------------------------------
	public override void CreateScreen()
	{
		//　スタティックデータから値を読み出す
		//
		_invitebonusdata		= DATAPOOL.root.sd_invitebonusdata;
		_inviteserial		= DATAPOOL.root.sd_inviteserial;
		
		_item_data			= DATAPOOL.root.sd_item;
		
		_viewdata			= new List< staticdata.item >();
		InviteCampaignID	= new List< int >();
		long nowTime_		= GetUnixTime( System.DateTime.UtcNow );
		
		// Finds the serial IDs whose begin is before now and whose end is after now; both bounds
		// are exclusive.
		InviteCampaignID = GetUnderHoldingCampaignId();

		view_items	= _invitebonusdata.Length;
		//　キャンペーン作成
		parent				= base.transform.Find( _ITEM_PASS ).gameObject;

		// Sized to the whole bonus table so that row index equals table index; slots for skipped
		// entries stay null.
		_button				= new GameObject[view_items];
		for ( int i = 0 ; i < view_items ; ++i )
		{
			if (!JudgmentUnderHoldingCampaignId( _invitebonusdata[i].invite_id ) )
			{
				continue;
			}
			
			if ( _invitebonusdata[i] == null || _invitebonusdata[i].item_id == 0 )
			{
				continue;
			}
			staticdata.item item_data	= GetItemDataForId( _invitebonusdata[i].item_id );
			
			_button[i]						= NGUITools.AddChild( parent , _prefabButton );
			// The D2 format gives names such as "Item_03", and ButtonClicked parses the digits
			// back into the table index.
			_button[i].name					= _ITEM_LABEL + i.ToString( "D2" );
		}
		//　スクロールさせない場合はドラッグコンポーネントを削除
		if ( view_items <= _DRAGGABLE_NUM )
		{
			UnityEngine.GameObject.Destroy( parent.GetComponent<UIDraggablePanel>() );
		}

		// Rows are filled only after the invite count comes back, because UpdateItems reads
		// invite_num from the data pool.
		vhs_Controller.root.networkController.GetInviteNum( OnUpdateItems );
		base.CreateScreen();
	}
	//	描画更新
	//
	//---------------------------------
	private void UpdateItems()
	{
		view_items	= _invitebonusdata.Length;
		int invite_num		= DATAPOOL.root.invite_enum_result.invite_num;
		int input_code		= DATAPOOL.root.invite_enum_result.input_code;
		string invite_uid	= DATAPOOL.root.userdata.invite_uid;
		
		// Must skip exactly the entries that CreateScreen skipped, since _button[i] exists only
		// for those; the active-campaign check is repeated against the current time.
		for ( int i = 0 ; i < view_items ; ++i )
		{
			if (!JudgmentUnderHoldingCampaignId( _invitebonusdata[i].invite_id ) )
			{
				continue;
			}

			staticdata.item item_data	= GetItemDataForId( _invitebonusdata[i].item_id );

			if ( _invitebonusdata[i] == null || _invitebonusdata[i].item_id == 0 )
			{
				continue;
			}
			
			UILabel l		= _button[i].transform.Find( "Label_Name" ).GetComponent<UILabel>();
			l.text			= string.Empty + _invitebonusdata[i].invite_title;
			//	アイテム表示
			UILabel l1		= _button[i].transform.Find( "Label_Explanation" ).GetComponent<UILabel>();
			l1.text			= _invitebonusdata[i].item_name;
			Debug.Log( "_invitebonusdata[i].item_name=" + _invitebonusdata[i].item_name );
			
			GameObject Icon_Get		= _button[i].transform.Find( "icon_get" ).gameObject;
			GameObject Icon_GetBack		= _button[i].transform.Find( "icon_get_back" ).gameObject;
			GameObject Icon_NoGet	= _button[i].transform.Find( "icon_noget" ).gameObject;
			// Shows the obtained icons for a non-looping type-2 reward once its threshold is
			// reached, for example threshold 3 with 5 invites. A type-1 reward counts as obtained
			// when the user has an invite_uid. Any other non-looping reward gets the not-obtained
			// icon, and a looping reward that matches none of these shows neither.
			if(	( (_invitebonusdata[i].invite_num <= invite_num) && (_invitebonusdata[i].invite_type == 2) ) &&
				( _invitebonusdata[i].loop != 1 ) )
			{
				Icon_Get.SetActive( true );
				Icon_GetBack.SetActive( true );
			}
			else if ( ( _invitebonusdata[i].invite_type == 1 ) && ( invite_uid != null ) )
			{
				Icon_Get.SetActive( true );
				Icon_GetBack.SetActive( true );
			}
			else if ( ( _invitebonusdata[i].loop != 1 ) )
			{
				Icon_NoGet.SetActive( true );
			}
			
			Numbers_Term	= base.transform.Find( "Camera/Anchor/Panel_Menu/" + _button[i].name + "/Numbers_Term" ).GetComponent<vhs_Number>();
			
			// For items with ID 999 or 996 the Label_Num child is hidden; the Numbers_Term count
			// below is updated for every row anyway.
			if ( item_data.ID == 999 )
			{
				GameObject Label_Num		= _button[i].transform.Find( "Label_Num" ).gameObject;
				Label_Num.SetActive( false );
			}
			else if ( item_data.ID == 996 )
			{
				GameObject Icon_Num		= _button[i].transform.Find( "Label_Num" ).gameObject;
				Icon_Num.SetActive( false );
			}
				// AddComma formats the reward amount before it is drawn with the base color.
				Numbers_Term.UpdateNumber( vhs_TextFunction.AddComma( _invitebonusdata[i].item_num ) , vhs_Number.NumberColor.BASECOLOR );
			
			UITexture texture = base.transform.Find( "Camera/Anchor/Panel_Menu/" + _ITEM_LABEL + i.ToString( "D2" ) + "/Image" ).GetComponent<UITexture>();

			// The icon bundle is named from the item's itemicon; if no bundle contains it, a fixed
			// fallback icon is loaded instead.
			string BundleName = "icon_item_" + item_data.itemicon;
			UnityEngine.AssetBundle bundle = VGDownloader.DownloadManager.FindContainsAsset( BundleName );
			if ( bundle != null )
			{
				texture.mainTexture = (Texture2D) bundle.Load( BundleName , typeof(Texture2D) );
			}
			else
			{
				bundle = VGDownloader.DownloadManager.FindContainsAsset( "icon_item_9199999" );
				texture.mainTexture = (Texture2D) bundle.Load( "icon_item_9199999" , typeof(Texture2D) );
			}
		}
	}
	//	UnixTime取得
	//
	//---------------------------------
	long GetUnixTime( System.DateTime targetTime )
	{
		System.DateTime unixTime_ = new System.DateTime( 1970 , 1 , 1 , 0 , 0 , 0 , 0 );
		targetTime = targetTime.ToUniversalTime();
		
		return ( long )( targetTime - unixTime_ ).TotalSeconds;
	}
	//　ボタン　押されたとき
	//
	//---------------------------------
	public void ButtonClicked( string btnname )
	{		
		switch ( btnname )
		{
		//　戻る
		case "Button_Back":
			vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_CAMPAIGN );
			break;
		//　全て受取
		case "Button_All":
			
			vhs_DataDialogCommon.SetCommonParam( vhs_DataDialogCommon.COMMON_ID.PRESENT_CHECK_RECIEVE_ALL , null );
			vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON , this.OnRecieveItem );
			break;
		//　個別受取
		default:
			// Strips the "Item_" prefix and parses the rest, so "Item_03" selects bonus entry 3. A
			// name that is neither listed nor in this form makes int.Parse throw.
			_selectindex = int.Parse( btnname.Substring( _ITEM_LABEL.Length ) );
			//　ダイアログ表示
			vhs_DataDialogCommon.ReplaceTable[] replaceList = new vhs_DataDialogCommon.ReplaceTable[1]
			{
				new vhs_DataDialogCommon.ReplaceTable( "$ITEM_NAME$" , ( _invitebonusdata[_selectindex].item_name ) ),
			};
			vhs_DataDialogCommon.SetCommonParam( vhs_DataDialogCommon.COMMON_ID.DIALOG_PRESENT , replaceList );
			vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON , this.OnRecieveItem );
			break;
		}
	}
	/// <summary>
	/// Scans _inviteserial against the current UTC time on every call and returns the IDs of the
	/// campaigns running now.
	/// </summary>
	private List< int > GetUnderHoldingCampaignId()
	{
		List< int > _ReturnList = new List< int >();
		
		long nowTime_		= GetUnixTime( System.DateTime.UtcNow );
		for ( int i = 0 ; _inviteserial.Length > i ; ++i )
		{
			if ( ( _inviteserial[ i ].begin < nowTime_ ) && ( _inviteserial[ i ].end > nowTime_ ) )
			{
				_ReturnList.Add( _inviteserial[ i ].ID );
			}
		}
		return _ReturnList;
	}
	/// <summary>
	/// Rebuilds the active list on each call, so the result can change as time passes between
	/// CreateScreen and UpdateItems.
	/// </summary>
	private bool JudgmentUnderHoldingCampaignId( int TargetId )
	{
		List< int > UnderHoldingList = new List<int>();
		
		UnderHoldingList = GetUnderHoldingCampaignId();
		
		for ( int i = 0 ; i < UnderHoldingList.Count ; ++i )
		{
			if ( UnderHoldingList[ i ] == TargetId )
			{
				return true;
			}
		}
		return false;
	}

	//　ダイアログボタン　押されたとき　処理
	//
	//---------------------------------
	public void OnRecieveItem( string btnname )
	{
		// The confirmation dialog is released before any follow-up dialog is opened.
		vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON );

		switch ( btnname )
		{
		case "Button_Ok":
			int test = UnityEngine.Random.Range(0, 100);
			if ( test < 50 )
			{
				vhs_DataDialogCommon.SetCommonParam( vhs_DataDialogCommon.COMMON_ID.PRESENT_COMPLETE_RECIEVE_ALL , null );
				vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON , this.OnUpdateItem );
			}
			else
			{
				vhs_DataDialogCommon.SetCommonParam( vhs_DataDialogCommon.COMMON_ID.ITEM_FULL , null );
				vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON , this.OnUpdateItem );
			}
			break;
		case "Button_Cancel":
			break;
		}
	}
	/// <summary>
	/// Closing the follow-up dialog releases it and redraws every row from the current data pool
	/// values.
	/// </summary>
	public void OnUpdateItem( string btnname )
	{
		vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON );
		UpdateItems();
	}
	//　ロングプレス押されたとき
	//*
	public void ButtonLongPressed( string btnname )
	{
	}
	//	コールバック
	//
	//---------------------------------
	private void OnUpdateItems( string result )
	{
		// The network result string is ignored; rows are drawn whether or not the request
		// succeeded.
		this. UpdateItems();
	}
}
