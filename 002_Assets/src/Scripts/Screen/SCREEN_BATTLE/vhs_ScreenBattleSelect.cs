/*
 * Lists the available growth-theme battles as buttons and opens the pre-battle dialog for the one
 * tapped. In tutorial mode the list is built from local themes whose win_num equals the current
 * win count. Otherwise it is requested over the network, paired index by index with NPC data, and
 * sorted by exam_type descending, then ID ascending. A tap stores the chosen theme, and the
 * matching opponent data, in vhs_DataBattle.root, where vhs_DialogBattlePrepare reads them.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Pairs one theme with its opponent. npcData stays null for entries built in tutorial mode.
/// </summary>
public class GrowthThemeData {
	public staticdata.growthTheme themeData;
	public themebattle_npc_data_t npcData;

   public GrowthThemeData() {
       themeData = null;
       npcData = null;
   }
}

/// <summary>
/// スクリーン：対決選択
/// </summary>
public class vhs_ScreenBattleSelect : vhs_ScreenBase
{
	#region Constants
	const string _ITEM_LABEL = "Item_";
	const string _ITEM_PASS  = "Camera/Anchor/Panel_Menu";
	const int	 _ITEM_TYPE_MAX = 5;
	/// <summary>
	/// With this many buttons or fewer, the drag component is removed from the panel.
	/// </summary>
	const int	_DRAGGABLE_NUM = 3;		//	ドラッグさせるボタン数
	const int	_SORTTYPE      = 0;		//	ソートタイプ【-1 Decent/0 Average/1 Scending】
	const int   _PARAM_MAX     = 5;		//	パラメータの数

	const int _REQUEST_TYPE_GET_LIST = 0;	//	ネットワーク⇒一覧を取得
	const int _REQUEST_TYPE_GET_INFO = 1;	//	ネットワーク⇒クリック項目の情報を取得

	/// <summary>
	/// Button i sits at Y = -150 * i, for example the third button at -300.
	/// </summary>
	const float _BUTTON_OFFSET = 150.0f;
	#endregion

	#region Public Valiable
	public UnityEngine.GameObject _prefabButton;
	#endregion

	#region Private Valiable
	private UnityEngine.GameObject[]  _button;

	/// <summary>
	/// Index into _listGrowthThemeData, parsed from the tapped button's name.
	/// </summary>
	private int						  _selectindex;			//	ボタンが押された時に格納しておくよ
	private staticdata.growthTheme[]  _data;				//	育成大会データ 
	private themebattle_npc_data_t[]  _npcDataList;
	private List<GrowthThemeData>	  _listGrowthThemeData;
	private UnityEngine.GameObject    parent;

	/// <summary>
	/// Only _REQUEST_TYPE_GET_LIST is ever set, so OnNetworkResult handles just that case.
	/// </summary>
	private int						  _requestType;			//	通信用リクエスト
	#endregion

	#region Callback from SceneController
	/*
		スクリーン作成
	*/
	// 育成対決作成

	public override void CreateScreen()
	{
		if( vhs_Controller.root.tutorialController.CheckTutorial() ){
			_data = vhs_DataPool.root.GetGrowthTheme();		//	成長大会データ

			int winCount = vhs_DataPool.root.GetMusumeWinCount();

			_listGrowthThemeData = new List<GrowthThemeData>();
			for( int i=0; i<_data.Length; ++i )
			{
				// Only themes whose win_num equals the current win count are offered.
				if( _data[i].win_num == winCount ){
					GrowthThemeData ngd = new GrowthThemeData();
					ngd.themeData = _data[i];
					_listGrowthThemeData.Add( ngd );
				}
			}
			
			//	ボタンを作成
			InitList();
			
			//	親クラス呼出し
			base.CreateScreen();
			return;
		}

		_requestType = _REQUEST_TYPE_GET_LIST;
		// Outside the tutorial, base.CreateScreen is deferred until OnNetworkResult runs.
		vhs_Controller.root.networkController.GetThemeBattleList( OnNetworkResult );
	}

	/*
		リスト初期化
	*/
	private void InitList()
	{
		parent = this.transform.Find(_ITEM_PASS).gameObject;

		int count = _listGrowthThemeData.Count;

		_button = new UnityEngine.GameObject[count];
		for( int i=0; i<count; ++i )
		{
			//	アイテムを追加
			_button[i] = NGUITools.AddChild(parent, _prefabButton );
			_button[i].transform.localPosition = new UnityEngine.Vector3( 0.0f, -_BUTTON_OFFSET*i, 0.0f);
			_button[i].name = _ITEM_LABEL + i.ToString("D2");
		}

		//	足りないぶんは Draggable を削除
		if( count <= _DRAGGABLE_NUM ){
			// Removing UIDraggablePanel fixes the list in place when all buttons fit.
			UnityEngine.Object.Destroy( parent.GetComponent<UIDraggablePanel>() );
		}

		UpdateItems();
	}

	/*
		リスト更新
	*/
	private void UpdateItems()
	{
		int count = _listGrowthThemeData.Count;
		for( int i=0; i<count; ++i )
		{
			UILabel label = _button[i].transform.Find("Parts_Label/Label_Name").GetComponent<UILabel>();
			label.text    = _listGrowthThemeData[i].themeData.theme_name;

			UILabel label_long = _button[i].transform.Find("Parts_Label/Label_Text").GetComponent<UILabel>();
			label_long.text    = _listGrowthThemeData[i].themeData.text;

			// The icon is chosen from the first compared parameter, for example 3 loads
			// "theme_icon_03" from "battle_image".
			int param = _listGrowthThemeData[i].themeData.compare_param[0];

			UITexture texture = _button[i].transform.Find("Sprite_Icon").GetComponent<UITexture>();
			string grapath = "theme_icon_" + param.ToString("D2");
			texture.mainTexture = VGDownloader.DownloadManager.GetTextureLoader()( grapath, "battle_image");
		}
	}

	/*
		ボタンが押た時のコールバック【このクラス毎にオーバーライドして使う】
	*/
	public void ButtonClicked(string btnname)
	{
		switch(btnname)
		{
		case "Button_Back":
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_MAP);
			break;

		default:
			//	情報を取得した後に、プールにセットしてダイアログへ遷移
			_selectindex = int.Parse(btnname.Substring(_ITEM_LABEL.Length));
			if( vhs_Controller.root.tutorialController.CheckTutorial() ){
				SetNextScreen();
			} else {
				//ネットワーク入り口がないのでスキップ
				vhs_DataBattle.root.npcData = _listGrowthThemeData[_selectindex].npcData;
				SetNextScreen();
			}
			break;
		}
	}

	#endregion

	#region Callback from Network
	/*
		ネットワーク処理完了後
	*/
	private void OnNetworkResult(string result)
	{
		// On a network error the base screen is still created, with no buttons, and ReturnToMap is
		// passed as the error callback.
		if( CheckNetworkError( result, ReturnToMap ) )
		{
			//	親クラス呼出し
			base.CreateScreen();
			return;
		}

		switch( _requestType )
		{
		case _REQUEST_TYPE_GET_LIST:	//	一覧　受信後
			_data               = DATAPOOL.root.themebattle_turn_enum_result.growthTheme_found;
			_npcDataList        = DATAPOOL.root.themebattle_turn_enum_result.growth_npc_data;

			_listGrowthThemeData = new List<GrowthThemeData>();
			for( int i = 0; i < _data.Length; ++i ) {
				GrowthThemeData ngd = new GrowthThemeData();
				ngd.themeData = _data[i];
				// _npcDataList must be at least as long as _data. Pairing happens before sorting,
				// so each theme keeps its own opponent.
				ngd.npcData = _npcDataList[i];
				_listGrowthThemeData.Add( ngd );
			}
			_listGrowthThemeData.Sort(CompareThemeList);

			//	ボタンを作成
			InitList();
			
			//	親クラス呼出し
			base.CreateScreen();
			break;
		}
	}
	#endregion

	#region Internal
	/*
		テーマ一覧の並び順比較
	*/
	private int CompareThemeList( GrowthThemeData a, GrowthThemeData b ) {
		// A higher exam_type sorts first, and ties go to the lower ID. For example, (exam 2, ID 7)
		// comes before (exam 1, ID 3), which comes before (exam 1, ID 5).
		if ( a.themeData.exam_type > b.themeData.exam_type ) {
			return -1;
		} else if ( a.themeData.exam_type < b.themeData.exam_type ) {
			return 1;
		} else {
			if ( a.themeData.ID < b.themeData.ID ) {
					return -1;
			} else if ( a.themeData.ID > b.themeData.ID ) {
				return 1;
			}
		}

		return 0;
	}

	//	次の画面へ行く
	private void SetNextScreen()
	{
		staticdata.growthTheme data = _listGrowthThemeData[_selectindex].themeData;

		//	プールにセットして
		vhs_DataBattle.root.themeData = data;

		if( vhs_Controller.root.tutorialController.CheckTutorial() ){
			// The tutorial opponent is the first npc_id of the first user-NPC entry for the
			// theme's npc_type, or 100 if there is none. Its parameters are copied into the
			// existing vhs_DataBattle.root.npcData, which must already be non-null.
			System.Collections.Generic.List<staticdata.npcList> userNpcList = vhs_DataPool.root.GetNpcUserList(data.npc_type);
			int npcId = 100;
			if( 0 < userNpcList.Count ){
				npcId = userNpcList[0].npc_id[0];
			}
			staticdata.npcList npcUserData = vhs_DataPool.root.GetNpcUserData(npcId);
			staticdata.npc     npcData     = vhs_DataPool.root.GetNpcCharactarData(npcUserData.npc_id[0]);

			int pcount              = npcData.param.Length;
			int[]		param       = new int[pcount];
			for( int i=0; i<pcount; ++i )
			{
				param[i]             = npcData.param[i];
			}
			vhs_DataBattle.root.npcData.name         = npcUserData.player_name;
			vhs_DataBattle.root.npcData.param        = param;
			vhs_DataBattle.root.npcData.graID        = new int[]{npcData.minichara_gra};

			// Both paths open the same prepare dialog. The tutorial path returns early only
			// because its opponent data was built here.
			vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_BATTLE_PREPARE );
			return;
		}

		//	対決へ
		vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_BATTLE_PREPARE );
	}
	#endregion
}
