/*
 * Lists the presents held in the server's present box and lets the player receive one or all of
 * them. CreateScreen requests the box contents, and OnPresentboxEnumerate either returns to the
 * submenu on error or calls PresentExecution and then opens the screen. PresentExecution sorts the
 * presents in descending order of their padded present_unique key, then builds one button per
 * present showing icon, name, count, message and days left. The sorted _data array, the _button
 * array and the button names share the same index, which ButtonClicked parses back. Each receive
 * request ends in a result dialog whose OnUpdateItem callback either reloads this screen or, when
 * recept_flag is set, goes to the map screen.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class vhs_ScreenPresent : vhs_ScreenBase {
	//====================================================================
	//	定数
	//--------------------------------------------------------------------
	private const string _ITEM_LABEL		= "Item_";			// アイテムGameObject接頭辞
	private const string _ITEM_PASS		= "Camera/Anchor/Panel_Menu";			// アイテム配置先パス
	/// <summary>
	/// With this many presents or fewer, the list's drag component is removed.
	/// </summary>
	private const int _DRAGGABLE_NUM = 2;
	private const int _DUMMY_ITEM_NUM = 10;
		
  //====================================================================
	//	変数
	//--------------------------------------------------------------------
	public GameObject _prefabButton;//ボタン生成元の参照を保持

	/// <summary>
	/// Indexed like _data; slots for skipped presents stay null.
	/// </summary>
	private GameObject[] _button;


	private int view_items = 0;
	private int _selectindex = 0;
	private GameObject parent;

	private vhs_Number		Numbers_Denominator;
	private vhs_Number		Numbers_Molecule;
	private vhs_Number		Numbers_Term;
	
	private staticdata.item[] _item_data;									
	private List<staticdata.item> _viewdata;							// 表示用のアイテムデータ
	private string Item_Message = string.Empty;
	private vhs_DataDialogCommon.ReplaceTable[] rep;					// ダイアログテキスト差し込みテーブル
	private present_t[] _data;									
	private List<present_t> _list_data;									

	/// <summary>
	/// Scratch objects reused by SortStamp on every comparison, so each comparison overwrites their
	/// present_unique.
	/// </summary>
	private present_t _x = new present_t();
	private present_t _y = new present_t();
	private MonoBehaviour test;
	private int		item_num = 0;																
	/// <summary>
	/// Set when the box is expected to be empty after receiving, which makes OnUpdateItem leave for
	/// the map screen instead of reloading.
	/// </summary>
	private bool 	recept_flag = false;																

	//--------------------------------------------------------------------
	// 画面初期化
	public override void InitializeScreen() {
		base.InitializeScreen();

	}
	//--------------------------------------------------------------------
	// 画面生成
	public override void CreateScreen() {
		// Only the request is sent here; the list is built later in OnPresentboxEnumerate, when
		// the reply arrives.
		PresentCommunication();
		base.CreateScreen();
	}


	public override void OnOpenScreen() {
	}
	
	public override void OnFinishScreen() {
		base.OnFinishScreen();
	}
	private void PresentCommunication() {
		vhs_Controller.root.networkController.PresentDataUpdate(OnPresentboxEnumerate);
	}
	//--------------------------------------------------------------------
	// ボタン押下
	public void ButtonClicked( string btnname ) {
		switch(btnname)
		{
		case "Button_Back":
			// サブメニューへ戻る
				vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_SUBMENU);
			break;
		case "Button_All":
			// 全アイテムを受け取る確認ダイアログ
			Item_Message = "プレゼントボックス内の\nアイテムを全て受け取ります\n\nよろしいですか？";
			vhs_DataCommon.root.helpTitle = string.Empty;
			rep = new vhs_DataDialogCommon.ReplaceTable[] {
				new vhs_DataDialogCommon.ReplaceTable( "$HELP_TEXT$", Item_Message )
			};
			// ダイアログ設定
			vhs_DataDialogCommon.SetCommonParam( vhs_DataDialogCommon.COMMON_ID.DIALOG_HELP, rep );
			vhs_DataDialogCommon.SetCommonParam( vhs_DataDialogCommon.COMMON_ID.PRESENT_CHECK_RECIEVE_ALL );
			vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_HELP, OnRecieveItemAll );
			break;
		default:
			// 選択したアイテムを受け取る
			_selectindex			=  int.Parse( btnname.Substring( _ITEM_LABEL.Length ) );
			string item_name =	 GetItemDataForId(_data[_selectindex].item_id).item_name;
			
			item_num = _data[_selectindex].num;
			// The message is stored in the dialog parameters now and shown by OnGetpresentItem
			// when it opens the help dialog after a successful receive.
			Item_Message = item_name + "×" + item_num + "\nを受け取りました";
			vhs_DataCommon.root.helpTitle = string.Empty;
			rep = new vhs_DataDialogCommon.ReplaceTable[] {
				new vhs_DataDialogCommon.ReplaceTable( "$HELP_TEXT$", Item_Message )
			};
			vhs_DataDialogCommon.SetCommonParam( vhs_DataDialogCommon.COMMON_ID.DIALOG_HELP, rep );
			
			Debug.Log ("_data[_selectindex].present_unique = " + _data[_selectindex].present_unique);
			
			vhs_Controller.root.networkController.GetPresentData (_data [_selectindex].item_id, _data [_selectindex].present_unique, 0, OnGetpresentItem);
			break;
		}
	}
	public void OnRecieveItem( string btnname ) {
		vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON );
		switch( btnname )
		{
		// OKボタン
		case "Button_Ok":
			break;
		// キャンセルボタン
		case "Button_Cancel":
			break;
		}
	}
	public void OnRecieveItemAll( string btnname ) {
		vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON );
		switch( btnname )
		{
		// OKボタン
		case "Button_Ok":
			// サーバー通信
			for(int i=0;i<_data.Length;i++)
			{
				item_num += _data[i].num;
			}
			// The outcome is read from DATAPOOL.root.presentbox_get_result in OnGetpresentItemAll.
			vhs_Controller.root.networkController.GetPresentDataAll(OnGetpresentItemAll);
			break;
		// キャンセルボタン
		case "Button_Cancel":
			vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_HELP );
			break;
		}
	}


	//--------------------------------------------------------------------
	// プレゼントボックスのアイテム一覧を生成
	void PresentExecution()
	
	{

		// Parent under which one button per present is created.
		parent = transform.Find(_ITEM_PASS).gameObject;
		//プレゼントボックスから受け取ったアイテム情報取得
		_item_data	= DATAPOOL.root.sd_item;
		_viewdata = new List<staticdata.item>();

		// 所持金非表示
		GameObject goPanelMoney;
		goPanelMoney = GameObject.Find("/MainStatus/Camera/Anchor/Panel_Money");
		goPanelMoney.SetActive(false);
		_data = DATAPOOL.root.presentbox_enum_result.presents;
		_list_data = new List<present_t>();
		_list_data.AddRange(_data);
		// SortStamp orders descending by key, and _data is replaced by the sorted copy, so every
		// index used later follows this order.
		_list_data.Sort(SortStamp);
		_data = _list_data.ToArray();
		view_items = _data.Length;
		// With an empty box the receive-all button is disabled.
		if(view_items == 0) {
			//一つも無い場合　全て受け取るを無効化する
			GameObject Button = transform.Find("Camera/Anchor/Panel_Bottom/Button_All").gameObject;
			UIButton b = Button.GetComponent<UIButton>();
			b.isEnabled = false;
		}
		
		Numbers_Denominator = transform.Find("Camera/Anchor/Panel_Bottom/Button_Acquisition/Numbers_Denominator").GetComponent<vhs_Number>();
		// Shows how many presents are listed.
		Numbers_Denominator.UpdateNumber(view_items.ToString(), vhs_Number.NumberColor.BASECOLOR);
		Numbers_Molecule = transform.Find("Camera/Anchor/Panel_Bottom/Button_Acquisition/Numbers_Molecule").GetComponent<vhs_Number>();
		Numbers_Molecule.UpdateNumber(100.ToString(), vhs_Number.NumberColor.BASECOLOR);

		// プレゼントが2つ以下ならドラッグさせない
		if(view_items <= _DRAGGABLE_NUM )
		{
			GameObject.Destroy(parent.GetComponent<UIDraggablePanel>());
		}
		
		_button = new GameObject[view_items];
		
		//プレゼントボックスにあるアイテム表示分作成
		for (int i=0; i<view_items; i++) {
			// IDが 0 ならスルー
			if( _data[ i ] == null || _data[ i ].item_id == 0 ) continue;
			// Unknown IDs fall back to the first entry of the item table.
			staticdata.item sd_item = GetItemDataForId(_data[ i ].item_id);
			//ボタン生成
			_button[i] = NGUITools.AddChild(parent,_prefabButton);
			// The clone and its Button_Receipt child both get the same name, so either name parses
			// to the same _data index.
			_button[i].name = _ITEM_LABEL + i.ToString("D2");
			Transform temptransform = _button[i].transform.Find("Button_Receipt");			// 子オブジェト参照
			GameObject Button_Recept = temptransform.gameObject;

			Button_Recept.name = _ITEM_LABEL + i.ToString("D2");

			// Found by path through the button's name, so it must be looked up after the rename.
			Numbers_Term = transform.Find("Camera/Anchor/Panel_Menu/" + _button[i].name + "/Numbers_Term").GetComponent<vhs_Number>();

			//----受取期限は別途取得　　
			int LimitDay = 60 * 60 * 24 * 30;							// 30日（秒）
			long DayTime = 60 * 60 * 24;

      //--------取得時日時の現在時刻との差で残り日数を出している
      //      　受取期限は一カ月固定

			DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);												// Unix起点日

			DateTime stampTime = epoch.AddSeconds(_data[i].stamp  );		// UnixtimeをDateTimeに変換
			stampTime = stampTime.AddSeconds(LimitDay);													// 経過時間を加算
	
			DateTime targetTime = DateTime.UtcNow;
			long takentime = GetUnixTime(stampTime) - GetUnixTime(targetTime);	// 差分取得
			// Days left are the stamp plus 30 days minus now, truncated toward zero: a present
			// stamped 10.5 days ago has 19.5 days left and shows 19; an expired present shows zero
			// or a negative number.
			long takenday = (takentime / DayTime);

			string takendaystr = "" + takenday;
			Numbers_Term.UpdateNumber(takendaystr, vhs_Number.NumberColor.BASECOLOR);
			//----受取期限は別途取得
			
			UITexture _itemUItexture = transform.FindChild("Camera/Anchor/Panel_Menu/Item_"+ i.ToString("D2") + "/Image").GetComponent<UITexture>();
			
			string itemIcon = "icon_item_" + sd_item.itemicon;
			
			// The icon is looked up among the downloaded asset bundles; if none contains it, a
			// fixed fallback icon is loaded instead.
			AssetBundle ab = VGDownloader.DownloadManager.FindContainsAsset (itemIcon);
			
			if (ab != null)
			{
				_itemUItexture.mainTexture = (Texture2D)ab.Load (itemIcon, typeof(Texture2D));
			}
			else
			{
				ab = VGDownloader.DownloadManager.FindContainsAsset ("icon_item_9199999");
				_itemUItexture.mainTexture = (Texture2D)ab.Load("icon_item_9199999", typeof(Texture2D));
			}
			
			UILabel _itemNameLable = _button[i].transform.FindChild ("Label_Name").GetComponent<UILabel>();
			
			_itemNameLable.text = sd_item.item_name + "×" + _data[i].num;
			
			UILabel _itemMessageLable = _button[i].transform.FindChild ("Label_Explanation").GetComponent<UILabel>();
			
			_itemMessageLable.text = _data[i].message;
		}
		
		_topmenuindex = 0;
		// The visible range starts at the full list, from 0 to the last index.
		_btmmenuindex = _data.Length-1;
		for (int i=0; i<_data.Length; i++)
		{
			SetMenuVisible(i,_button[i]);
		}
	}
	void Update()
	{		
		// When the top and bottom indexes are equal, for example with a single present where both
		// are 0, the per-frame visibility pass is skipped.
		if(_topmenuindex == _btmmenuindex)
		{
			return;
		}
		for (int i=0; i<_data.Length; i++)
		{
			SetMenuVisible(i,_button[i]);
		}
	}
	//--------------------------------------------------------------------
	
	long GetUnixTime(DateTime targetTime) {
		
		// UTCに変換
		DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, 0);												// Unix起点日
		// Converts to UTC, then the elapsed seconds since 1970 are truncated to a whole number by
		// the cast.
		targetTime = targetTime.ToUniversalTime();													// 時刻をUTCに変換
		
		// 経過時間を秒で返却
		return (long)(targetTime - epoch).TotalSeconds;
	}
	
	
	//--------------------------------------------------------------------
	// IDが一致するアイテムデータを取得
	staticdata.item GetItemDataForId( int id ) {
		// Linear search; the first item with a matching ID wins.
		foreach(staticdata.item item in _item_data){
			if(item.ID == id){
				return item;
			}
		}
		return _item_data[0];
		
	}
	
	
	
	//----ソート
	int SortStamp( present_t x, present_t y ) {
		// Keys are right-padded with '0' to 15 characters, stripped of '_' and parsed as long:
		// "123_45" becomes "123_45000000000" and then 12345000000000. Keys of different lengths
		// are thus compared as if aligned on the left; keys already 15 characters or longer are
		// not padded.
		int maxUnitDigits = 15;		// 足りないところはゼロ埋め
		_x.present_unique = string.Empty;
		_y.present_unique = string.Empty;
		_x.present_unique += x.present_unique;
		_y.present_unique += y.present_unique;
		if(_x.present_unique.Length < maxUnitDigits)
		{
			for(int i = _x.present_unique.Length; i < maxUnitDigits; i ++)
			{
				_x.present_unique = _x.present_unique + "0";
			}
		}
		if(_y.present_unique.Length < maxUnitDigits)
		{
			for(int i = _y.present_unique.Length; i < maxUnitDigits; i ++)
			{
				_y.present_unique = _y.present_unique + "0";
			}
		}
		
		if( long.Parse( _x.present_unique.Replace( "_", string.Empty ) ) < long.Parse( _y.present_unique.Replace( "_", string.Empty ) ) ) {
			// A smaller x sorts after y, so List.Sort puts larger keys first.
			return 1;
		}
		if( long.Parse( _x.present_unique.Replace( "_", string.Empty ) ) > long.Parse( _y.present_unique.Replace( "_", string.Empty ) ) ) {
			return -1;
		}
		return 0;
	}



	//====================================================================
	//	サーバー通信
	//--------------------------------------------------------------------
	// サーバー通信結果処理
	private void OnPresentboxEnumerate( string result ) {
		// 失敗の時はダイアログを表示して戻す
		if( CheckNetworkError( result ) ) {
			// On failure the screen goes back to the submenu without building the list.
			vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_SUBMENU );
			return;
		}
		PresentExecution();
		// The screen is opened only after the list is built, because this class's OnOpenScreen
		// override does nothing.
		base.OnOpenScreen();
	}
	private void OnGetpresentItemAll( string result ) {
		if( CheckNetworkError( result ) ) {
			return;
		}
		int numOfPresentboxOveroverflow;
		int numOfPresentboxReceived;
		// 入手時に所持上限を超えている場合は残る可能性がある
		numOfPresentboxOveroverflow = DATAPOOL.root.presentbox_get_result.max_over;
		numOfPresentboxReceived = DATAPOOL.root.presentbox_get_result.presents.Length;
		
		
		//受け取ったフラグを成功or失敗の効果音を鳴らす
		if(numOfPresentboxReceived == 0) {
			// The error sound plays when nothing was received, otherwise sound 3.
			vhs_Controller.root.soundController.PlaySE( vhs_DataSe.SE_ERROR );
		} else {
			vhs_Controller.root.soundController.PlaySE( 3 );
		}
		
		//----全受け取り　
		if(numOfPresentboxOveroverflow == 0) {
			recept_flag = true;
			Item_Message = numOfPresentboxReceived + "件のアイテムを受け取りました";
			vhs_DataCommon.root.helpTitle = string.Empty;
			rep = new vhs_DataDialogCommon.ReplaceTable[] {
				new vhs_DataDialogCommon.ReplaceTable( "$HELP_TEXT$", Item_Message )
			};
			vhs_DataDialogCommon.SetCommonParam( vhs_DataDialogCommon.COMMON_ID.DIALOG_HELP, rep );
			vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_HELP, OnUpdateItem );
		} else {			
			//----全受け取りで上限に到達した場合（一つでも受け取っている場合は
			if(numOfPresentboxReceived == 0){
				vhs_DataCommon.root.helpTitle = string.Empty;
				Item_Message = "アイテムを受け取ることが\nできませんでした";
				rep = new vhs_DataDialogCommon.ReplaceTable[] {
					new vhs_DataDialogCommon.ReplaceTable( "$HELP_TEXT$", Item_Message )
				};
				vhs_DataDialogCommon.SetCommonParam( vhs_DataDialogCommon.COMMON_ID.DIALOG_HELP, rep );
			} else {
				vhs_DataCommon.root.helpTitle = string.Empty;
				Item_Message = numOfPresentboxReceived + "件のアイテムを受け取りました\n\n※一部のアイテムを\n受け取ることができませんでした";
				rep = new vhs_DataDialogCommon.ReplaceTable[] {
					new vhs_DataDialogCommon.ReplaceTable( "$HELP_TEXT$", Item_Message )
				};
				vhs_DataDialogCommon.SetCommonParam( vhs_DataDialogCommon.COMMON_ID.DIALOG_HELP, rep );
			}
			vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_HELP, OnUpdateItem );
		}
	}

	private void OnGetpresentItem( string result ) {
		// 失敗の時は何もしない
		if( CheckNetworkError( result ) ) {
			return;
		}
		int numOfPresentboxOveroverflow;
		//----プレゼントボックスが所持上限から溢れて受け取れなかったものを残すカウンタ
		numOfPresentboxOveroverflow = DATAPOOL.root.presentbox_get_result.max_over;
		if(numOfPresentboxOveroverflow == 0) {
			vhs_Controller.root.soundController.PlaySE( 3 );
			// The enumerate result still holds the list fetched before this receive, so a length
			// of 1 means the last present was just taken.
			if(DATAPOOL.root.presentbox_enum_result.presents.Length==1)
			{
				recept_flag = true;
			}
			
			// Shows the message that ButtonClicked put into the dialog parameters before the
			// request.
			vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_HELP, OnUpdateItem );
		} else {
			vhs_Controller.root.soundController.PlaySE( vhs_DataSe.SE_ERROR );
			//----全受け取りで上限に到達した場合
			vhs_DataCommon.root.helpTitle = string.Empty;
			Item_Message = "アイテム所持数\nが上限に達しているため\n受け取ることができません";
			rep = new vhs_DataDialogCommon.ReplaceTable[] {
				new vhs_DataDialogCommon.ReplaceTable( "$HELP_TEXT$", Item_Message )
			};
			vhs_DataDialogCommon.SetCommonParam( vhs_DataDialogCommon.COMMON_ID.DIALOG_HELP, rep );
			vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_HELP, OnUpdateItem );
		}
	}


	/// <summary>
	/// Every result dialog ends here; SCREEN_PRESENT runs CreateScreen again, which fetches the box
	/// contents anew.
	/// </summary>
	public void OnUpdateItem( string btnname ) {
		vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_HELP );
		//ポップアップを閉じた後の処理
		if(recept_flag == true) {
			//全部受け取ったらメニューに戻る
			vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_MAP );
		} else {
			vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_PRESENT );
		}
	}

}
