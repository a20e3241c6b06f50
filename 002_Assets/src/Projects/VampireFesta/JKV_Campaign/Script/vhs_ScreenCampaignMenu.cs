/*
 * Builds a campaign list from serial data fetched over the network and lets the player pick one to
 * enter a code for. CreateScreen only starts the request; OnGetSerialCodeData reads the result
 * from DATAPOOL, builds one display entry and one button per campaign, fills their labels in
 * UpdateItems, lays out the grid and then finishes base setup. Clicking a campaign button stores
 * its ID and opens a code-input dialog, which Button_C closes.
 */
using UnityEngine;
using System;

/// <summary>
/// 画面　キャンペーンメニュー
/// </summary>
public class vhs_ScreenCampaignMenu : vhs_ScreenBase
{
	//__________________________________________________________________________________________________
	//　定数
	//*
	
	private const string	_ITEM_LABEL	= "Item_";
	// パス
	private const string	_ITEM_PASS	= "Camera/Anchor/Panel_Menu";
	// 項目の種類
	private const int		_ITEM_TYPE_MAX	= 5;
	// ドラッガブル表示数
	private const int		_DRAGGABLE_NUM = 3;

	/// <summary>
	/// Index-aligned with _serialVersion and _button: entry i holds the texts for the campaign
	/// shown on button i.
	/// </summary>
	private InvokeScreenMap[]	_ScreenMapping;

	//__________________________________________________________________________________________________
	//　データ構造
	//*
	
	//　画面名とID、遷移先を保持するクラス
	private class InvokeScreenMap
	{
		/// <summary>
		/// Holds the formatted period text, which UpdateItems puts in Label_Period.
		/// </summary>
		public string _id;
		public string _label;
		public InvokeScreenMap( string id , string label )
		{
			_id	= id;
			_label	= label;
		}
	}
	//__________________________________________________________________________________________________
	//　メンバ変数
	//*
	private staticdata.serialVersion[]	_serialVersion		= null;

	// ボタンのPrefab。これをシーン上に沢山作ってつぶして、情報の数だけ並べる
	public GameObject	_prefabButton 	= null;
	
	// ボタンオブジェクト格納場所
	private GameObject[]	_button	= null;
	
	// 選択した項目のインデックス(アイテム一覧から見てこないといけないので)
	private int				_selectindex	= 0;

