/*
 * Builds and drives the dialog shown before a growth-theme battle. CreateScreen reads the theme
 * and opponent from vhs_DataBattle.root and fills in the reward icons, labels, the opponent's five
 * parameters and icons for the compared parameters. When the theme's em value is nonzero it
 * switches to an event layout. ButtonClicked starts a normal or an event battle request over the
 * network, or opens an item detail. OnNetworkResult then normalises the result data, and
 * SetNextScreen writes per-parameter results into vhs_DataBattle before moving to the event player
 * screen. In tutorial mode SetNextScreen works out the outcome and rewards locally from the
 * player's and the opponent's parameters.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// ダイアログ：対決事前..
/// </summary>
public class vhs_DialogBattlePrepare : vhs_DialogBase
{
	#region Constants
	const string _ITEM_SLOT         = "Anchor/Panel_Item/";
	const string _ITEM_NAME         = "Item_";
	const int    _MAX_ITEM_SLOT_NUM = 10;

	const int _FEED_STATE_NONE     = -1; // 未抽選
	const int _FEED_STATE_YET      =  0; // 未投稿
	const int _FEED_STATE_COMPLETE =  1; // 投稿済
	const int _PARAM_MAX           =  5;

	const string _ICON_SLOT = "Anchor/Panel_Icon/";
	const string _ICON_NAME = "Icon_";
	/// <summary>
	/// Added to the background's Y scale in the event layout, for example a scale of 300 becomes
	/// 340.
	/// </summary>
	const float  _ADD_BACKGROUDN_HEIGHT = 40.0f;

	/// <summary>
	/// _dialogType holds one of these two values; CreateScreen sets it, and ButtonClicked and
	/// OnNetworkResult branch on it.
	/// </summary>
	const int    _DIALOG_TYPE_NORMAL = 0;	//	通常ダイアログ
	const int    _DIALOG_TYPE_EVENT  = 1;	//	イベントダイアログ
	#endregion

	#region Public Valiable
	public UnityEngine.GameObject _prefabItem;
	public UnityEngine.GameObject _prefabParamIcon;

	private vhs_IconImage[] _items;
	private vhs_ParamIcon[] _params;
	private vhs_Avatar	    _avatar;
	private bool            _avatardownload = false;	//	アバターダウンロード完了
	/// <summary>
	/// Set in CreateScreen and read again by ButtonClicked and SetBattleResult, so those rely on
	/// CreateScreen having run first.
	/// </summary>
	private staticdata.growthTheme	_data = null;	//	育成大会データ
	private int						_dialogType;	//	ダイアログタイプ
	#endregion

	#region Callback from SceneCotroller
	public override void CreateScreen(Action<string> listener = null)
	{
		//	通常ダイアログを取得
		_dialogType = _DIALOG_TYPE_NORMAL;

		//	育成大会データセット【データプールから受け取る】
		_data = vhs_DataBattle.root.themeData;
		// A nonzero em makes this an event battle. em is compared against the held count of item
		// 994, both here and on Accept.
		if (_data.em != 0)
		{
			_dialogType = _DIALOG_TYPE_EVENT;
		}

		//	必要データ取得
		UnityEngine.GameObject parent = this.transform.Find(_ITEM_SLOT).gameObject;

		//	【獲得アイテム】セット ~ _MAX_ITEM_SLOT_NUM
		int count = _data.reward.Length;
		// The array is sized to the full reward list and skipped entries stay null, so an array
		// index always equals its reward index. The default case of ButtonClicked relies on this
		// when it maps a button name back to _data.reward.
		_items = new vhs_IconImage[count];
		for( int i=0; i<count; ++i )
		{
		    if( _data.reward[i].id == 0 ){
				continue;
			}
			staticdata.item data = vhs_DataPool.root.GetSDItemID(_data.reward[i].id);
			if( data == null ){
				continue;
			}
			if( data.visible_flag != 1 ){ // 非表示
				continue;
			}
			UnityEngine.GameObject item = NGUITools.AddChild(parent, _prefabItem);
			NGUITools.SetLayer(item, parent.layer);
			// The name carries the reward index with two digits, for example index 3 gives
			// "Item_03". ButtonClicked parses it back.
			item.name = _ITEM_NAME + i.ToString("D2");
			_items[i] = item.GetComponent<vhs_IconImage>();
			_items[i].Initialize(vhs_IconImage.TYPE.ITEM);
			_items[i].SetImage(data.itemicon, 0);
		}

		//	【ラベル】セット【成長大会名】
		UnityEngine.GameObject label = this.transform.Find("Anchor/Panel_Label/Label_ThemeName").gameObject;
		label.GetComponent<UILabel>().text = _data.theme_name;

		//	【ラベル】セット【対戦相手】
		UnityEngine.GameObject label2 = this.transform.Find("Anchor/Panel_Label/Label_ContenderName").gameObject;
		label2.GetComponent<UILabel>().text = vhs_DataBattle.root.npcData.name;

		//	【対戦相手パラメータ】セット
		UnityEngine.GameObject parent2 = this.transform.Find("Anchor/Panel_Numbers/Contender_Param").gameObject;

		// Exactly five opponent values, param[0] to param[4], are shown, so npcData.param must
		// hold at least five entries.
		parent2.transform.Find("Param_0/Numbers").gameObject.GetComponent<vhs_Number>().UpdateNumber("" + vhs_DataBattle.root.npcData.param[0], vhs_Number.NumberColor.BASECOLOR);
		parent2.transform.Find("Param_1/Numbers").gameObject.GetComponent<vhs_Number>().UpdateNumber("" + vhs_DataBattle.root.npcData.param[1], vhs_Number.NumberColor.BASECOLOR);
		parent2.transform.Find("Param_2/Numbers").gameObject.GetComponent<vhs_Number>().UpdateNumber("" + vhs_DataBattle.root.npcData.param[2], vhs_Number.NumberColor.BASECOLOR);
		parent2.transform.Find("Param_3/Numbers").gameObject.GetComponent<vhs_Number>().UpdateNumber("" + vhs_DataBattle.root.npcData.param[3], vhs_Number.NumberColor.BASECOLOR);
		parent2.transform.Find("Param_4/Numbers").gameObject.GetComponent<vhs_Number>().UpdateNumber("" + vhs_DataBattle.root.npcData.param[4], vhs_Number.NumberColor.BASECOLOR);

		//	【四角フレーム内テクスチャ】セット
		UnityEngine.GameObject texture = this.transform.Find("Anchor/Panel_Window/Texture_Contender").gameObject;
		string grapath = "icon_character_" + vhs_DataBattle.root.npcData.minichara_gra;
		UITexture sprite = texture.GetComponent<UITexture>();
		// The texture comes synchronously from the loader delegate, with the "icon_character_"
		// path built from minichara_gra and an empty second argument.
		sprite.mainTexture = VGDownloader.DownloadManager.GetTextureLoader()( grapath, "");

		//	【参照パラメータ】セット
		UnityEngine.GameObject parent3 = this.transform.Find(_ICON_SLOT).gameObject;

		int paramcount = _data.compare_param.Length;
		_params = new vhs_ParamIcon[paramcount];
		for( int i=0; i<paramcount; ++i )
		{
			// compare_param values are 1-based and vhs_ParamIcon types are 0-based. For example, 1
			// becomes type 0 (physical) and 6 becomes type 5 (exclamation icon).
			int param = _data.compare_param[i]-1;
			UnityEngine.GameObject item = NGUITools.AddChild(parent3, _prefabParamIcon);
			NGUITools.SetLayer(item, parent3.layer);
			item.name = _ICON_NAME + i.ToString("D2");
			_params[i] = item.GetComponent<vhs_ParamIcon>();
			_params[i].initialization(param);
		}

		//	【ウィンドウ底チクタク】セット
		UnityEngine.GameObject btnAccept       = this.transform.Find("Anchor/Common_Button/Button_Accept").gameObject;
		UnityEngine.GameObject session         = this.transform.Find("Anchor/Panel_Window/Sprite_Interval").gameObject;
		UnityEngine.GameObject btnSkipBase1    = this.transform.Find("Anchor/Panel_Numbers/Numbers_Day").gameObject;

		//	【ウィンドウ底チクタク】セット
		if( _dialogType == _DIALOG_TYPE_NORMAL )
		if( vhs_DataPool.root.CheckBattleStatus() == 1 ){ // 成長大会前日
			btnAccept.SetActive( false );
			session.SetActive( true );
			btnSkipBase1.SetActive( true );
			int days = vhs_DataPool.root.GetDateFromTodayToBattle();
			btnSkipBase1.GetComponent<vhs_Number>().UpdateNumber(days.ToString(), vhs_Number.NumberColor.BASECOLOR);
		}

		//	イベント用ダイアログの場合
		if( _dialogType == _DIALOG_TYPE_EVENT )
		{
			//	【背景ダイアログ　Y 40】
			UnityEngine.GameObject object_bg	= this.transform.Find("Anchor/Panel_Window/Background").gameObject;
			UnityEngine.Vector3 scale_bg = object_bg.transform.localScale;
			// Only Y is stretched, by _ADD_BACKGROUDN_HEIGHT, to make room for the event-only
			// ticket rows.
			object_bg.transform.localScale = new UnityEngine.Vector3( scale_bg.x, scale_bg.y + _ADD_BACKGROUDN_HEIGHT, scale_bg.z );

			UnityEngine.GameObject btnAccept_bg	= btnAccept.transform.Find("Background").gameObject;
			UnityEngine.GameObject btnAccept_lb	= btnAccept.transform.Find("Label").gameObject;
			UnityEngine.GameObject btnAccept_em_bg	= btnAccept.transform.Find("Background_EM").gameObject;
			UnityEngine.GameObject btnAccept_em_lb	= btnAccept.transform.Find("Label_EM").gameObject;

			// Swaps the Accept button's normal background and label for their EM variants. The
			// button name stays the same, so ButtonClicked still receives "Button_Accept".
			btnAccept_bg.SetActive( false );
			btnAccept_lb.SetActive( false );
			btnAccept_em_bg.SetActive( true );
			btnAccept_em_lb.SetActive( true );

			//	初期位置調整
			float transY = 20.0f; // これを加算。
			// The title label moves up 20 and every other block moves down 20, spreading the
			// layout to fit the taller background. TranslateObject adds the offset to the current
			// localPosition, so running this twice would double the shift.
			TranslateObject( label,		0.0f, transY );
			TranslateObject( parent3,	0.0f,-transY );
			TranslateObject( parent2,	0.0f,-transY );
			TranslateObject( label2,	0.0f,-transY );
			TranslateObject( texture,	0.0f,-transY );
			TranslateObject( parent,	0.0f,-transY );
			TranslateObject( btnAccept,	0.0f,-transY );
			TranslateObject( session,	0.0f,-transY );
			TranslateObject( btnSkipBase1,	0.0f,-transY );

			//	【EM専用】ボーダー　表示
			UnityEngine.GameObject border1	= this.transform.Find("Anchor/Panel_Window/Background_EM_Now").gameObject;
			UnityEngine.GameObject border2	= this.transform.Find("Anchor/Panel_Window/Background_EM_Need").gameObject;
			border1.SetActive( true );
			border2.SetActive( true );

			//	【EM専用】数値　表示・設定
			UnityEngine.GameObject num1	= this.transform.Find("Anchor/Panel_Numbers/Numbers_EM_Now").gameObject;
			UnityEngine.GameObject num2	= this.transform.Find("Anchor/Panel_Numbers/Numbers_EM_Need").gameObject;
			num1.SetActive( true );
			num2.SetActive( true );
			// Shows the player's held count of item 994 next to the count this theme needs
			// (_data.em).
			int count_item_em = vhs_DataPool.root.GetItemNumFromID( 994 );
			num1.GetComponent<vhs_Number>().UpdateNumber( ""+count_item_em, vhs_Number.NumberColor.BASECOLOR);
			num2.GetComponent<vhs_Number>().UpdateNumber( ""+_data.em, vhs_Number.NumberColor.BASECOLOR );
		}

		//	【親クラス呼び出し】
		base.CreateScreen(null);
	}

	//	ボタンが押された時の共通コールバック関数
	protected override void ButtonClicked(string btnname)
	{
		// Button names come from the NGUI object names. Reward icons arrive as "Item_NN" and fall
		// through to the default case.
		switch(btnname)
		{
		case "Button_Back":
			vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_BATTLE_PREPARE);
			break;

		case "Button_Accept":
			//	イベント用ダイアログの場合
			if( _dialogType == _DIALOG_TYPE_EVENT )
			{
				//	育成大会チケットを＋－
				int count_item_em = vhs_DataPool.root.GetItemNumFromID( 994 );
				// If too few are held, a common dialog with $ITEM_NAME$ filled in is shown and no
				// battle request is made. If the item's static data is missing, the click simply
				// does nothing.
				if( count_item_em < _data.em ){
					//　「育成大会チケットが足りない」ダイアログ
					{
						staticdata.item itemData = vhs_DataPool.root.GetItemDataFromId( 994 );
						if (itemData == null) {
							return;
						}

						vhs_DataDialogCommon.ReplaceTable[]	replace =
						new vhs_DataDialogCommon.ReplaceTable[]{
							new vhs_DataDialogCommon.ReplaceTable("$ITEM_NAME$", itemData.item_name),
						};
						vhs_DataDialogCommon.SetCommonParam( vhs_DataDialogCommon.COMMON_ID.EM_SHORTAGE, replace );
						vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON );

						return;
					}
				}

				//	対決セットアップ for AP

				//	対決通信処理へ
				//	ロックをかける
				vhs_Controller.root.mainStatus.StopAutoUpdate();
				vhs_Controller.root.mainStatus.SetMainMenuDisabled(vhs_MainStatus.MENU.MAP);
				vhs_Controller.root.networkController.DoApThemeBattle(OnNetworkResult);
			}
			else
			{
				//	一番最初の育成大会だった場合
				vhs_Controller.root.mainStatus.StopAutoUpdate();
				vhs_Controller.root.mainStatus.SetMainMenuDisabled(vhs_MainStatus.MENU.MAP);
				//	対決
				int themeid = vhs_DataBattle.root.themeData.ID;
				// A normal battle sends only the theme ID. Both branches report back through
				// OnNetworkResult.
				vhs_Controller.root.networkController.DoThemeBattle(themeid, OnNetworkResult);
			}
			break;

		default:
			//	アイテムが押された時のコールバック【アイテム詳細が開く】
			int index = int.Parse(btnname.Substring((_ITEM_NAME + "0").Length));
			vhs_OpenDetail.OpenItemDetail(_data.reward[index].id, String.Empty );
			break;
		}
	}

	//	スクリーンクローズ　＠オーバーライド
	public override void CloseScreen()
	{
		// Closing is fully delegated to the base class's OnCloseScreen.
		OnCloseScreen();
	}
	#endregion

	#region Callback from Network
	//	ネットワークが完了したらここにくる
	private void OnNetworkResult(string result)
	{
		// Any result other than "rc_normal" ends here: no result data is copied and the screen
		// does not change.
		if (result != "rc_normal")  {
			return;
		}

		// Cleared on every successful battle so that only an event battle, which sets it below,
		// leaves campaign rewards for the result dialog to list.
		vhs_DataBattle.root.apreward = null;

		// イベント用ダイアログの場合
		if ( _dialogType == _DIALOG_TYPE_EVENT )
		{
			// Event battles return their data in questbattle_result. It is copied field by field
			// into a fresh turnbattle_result so that SetBattleResult, GetBattleResult and
			// GetAbility can read a single place for both battle kinds.
			DATAPOOL.root.turnbattle_result = null;
			DATAPOOL.root.turnbattle_result = new turnbattle_result_t();
			DATAPOOL.root.turnbattle_result.battle_result   = DATAPOOL.root.questbattle_result.battle_result;
			DATAPOOL.root.turnbattle_result.ability_result  = DATAPOOL.root.questbattle_result.ability_result;
			DATAPOOL.root.turnbattle_result.battle_ability  = DATAPOOL.root.questbattle_result.battle_ability;
			DATAPOOL.root.turnbattle_result.other_ability   = DATAPOOL.root.questbattle_result.other_ability;
			DATAPOOL.root.turnbattle_result.rival_battle_ability = DATAPOOL.root.questbattle_result.rival_battle_ability;
			DATAPOOL.root.turnbattle_result.battle_talkevent = null;
			vhs_DataBattle.root.apreward = DATAPOOL.root.questbattle_result.apreward;	//	キャンペーン用報酬
		}
		SetNextScreen();
	}
	#endregion

	#region Internal
	//ターン制対決結果
	private void SetBattleResult(int index)
	{
		if( vhs_Controller.root.tutorialController.CheckTutorial() ){
			//前回の対決結果取得
			vhs_DataBattle.root.battleResultParamID[index] =
			_data.compare_param[index];

			vhs_DataBattle.root.battleResultMyParams[index] =
			vhs_DataPool.root.GetParam(_data.compare_param[index]-1);

			vhs_DataBattle.root.battleResultRivalParams[index] =
			vhs_DataBattle.root.npcData.param[_data.compare_param[index]-1];

			vhs_DataBattle.root.battleResultResults[index] = 0;
			if (vhs_DataPool.root.GetParam(_data.compare_param[index]-1) >=
			    vhs_DataBattle.root.npcData.param[_data.compare_param[index]-1]){
				vhs_DataBattle.root.battleResultResults[index] = 1;
			}
			return;
		}

		//	成長大会の結果【対決結果を取得】
		themebattle_detail_t	battleresultdetail = DATAPOOL.root.turnbattle_result.battle_result.result_detail[index];
		vhs_DataBattle.root.battleResultParamID[index] = battleresultdetail.param_id;
		vhs_DataBattle.root.battleResultMyParams[index] = battleresultdetail.user;
		vhs_DataBattle.root.battleResultRivalParams[index] = battleresultdetail.rival;
		vhs_DataBattle.root.battleResultResults[index] = battleresultdetail.result;
	}

	/// <summary>
	/// Always fills result slots 0 to 2, so a theme is expected to compare at least three
	/// parameters.
	/// </summary>
	private void SetNextScreen()
	{
		if( vhs_Controller.root.tutorialController.CheckTutorial() ){
			//ロックをかける
			vhs_Controller.root.mainStatus.StopAutoUpdate();
			vhs_Controller.root.mainStatus.SetMainMenuDisabled(vhs_MainStatus.MENU.BATTLE);

			vhs_DataBattle.root.battleResult.tid = vhs_DataBattle.root.themeData.ID;
			// pc counts won slots, and two or more out of three is a tutorial win. For example,
			// results 1, 0, 1 give pc = 2, a win.
			int pc=0;
			SetBattleResult(0);
			SetBattleResult(1);
			SetBattleResult(2);
			pc+=vhs_DataBattle.root.battleResultResults[0];
			pc+=vhs_DataBattle.root.battleResultResults[1];
			pc+=vhs_DataBattle.root.battleResultResults[2];
			if( 2<= pc ){
				vhs_DataPool.root._tutorialWinCount ++;
				staticdata.growthTheme data = vhs_DataBattle.root.themeData;

				for( int i=0; i<data.change.Length; ++i )
				{
					// On a win, the theme's change list is applied to the tutorial parameters.
					vhs_DataPool.root.UpdateTutorialParam( data.change[i].param, data.change[i].num);
				}
				vhs_DataBattle.root.battleResult.result = 1;
			}else{
				vhs_DataBattle.root.battleResult.result = 0;
			}

			//報酬セット
			bool isWin = ( vhs_DataBattle.root.battleResult.result == 1 )?true:false;

			List<reward_t>	rewardList = new List<reward_t>();

			// Item ID 999 carries the theme's money and 998 its equip_point. Both are added even
			// on a loss, with num 0.
			reward_t reward = new reward_t();
			reward.item_id = 999;
			reward.num     = ( isWin )?_data.money:0;
			rewardList.Add( reward );

			reward_t reward2 = new reward_t();
			reward2.item_id = 998;
			reward2.num     = ( isWin )?_data.equip_point:0;
			rewardList.Add( reward2 );

			List<reward_t>	rewardList2 = new List<reward_t>();
			//獲得ボーナスの取得
			if( isWin ){
				for( int i=0; i<_data.reward.Length;++i){
					if( _data.reward[i].id == 0 ){ continue; }
					// rnd lies in 0 to 9999 and a reward is kept when rnd is at most rate. For
					// example, rate 2500 keeps it for 2501 of the 10000 values, about 25 percent;
					// a rate of 9999 or more always keeps it.
					int rnd = UnityEngine.Random.Range(0,10000);
					int rate = _data.reward[i].rate;
					if( rate < rnd ){
						continue;
					}
					reward_t rNew = new reward_t();
					rNew.item_id = _data.reward[i].id;
					rNew.num     = _data.reward[i].cnt;
					rewardList.Add( rNew );
				}
			}else{
				// A loss adds the theme's lose_reward without checking its ID.
				reward_t rNew = new reward_t();
				rNew.item_id = _data.lose_reward.id;
				rNew.num     = _data.lose_reward.cnt;
				rewardList.Add( rNew );
			}

			reward_t[]	rewardLists = new reward_t[rewardList.Count];
			for( int i=0; i<rewardList.Count; ++i )
			{
				int		id  = rewardList[i].item_id;
				int		num = rewardList[i].num;
				// 999 updates tutorial money; 998 and every other ID go through
				// UpdateTutorialItem.
				switch( id )
				{
				case 999:
					vhs_DataPool.root.UpdateTutorialMoney( num );
					break;

				case 998:
					vhs_DataPool.root.UpdateTutorialItem( id, num );
					break;

				default:
					vhs_DataPool.root.UpdateTutorialItem( id, num );
					break;
				}
				rewardLists[i] = rewardList[i];
			}
			// The result dialog later reads this reward array, taking money from ID 999 and
			// showing only visible items.
			vhs_DataBattle.root.battleResult.reward = rewardLists;

			// Moves the tutorial date by -1 and marks the tutorial battle as finished before
			// leaving the dialog.
			vhs_DataPool.root.UpdateTutorialDate(-1);
			vhs_DataPool.root.UpdateTutorialBattleFinish();

			vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_BATTLE_PREPARE);

			vhs_DataEventPlayer.root.type = vhs_ScreenEventPlayer.TYPE.BATTLE;
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_EVENTPLAYER);
			return;
		}

		//プールから結果取得
		SetBattleResult(0);
		SetBattleResult(1);
		SetBattleResult(2);
		vhs_DataBattle.root.battleResult = GetBattleResult();

		//　つづき。；　Ｏｋ
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_BATTLE_PREPARE);

		vhs_DataEventPlayer.root.type = vhs_ScreenEventPlayer.TYPE.BATTLE;
		vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_EVENTPLAYER);
		// abilitydata is assigned right after the screen switch; vhs_DialogBattleResult reads it
		// for its ability icon.
		vhs_DataBattle.root.abilitydata = GetAbility();
		return;
	}

	private themebattle_t GetBattleResult()
	{
		return DATAPOOL.root.turnbattle_result.battle_result;
	}

	/// <summary>
	/// Returns the first ability in the battle's list whose static data has a nonzero moneyrate. It
	/// returns null in the tutorial, for a null or empty list, or when no ability qualifies.
	/// </summary>
	private staticdata.battleability GetAbility()
	{
		if( vhs_Controller.root.tutorialController.CheckTutorial() ){
			return null;
		}

		battle_ability_t[] abilities = DATAPOOL.root.turnbattle_result.battle_ability;
		if( abilities == null ){
			return null;
		}
		if( abilities.Length == 0 ){
			return null;
		}
		for( int i=0; i<abilities.Length; ++i )
		{
			int		stockId = abilities[i].ability_id;
			staticdata.battleability data = vhs_DataPool.root.GetAbilityDataFromID(stockId);
			if( data == null ){
				continue;
			}
			if( data.moneyrate != 0 ){
				return data;
			}
		}
		return null;
	}

	/// <summary>
	/// Shifts the object's localPosition by (transX, tranxY) and keeps Z.
	/// </summary>
	private void TranslateObject( UnityEngine.GameObject goItem, float transX, float tranxY )
	{
		UnityEngine.Vector3 vecPos = goItem.transform.localPosition;
		goItem.transform.localPosition = new UnityEngine.Vector3( vecPos.x+transX , vecPos.y+tranxY , vecPos.z );
	}
	#endregion
}
