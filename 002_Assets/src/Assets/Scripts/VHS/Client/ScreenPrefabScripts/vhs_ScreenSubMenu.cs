/*
 * Builds the sub menu as a scrolling list of buttons and dispatches their presses. CreateScreen
 * fills _ScreenMapping with one row per menu entry, instantiates a button prefab for each row,
 * names it after the row index and sets its banner, icon or text label. ButtonClicked parses that
 * index back out of the pressed name and opens the row's target screen. For rows with no target,
 * it runs an action picked by display ID, such as opening a dialog, a Mobage page or a logout.
 * OnLogout receives the logout result.
 */
using UnityEngine;

public class vhs_ScreenSubMenu : vhs_ScreenBase
{
	//=============================================================================
	// .NET
	//-----------------------------------------------------------------------------
	
	//=============================================================================
	// CONST
	//-----------------------------------------------------------------------------
	private const int	_DISPLAY_ID_NONE			= 0;
	
	/// <summary>
	/// Display IDs identify menu actions; ButtonClicked checks them only for rows whose target
	/// screen is SCREEN_NULL.
	/// </summary>
	private const int	_DISPLAY_ID_PROFILE			= 1;	// プロフィール
	private const int	_DISPLAY_ID_FRIEND			= 2;	// フレンド
	private const int	_DISPLAY_ID_PRESENT			= 3;	// プレゼント
	private const int	_DISPLAY_ID_HELP			= 4;	// ヘルプ
	private const int	_DISPLAY_ID_OPTION			= 5;	// オプション
	private const int	_DISPLAY_ID_CAMPAIGNMENU	= 6;	// キャンペーンメニュー
	private const int	_DISPLAY_ID_POINTCHANGE		= 7;	// ポイント交換
	private const int	_DISPLAY_ID_CONTACT			= 8;	// コンタクト（お問い合わせ）
	private const int	_DISPLAY_ID_TAKEOVER		= 9;	// 引き継ぎデータ
	private const int	_DISPLAY_ID_USERPOLICY		= 10;	// 運営への問い合わせ
	private const int	_DISPLAY_ID_EQUIP			= 11;	// 装備一覧
	private const int	_DISPLAY_ID_COLLECTION		= 12;	// 図鑑
	private const int	_DISPLAY_ID_ITEMLIST		= 13;	// アイテム一覧
	private const int	_DISPLAY_ID_FOLLOW			= 14;	// フォローする
	private const int	_DISPLAY_ID_CODE			= 15;	// シリアルを入力
	private const int	_DISPLAY_ID_SHOP			= 16;	// ショップ
	private const int	_DISPLAY_ID_LOGOUT			= 17;	// ログアウト
	private const int	_DISPLAY_ID_OFFERWALL		= 18;	// 広告用

	private const int	_DISPLAY_ID_SKILL			= 19;	// スキル売却
	private const int	_DISPLAY_ID_INVITECHECK		= 20;	// ドロップインビテーション
	private const int	_DISPLAY_ID_OFFICIAL_HP		= 21;	// 公式HP
	private const int	_DISPLAY_ID_MOBAGE			= 22;	// MOBAGE
	private const int	_DISPLAY_ID_DEBUG			= 99;	// テストボタン／デバッグ用途

	/// <summary>
	/// Prefix of each generated button name; ButtonClicked strips it off to recover the row index.
	/// </summary>
	private const string _ITEM_LABEL				= "Item_";

	//-----------------------------
	// ドラッグ判定の要素数
	//-----------------------------
	private const int	_DRAGGABLE_NUM				= 4;	// これより多ければドラッグ可


	/// <summary>
	/// One menu row: display ID, fallback text, banner image, icon image and target screen. A
	/// target left at SCREEN_NULL means the press is handled by display ID instead.
	/// </summary>
	private class InvokeScreenMap
	{
		public int _displayId;
		public string _label;
		public string _image;
		public string _iconimage;
		public vhs_ScreenController.SCREEN_ID _nextscreen;

		public InvokeScreenMap( 
		                       int displayid,
		                       string label,
		                       string image,
		                       string iconimage,
		                       vhs_ScreenController.SCREEN_ID nextscreen = vhs_ScreenController.SCREEN_ID.SCREEN_NULL )
		{
			_displayId	= displayid;
			_label	= label;
			_image	= image;
			_iconimage = iconimage;
			_nextscreen	= nextscreen;
		}
	}
	//=============================================================================
	// STRUCT
	//-----------------------------------------------------------------------------
	