	private GameObject	parent			= null;
	//__________________________________________________________________________________________________
	//　メソッド
	//*
	//	スタート
	//
	//---------------------------------
	public override void CreateScreen()
	{
		// Screen setup continues in OnGetSerialCodeData once the response arrives.
		vhs_Controller.root.networkController.GetSerialNum( this.OnGetSerialCodeData );
	}
	//	シリアルデータ取得結果
	//
	//---------------------------------
	private void OnGetSerialCodeData( string result )
	{
		// On a network error the base screen is still created, so the screen finishes setup with
		// no list.
		if ( CheckNetworkError( result , this.ReturnToSubMenu ) )
		{
			base.CreateScreen();
			return;
		}

		DATAPOOL scr_datapool = DATAPOOL.root;
		_serialVersion = scr_datapool.serial_enum_result.list_found;

		//　有効シリアル無し
		if ( _serialVersion == null || _serialVersion.Length == 0 )
		{
			// With no campaigns the scroll component is removed and the screen shows an empty
			// list.
			UnityEngine.GameObject.Destroy( base.transform.Find( _ITEM_PASS ).gameObject.GetComponent<UIDraggablePanel>() );
			base.CreateScreen();
			return;
		}
		
		//　画面表示用に標準出力を配列に
		this._ScreenMapping	= new InvokeScreenMap[_serialVersion.Length];
		for ( int i = 0 ; _serialVersion.Length > i ; ++i )
		{
			// Start and end are Unix seconds; for example begin 86400 gives "1970年01/02".
			string msg_period	= "期間：" + this.ConvertToDaysString( _serialVersion[i].begin ,"yyyy年MM/dd" ) + " ~ " + this.ConvertToDaysString( _serialVersion[ i ].end ,"yyyy年MM/dd" );
			string msg_title	= _serialVersion[ i ].title;
			this._ScreenMapping[i]	= new InvokeScreenMap( msg_period , msg_title );
		}
		
		parent					= base.transform.Find( _ITEM_PASS ).gameObject;
		
		int MenuNum 			= _ScreenMapping.Length;
		_button					= new GameObject[MenuNum];
		for ( int i = 0 ; i < MenuNum ; ++i )
		{
			_button[i]						= NGUITools.AddChild( parent , _prefabButton );
			NGUITools.SetLayer( _button[i] , parent.layer );
			// Temporary index name such as Item_00; UpdateItems later replaces it with the
			// campaign ID.
			_button[i].name	= _ITEM_LABEL + i.ToString( "D2" );
		}
		// スクロールできるかどうか調べて対応
		if( MenuNum <= _DRAGGABLE_NUM )
		{
			UnityEngine.GameObject.Destroy( parent.GetComponent<UIDraggablePanel>() );
		}
		
		this.UpdateItems();
		
		// Lays the new child buttons out in grid order after all are added.
		parent.GetComponent< UIGrid >().Reposition();
		
		base.CreateScreen();
	}
	//　 描画更新
	private void UpdateItems()
	{
		for ( int i = this._ScreenMapping.Length , c = 0 ; c < i ; ++c )
		{
			UILabel l		= _button[c].transform.Find( "Label_Name" ).GetComponent<UILabel>();
			UILabel l1		= _button[c].transform.Find( "Label_Period" ).GetComponent<UILabel>();
			
			l.text			= this._ScreenMapping[c]._label;
			l1.text			= this._ScreenMapping[c]._id;
			// ButtonClicked parses this name back to the ID, so the "Item_" + ID form must stay in
			// step with it.
			_button[c].name	= _ITEM_LABEL + this._serialVersion[c].ID;
		}
	}
	//	UnixTimeに変換
	//
	//---------------------------------
	long GetUnixTime( DateTime targetTime )
	{
		DateTime unixTime_ = new DateTime( 1970 , 1 , 1 , 0 , 0 , 0 , 0 );
		// Converts to UTC first, so the result does not depend on the local time zone.
		targetTime = targetTime.ToUniversalTime();
		
		// Whole seconds since 1970-01-01; the fraction is truncated by the cast.
		return ( long )( targetTime - unixTime_ ).TotalSeconds;
	}
	//	UnixTimeから日付文字列に変換
	//
	//---------------------------------
	string ConvertToDaysString( long targetTime , string type )
	{
		DateTime timeStamp_ = new System.DateTime( 1970 , 1 , 1 , 0 , 0 , 0 , System.DateTimeKind.Utc );
		// Epoch is UTC, so the date is formatted in UTC, not local time.
		return timeStamp_.AddSeconds( targetTime ).ToString( type );
	}
	
	//	ボタン　押されたとき
	//
	//---------------------------------
	public void ButtonClicked( string btnname )
	{
		switch ( btnname )
		{
		//　戻る
		case "Button_Back":
			vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_SUBMENU );
			break;
		//　シリアルコード入力ダイアログ表示
		default:
		{
			// Strips the prefix to get the numeric ID; a name without an integer after "Item_"
			// makes int.Parse throw.
			vhs_DataCommon.root.campaignId	= int.Parse( btnname.Replace( _ITEM_LABEL , string.Empty ) );
			vhs_DataDialogCommon.ReplaceTable[] replaceList = new vhs_DataDialogCommon.ReplaceTable[1]
			{
				new vhs_DataDialogCommon.ReplaceTable( "$SCREEN_NAME$" , ("シリアル" ) ),
			};
			vhs_DataDialogCommon.SetCommonParam( vhs_DataDialogCommon.COMMON_ID.CODE_INPUT , replaceList );
			vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_CODE_INPUT , this.OnInputCode );
			break;
		}
		}
	}
	//	ダイアログボタン　押されたとき　処理
	//
	//---------------------------------
	public void OnInputCode( string btnname )
	{
		switch ( btnname )
		{
		// Only Button_C closes the dialog here; other button names are ignored.
		case "Button_C":
			vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_CODE_INPUT );			
			break;
		}
	}
}