	//*****************************************************************************
	// PARAMETER
	//*****************************************************************************
	
	//==========================================================================
	// INSTANCE
	//--------------------------------------------------------------------------
	private InvokeScreenMap[] _ScreenMapping;
	/// <summary>
	/// Prefab instantiated once per menu row under Panel_Menu.
	/// </summary>
	public GameObject _prefabButton;
    /// <summary>
    /// Prefab for the present count badge, added only to the present box button.
    /// </summary>
    public GameObject _prefabBadge;
	private GameObject[] _button;
	// Use this for initialization
	public override void CreateScreen()
	{
		vhs_Controller.root.mainStatus.SetMainMenuSelected( vhs_MainStatus.MENU.SUBMENU );

        // Row order fixes the on-screen order and the index encoded in each button name, e.g. the
        // shop row at index 3 becomes Item_03.
        _ScreenMapping = new InvokeScreenMap[] {
            new InvokeScreenMap(vhs_ScreenSubMenu._DISPLAY_ID_PRESENT	, "プレゼントボックス"		, "menu_present"				, "icon_menu_35"),			// プレゼントボックス
			new InvokeScreenMap(vhs_ScreenSubMenu._DISPLAY_ID_ITEMLIST	, "アイテム一覧"			, "menu_itemlist"				, "icon_menu_09"	, vhs_ScreenController.SCREEN_ID.SCREEN_ITEMLIST),		// アイテム一覧
			new InvokeScreenMap(vhs_ScreenSubMenu._DISPLAY_ID_POINTCHANGE	, "ポイント交換"			, "menu_point"					, "icon_menu_10"	, vhs_ScreenController.SCREEN_ID.SCREEN_TRADE),		// ポイント交換
			new InvokeScreenMap(vhs_ScreenSubMenu._DISPLAY_ID_SHOP		, "ショップ"				, "menu_shop"					, "icon_menu_22"	, vhs_ScreenController.SCREEN_ID.SCREEN_SHOP),			// ショップ
			new InvokeScreenMap(vhs_ScreenSubMenu._DISPLAY_ID_PROFILE	, "プレイヤー情報"			, "menu_player"					, "icon_menu_11"    , vhs_ScreenController.SCREEN_ID.SCREEN_PROFILE),		// プロフィール
			new InvokeScreenMap(vhs_ScreenSubMenu._DISPLAY_ID_FRIEND	, "フレンド"				, "menu_friend"					, "icon_menu_12"    , vhs_ScreenController.SCREEN_ID.SCREEN_FRIENDMENU),		// フレンド
			new InvokeScreenMap(vhs_ScreenSubMenu._DISPLAY_ID_CODE		, "招待コード"				, "menu_invitation_code"		, "icon_menu_13"	, vhs_ScreenController.SCREEN_ID.SCREEN_CAMPAIGN),				// 招待コード
			new InvokeScreenMap(vhs_ScreenSubMenu._DISPLAY_ID_CAMPAIGNMENU	, "シリアルコード"			, "menu_serial_code"		    , "icon_menu_30"	, vhs_ScreenController.SCREEN_ID.SCREEN_CAMPAIGNMENU),			// コード入力
			new InvokeScreenMap(vhs_ScreenSubMenu._DISPLAY_ID_HELP		, "ヘルプ"					, "menu_help"					, "icon_menu_14"	, vhs_ScreenController.SCREEN_ID.SCREEN_HELP_MENU_PARENT),		// ヘルプ
			new InvokeScreenMap(vhs_ScreenSubMenu._DISPLAY_ID_OPTION   , "オプション"				, "menu_option"					, "icon_menu_15"    , vhs_ScreenController.SCREEN_ID.SCREEN_NULL),			// オプション
			new InvokeScreenMap(vhs_ScreenSubMenu._DISPLAY_ID_SKILL    , "スキル売却"				, "menu_sell_skill"				, "icon_menu_27"	, vhs_ScreenController.SCREEN_ID.SCREEN_PUZZLEITEMSELL),	// スキル売却
			new InvokeScreenMap(vhs_ScreenSubMenu._DISPLAY_ID_COLLECTION, "図鑑"					, "menu_book"					, "icon_menu_21"    , vhs_ScreenController.SCREEN_ID.SCREEN_COLLECTION_MENU),	// 図鑑
			new InvokeScreenMap(vhs_ScreenSubMenu._DISPLAY_ID_USERPOLICY, "お問い合わせ"			, "menu_query"					, "icon_menu_16"    , vhs_ScreenController.SCREEN_ID.SCREEN_NULL),			// 運営への問い合わせ
			new InvokeScreenMap(vhs_ScreenSubMenu._DISPLAY_ID_MOBAGE	, "モバゲ"					, "menu_Mobage_link"			, ""                , vhs_ScreenController.SCREEN_ID.SCREEN_NULL),				// MOBAGE
			new InvokeScreenMap(vhs_ScreenSubMenu._DISPLAY_ID_OFFERWALL	, "モバゲーのゲームをプレイして\nアイテムをＧＥＴ！"	, "menu_Mobage"			, "icon_menu_23"    , vhs_ScreenController.SCREEN_ID.SCREEN_NULL),				// OFFERWALL
			new InvokeScreenMap(vhs_ScreenSubMenu._DISPLAY_ID_LOGOUT	, "ログアウト"				, "menu_log_out"				, "icon_menu_29"    , vhs_ScreenController.SCREEN_ID.SCREEN_NULL),				// LOGOUT
		};

		//-----------------------------
		// ボタン生成
		//-----------------------------
		GameObject _panel = transform.Find("Camera/Anchor/Panel_Menu").gameObject;
		int _num = _ScreenMapping.Length;
		_button = new GameObject[_num];

		for( int i = 0; i < _num; ++i )
		{
		    // When CheckApple is true, the CODE, CAMPAIGNMENU and OFFERWALL rows get no button and
		    // their _button slots stay null, while the remaining buttons keep the row index of
		    // their position in _ScreenMapping.
		    if( vhs_DataPool.root.CheckApple() )
		    {
		        switch (_ScreenMapping[i]._displayId)
		        {
		            case _DISPLAY_ID_CODE:
		            case _DISPLAY_ID_OFFERWALL:
		            case _DISPLAY_ID_CAMPAIGNMENU:
		                continue;
		            default:
		                break;
		        }
		    }

			_button[i] = NGUITools.AddChild( _panel , _prefabButton );
			NGUITools.SetLayer( _button[i] , _panel.layer );
			// D2 pads the index to two digits, e.g. row 7 gives Item_07; int.Parse in
			// ButtonClicked reads it back either way.
			_button[i].name = _ITEM_LABEL + i.ToString("D2");
			GameObject _label = _button[i].transform.Find("Label").gameObject;
			
			GameObject _image = _button[i].transform.Find("Image_Menu").gameObject;
            // A row with a banner image loads it through the downloader and hides the text label;
            // a row without one shows the label text instead and hides the banner object.
            if (_ScreenMapping[i]._image != string.Empty)
            {
                UITexture texture = _image.GetComponent<UITexture>();
                texture.mainTexture = (Texture)VGDownloader.DownloadManager.GetTextureLoader()(_ScreenMapping[i]._image, "menu_image");

                _label.SetActive(false);
            }
            else
            {
                _label.SetActive(true);
                _image.SetActive(false);
            }

		    GameObject _iconimage = _button[i].transform.Find("Image").gameObject;
            // An empty icon name, as in the MOBAGE row, hides the icon object.
            if (_ScreenMapping[i]._iconimage != string.Empty)
            {
                UITexture texture = _iconimage.GetComponent<UITexture>();
                texture.mainTexture = (Texture)VGDownloader.DownloadManager.GetTextureLoader()(_ScreenMapping[i]._iconimage, "menu_image");
            }
            else
            {
                _iconimage.SetActive(false);
            }
            if (_ScreenMapping[i]._image == string.Empty)
            {
                //画像取得できていないものだけラベルを表示
                UILabel _uilabel = _label.GetComponent<UILabel>();
                _uilabel.text = _ScreenMapping[i]._label;
            }
			// Only the present box row gets a badge, which shows the current present count from
			// the data pool.
			if( _ScreenMapping[i]._displayId == vhs_ScreenSubMenu._DISPLAY_ID_PRESENT )
			{
				// プレゼント個数を描画
				GameObject _Badge = NGUITools.AddChild(_button [i], _prefabBadge);
				NGUITools.SetLayer(_Badge, _button [i].layer);
				_Badge.transform.localPosition = new Vector3(232, 34,-5 );
				vhs_NumberBadge B = _Badge.GetComponent<vhs_NumberBadge>();
				B.initialization();
				B.SetActivity(true);
				B.UpdateBadge(vhs_DataPool.root.GetPresentCount());

			}
			
		}
		
		// ボタンの数が"_DRAGGABLE_NUM" 個以下の場合はドラッグ不要
		if( _num <= _DRAGGABLE_NUM )
		{
			// Runs only when the row count is at most four. _num counts every table row, including
			// rows skipped by the CheckApple test, so the 16 rows listed here keep the drag
			// component.
			Destroy( _panel.GetComponent<UIDraggablePanel>() );
		}

		base.CreateScreen();

	}

	public void ButtonClicked(string btnname )
	{

		switch(btnname)
		{
		case "Button_Back":
			vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_MAP );
			break;
		default:

			// Any name other than Button_Back must be _ITEM_LABEL followed by digits: "Item_03"
			// gives the substring "03", index 3, the shop row and SCREEN_SHOP. Other names make
			// int.Parse throw.
			int bId = int.Parse(btnname.Substring(_ITEM_LABEL.Length));
			/* 配列の何番目か判定 */
			int _pressedId = _ScreenMapping[bId]._displayId;
			vhs_ScreenController.SCREEN_ID _nextscreenId = _ScreenMapping[bId]._nextscreen;

			switch( _nextscreenId )
			{
			// Rows without a target screen branch on display ID; the present box and option rows
			// are routed here, to a screen and a dialog respectively.
			case vhs_ScreenController.SCREEN_ID.SCREEN_NULL:
				// ボタンにより遷移先が異なる
				switch( _pressedId )
				{
				// CONTACT here, and SKILL and INVITECHECK further down, do nothing when matched.
				case _DISPLAY_ID_CONTACT:
					break;
				case _DISPLAY_ID_USERPOLICY:
					vhs_Mobage.root.OpenContactDocument();
					break;
				case _DISPLAY_ID_OFFERWALL:
					vhs_Mobage.root.showAdOfferwallC();
					break;
				case _DISPLAY_ID_LOGOUT:
					// The network mask stays on until OnLogout receives the Mobage result and
					// clears it.
					vhs_Controller.root.networkController.SetNetworkMask( true );
					vhs_Mobage.root.Logout( OnLogout );
					break;
				case vhs_ScreenSubMenu._DISPLAY_ID_PRESENT:
					vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_PRESENT );
					break;
				case vhs_ScreenSubMenu._DISPLAY_ID_OPTION:
					vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_OPTION );
					// The option dialog is opened first, and then the option settings are
					// requested from the server.
					vhs_DataCommon.root.SetOptionSettingFromServer();
					break;
					
				case _DISPLAY_ID_OFFICIAL_HP:
					Application.OpenURL( vhs_Define.VHS_HP_PATH );
					break;

				case _DISPLAY_ID_MOBAGE:
					vhs_Mobage.root.showCommunityButton();
					break;

				case _DISPLAY_ID_SKILL:
					/* スキル売却 */
					break;
				
				case _DISPLAY_ID_INVITECHECK:
					/* ドロップインビテーション */
					break;
					
				}
				break;
			default:
				// Every row with a real target screen just switches to it.
				vhs_Controller.root.screenController.SetScreen( _nextscreenId );
				break;
			}

			break;
		}
	}

	public void OnLogout( string result )
	{
		// Cleared before the result check, so the mask is lifted for complete, cancel and any
		// other result.
		vhs_Controller.root.networkController.SetNetworkMask( false );
		
		switch( result )
		{
		// On completion the /VHSMobageConnection object, if present in the scene, is notified
		// before the relogin screen is shown; a cancel leaves the sub menu as it is.
		case "LOGOUT_COMPLETE":
			// ログアウト完了時も、UIH側へ通知する
			GameObject connection = GameObject.Find("/VHSMobageConnection");
			if (connection != null)
			connection.GetComponent<VGMobageConnection>().onLogoutComplete();
		
			vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_RELOGIN );
			break;
		case "LOGOUT_CANCEL":
			// キャンセルのときは何もしない
			break;
		}
	}
}
