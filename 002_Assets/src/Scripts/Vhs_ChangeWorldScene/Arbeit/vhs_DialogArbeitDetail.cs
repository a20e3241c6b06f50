/*
 * Shows the detail dialog for one part-time job at the building chosen earlier, then runs the job
 * and hands its outcome to the event player screen. CreateScreen reads the job's static data, the
 * building level and the bonus type to fill the wage, gacha, event point, characteristic, AP,
 * stress and drop-rate displays, and notes whether the ticket item is already at its possession
 * cap. Accepting goes through an optional cap warning and an AP check, locks the map menu and asks
 * the network controller to run the job. OnNetworkResult stores the server result in
 * _aribeitResult. UpdateInfomation then copies the name, AP, stress, rewards, rank and lesson
 * bonus into vhs_DataArbeit.root, with most fields taken from the static data while a tutorial is
 * active.
 */
using UnityEngine;

public class vhs_DialogArbeitDetail : vhs_DialogBase
{
	////////////////////////////////
	//
	// 定数
	//
	////////////////////////////////
	private const string _ITEM_SLOT = "Anchor/Panel_Item/";
	/// <summary>
	/// Prefix for spawned item icons; ButtonClicked parses the slot index back out of this name, so
	/// the two must stay in step.
	/// </summary>
	private const string _ITEM_NAME = "Item_";
	private const string _RATE_NAME = "Rate_";
	/// <summary>
	/// Also serves as the percentage threshold for a great success in the tutorial branch of
	/// GetSuccess.
	/// </summary>
	private const int _MAX_ITEM_SLOT_NUM = 10;
	private enum EVENT_SUCCESS { GREAT, SUCCESS, FAIL };	// 成功判定 (vhs_DataArbeit.success の値: 0=大成功 1=成功 2=失敗)
	
	/// <summary>
	/// SetCharacteristic indexes this table directly: 0 and 1 are the negative and positive icons
	/// for param 1001, 2 and 3 for param 1004.
	/// </summary>
	private string[] _NAME_CHARACTERISTIC_ICON_SPRITE = new string[]{
		
		"icon_evil",//史実
		"icon_good",//狂気
		"icon_ladylike",//令嬢
		"icon_tomboy",//お転婆
	};

	/// <summary>
	/// Change entry whose num is read as the stress gained, in GetStress.
	/// </summary>
	private const int _PARAM_STRESS_ID = 1003;
	
	/// <summary>
	/// 変化ステータスの最大数
	/// </summary>
	private const int _MAX_CHARACTERISTIC = 2;

	private const int _TYPE_CHARACTERISTIC_ICON_EVIL	= 0;//史実
	private const int _TYPE_CHARACTERISTIC_ICON_GOOD	= 1;//狂気
	private const int _TYPE_CHARACTERISTIC_ICON_LADYLIKE = 2;//令嬢
	private const int _TYPE_CHARACTERISTIC_ICON_TOMBOY = 3;//お転婆






	////////////////////////////////
	//
	// 変数
	//
	////////////////////////////////
	
	/// <summary>
	/// アイテムプレハブ
	/// </summary>
	public GameObject _prefabItem;

	/// <summary>
	/// レートプレハブ
	/// </summary>
	public GameObject _prefabRate;





	/// <summary>
	/// アルバイトデータ
	/// </summary>
	private staticdata.parttimejob _data = null;
	
	/// <summary>
	/// ドロップアイテム
	/// </summary>
	private vhs_IconImage[] _items = null;

	/// <summary>
	/// パラメータ変動アイコン
	/// </summary>
	private GameObject[] _goCharacteristicIcon = null;

	/// <summary>
	/// パラメータ変動のポイント数字
	/// </summary>
	private vhs_Number[] _numCharacteristicPoint = null;



	/// <summary>
	/// Building level, or 0 when the building lookup fails; it feeds the wage level bonus and the
	/// drop-rate bonus.
	/// </summary>
	private int _level = 0;
	
	/// <summary>
	/// Bonus type of the building: 1 boosts the wage and tints it blue, 2 boosts drop rates and
	/// tints them blue, 0 means no bonus.
	/// </summary>
	private int _bonus = 0;

	//チケット用
	private bool _isTicketLimit = false;
	/// <summary>
	/// Ticket name, count held and cap, kept only to fill the replace table of the cap warning.
	/// </summary>
	private string _ticketName = string.Empty;
	private int _ticketNum = 0;
	private int _maxNum = 0;
	
	
	/// <summary>
	/// Server result of the job; it stays null until OnNetworkResult gets "rc_normal", and every
	/// non-tutorial getter reads it.
	/// </summary>
	private parttimejob_exec_result_t _aribeitResult = null;

	public override void CreateScreen( System.Action<string> listener = null )
	{
		// The building id comes from the earlier selection held in vhs_DataArbeit, and the same id
		// is sent again by DoArbeit.
		int buildingid = vhs_DataArbeit.root.buildingid;
		BuildingData building = vhs_DataPool.root.GetBuildingDataFromID( buildingid );

		_data = vhs_DataArbeit.root.data;
		_level = ( building != null )? building._level : 0;		//前回７月で選択したアルバイト施設からデータを取得
		vhs_DataArbeit.root.level = _level;
		
		//ボーナスフラグのセット
		BonusBuildingData bonusbuilding = vhs_DataArbeit.root.GetBonusBuilding( buildingid );
		_bonus = 0;
		// With no bonus entry for this building, _bonus stays 0, so neither blue tint nor bonus
		// board appears.
		if( bonusbuilding != null ) _bonus = bonusbuilding._type;

		//アルバイト名
		this.transform.Find( "Anchor/Panel_Label/Label_Name" ).gameObject.GetComponent<UILabel>().text = _data.parttime;

		//賃金
		if( _data.view.money != 0 )
		{
			// Base wage with the double bonus applied.
			int money = vhs_DataPool.root.GetArbeitBonusMoney( _data.view.money, _bonus );
			int bonus = vhs_DataPool.root.GetLevelBonustMoney( _data.view.money, _level );
			// The level bonus gets the double bonus as well, so with _bonus 1 both shown numbers
			// grow; the tutorial GetMoney pays the sum of the two.
			int bonusPoint = vhs_DataPool.root.GetArbeitBonusMoney( bonus, _bonus );//施設レベルボーナスにもダブルボーナスを付与する
			
			vhs_Number.NumberColor numCol = vhs_Number.NumberColor.BASECOLOR;
			if( _bonus == 1 ) numCol = vhs_Number.NumberColor.BLUE;

			this.transform.Find( "Anchor/Panel_Numbers/Numbers_Money" ).gameObject.GetComponent<vhs_Number>().UpdateNumber( "+" + vhs_TextFunction.AddComma( money ), numCol );
			
			//収入ボーナス
			if( bonusPoint != 0 ) this.transform.Find( "Anchor/Panel_Numbers/Numbers_Bonus" ).gameObject.GetComponent<vhs_Number>().UpdateNumber( "+" + vhs_TextFunction.AddComma( bonusPoint ), numCol );
			
			// The money, gacha and event point sprites are shown only when their value is
			// non-zero, so a job without that reward leaves the row hidden.
			this.transform.Find( "Anchor/Panel_Window/Sprite_Remuneration" ).gameObject.SetActive( true );

			//ボーナステキストの追加
			if( _bonus == 1 ) this.transform.Find( "Anchor/Panel_Board/Board_MoneyBonus" ).gameObject.SetActive( true );
		}

		if( _data.view.gachapoint != 0 )
		{
			this.transform.Find( "Anchor/Panel_Numbers/Numbers_Gacha" ).gameObject.GetComponent<vhs_Number>().UpdateNumber( "+" + vhs_TextFunction.AddComma( _data.view.gachapoint ), vhs_Number.NumberColor.BASECOLOR );
			this.transform.Find( "Anchor/Panel_Window/Sprite_Ggacha" ).gameObject.SetActive( true );
		}

		//娘さんのキャラ変動
		_goCharacteristicIcon = new GameObject[ _MAX_CHARACTERISTIC ];
		_numCharacteristicPoint = new vhs_Number[ _MAX_CHARACTERISTIC ];
		// Binds the two fixed icon and number slots that SetCharacteristic fills later by index.
		for( int i=0; i<_MAX_CHARACTERISTIC; i++ )
		{
			_goCharacteristicIcon[ i ] = this.transform.Find( "Anchor/Panel_Window/Icon_Characteristic" + i ).gameObject;
			_numCharacteristicPoint[ i ] = this.transform.Find( "Anchor/Panel_Numbers/Numbers_Characteristic" + i ).gameObject.GetComponent<vhs_Number>();
		}
		
		//イベントポイント
		if( _data.view.em != 0 )
		{
			this.transform.Find( "Anchor/Panel_Numbers/Numbers_Em" ).gameObject.GetComponent<vhs_Number>().UpdateNumber( "+" + vhs_TextFunction.AddComma( _data.view.em ), vhs_Number.NumberColor.BASECOLOR );
			this.transform.Find( "Anchor/Panel_Window/Sprite_EventMoney" ).gameObject.SetActive( true );
		}


		System.Collections.Generic.List<staticdata.parttimejob_change> changeList = new System.Collections.Generic.List<staticdata.parttimejob_change>();
		for (int i = 0; i < _data.change.Length; i++)
		{
			staticdata.parttimejob_change data = _data .change[i];
			
			// Keeps only params 1001 and 1004, the same filter as GetChangeParamList; the two-slot
			// arrays above require at most two such entries.
			if( data.param == 1001 || data.param == 1004 ) changeList.Add( data );
		}
		
		int max = changeList.Count;
		if (0 < max) this.transform.Find("Anchor/Panel_Window/Sprite_Characteristic").gameObject.SetActive(true);
		
		for (int i = 0; i < changeList.Count; i++) SetCharacteristic(i, changeList[i].param, changeList[i].num);
		
		//消費AP
		this.transform.Find("Anchor/Panel_Numbers/Numbers_Ap").gameObject.GetComponent<vhs_Number>().UpdateNumber("-" + _data.consume_ap.ToString(), vhs_Number.NumberColor.BASECOLOR);

		//ストレス
		int stress = vhs_DataPool.root.GetArbeitStress( _data );
		// The figure shown is computed by the data pool from the static job data, not taken from
		// the server result.
		this.transform.Find("Anchor/Panel_Numbers/Numbers_Stress").gameObject.GetComponent<vhs_Number>().UpdateNumber("+" + stress, vhs_Number.NumberColor.BASECOLOR);

		//パーセントの位置を調整
		vhs_Number numStress = this.transform.Find("Anchor/Panel_Numbers/Numbers_Stress").gameObject.GetComponent<vhs_Number>();
		GameObject goParcent = this.transform.Find("Anchor/Panel_Window/Sprite_Percent").gameObject;

		Vector3 pos = goParcent.transform.localPosition;
		// Moves the percent sign right by the drawn width of the stress number plus an 18-unit
		// gap; a duration of 0 makes the tween an instant move.
		float w = numStress.getWidth() + 18;

		TweenPosition.Begin( goParcent, 0.0f, new Vector3( (pos.x + w), pos.y, pos.z ) );






		/******************************************************/
		/*                       アイテム                     */
		/******************************************************/
		GameObject itemslot = this.transform.Find( _ITEM_SLOT ).gameObject;
		GameObject rateslot = this.transform.Find( "Anchor/Panel_Rate/" ).gameObject;
		
		int n = 0;
		int count = 0;
		// A job with no random drops leaves n at 0, so no slots are spawned.
		if( _data.byrandom != null ) n = _data.byrandom.Length;

		// Indexed by the byrandom position, so slots for skipped entries (item 0 or unknown id)
		// stay null.
		_items = new vhs_IconImage[ n ];

		_isTicketLimit = false;
		_ticketName = string.Empty;
		_ticketNum = 0;
		_maxNum = 0;
		
		for( int i=0; i<n; i++ )
		{
			if( _data.byrandom[ i ].item == 0 ) continue;

			staticdata.item itemdata = vhs_DataPool.root.GetSDItemID( _data.byrandom[ i ].item );
			if( itemdata == null ) continue;
			
			// Counts only the slots actually spawned; the centring shift below uses this count.
			count ++;
            GameObject item = NGUITools.AddChild(itemslot, _prefabItem);
            NGUITools.SetLayer(item, itemslot.layer);
			// Named with the byrandom index in two digits, e.g. index 3 gives "Item_03".
			item.name = _ITEM_NAME + i.ToString( "D2" );
			
			_items[ i ] = item.GetComponent<vhs_IconImage>();
			_items[ i ].Initialize( vhs_IconImage.TYPE.ITEM );
			_items[ i ].SetImage( itemdata.itemicon, 0 );
			
            GameObject rate = NGUITools.AddChild(rateslot, _prefabRate);
            NGUITools.SetLayer(rate, rateslot.layer);
			
			// The bonus-adjusted rate is in units of 1/10000, so dividing by 10000 and multiplying
			// by 100 gives a percentage, e.g. 2550 gives 25.5, and the int cast below shows 25.
			float per = ( vhs_DataPool.root.GetBonusArbeitDropRate( _data.byrandom_permyriad[ i ], _level, _bonus ) / 10000f ) * 100f;
			int dropPer = (int)per;

			rate.name = _RATE_NAME + i.ToString( "D2" );
			
			vhs_Number.NumberColor numCol = vhs_Number.NumberColor.BASECOLOR;
			if( _bonus == 2 ) numCol = vhs_Number.NumberColor.BLUE;

			rate.transform.Find("Numbers_Rate").GetComponent<vhs_Number>().UpdateNumber( dropPer.ToString(), numCol );
			
			//チケット
			if( _data.byrandom[ i ].item == 1 )
			{
				// Item id 1 is the ticket; when the player already holds at least max_possessions,
				// the cap warning is armed for the accept button.
				int inum = vhs_DataPool.root.GetItemNumFromID( 1 );
				int maxnum = itemdata.max_possessions;
				if( inum >= maxnum )
				{
					_isTicketLimit = true;
					_ticketName = itemdata.item_name;
					_ticketNum = inum;
					_maxNum = maxnum;
				}
			}
		}
		
		//ボーナステキストの表示
		if( _bonus == 2 )
		{
			this.transform.Find( "Anchor/Panel_Board/Board_DropBonus" ).gameObject.SetActive( true );
		}

		Vector3 spos = itemslot.transform.localPosition;
		// Shifts both rows left by 66 units per spawned slot beyond the first, e.g. 3 slots move
		// them 132 units; with 0 slots (count - 1) is -1, so they move 66 units right.
		TweenPosition.Begin( itemslot, 0.0f, new Vector3( ( spos.x - ( ( ( count - 1 ) * 66 ) ) ), spos.y, spos.z ) );
		
		Vector3 pos2 = rateslot.transform.localPosition;//アイテム枠
		TweenPosition.Begin( rateslot, 0.0f, new Vector3( ( pos2.x - ( ( ( count - 1 ) * 66 ) ) ), pos2.y, pos2.z ) );


		// The base screen setup runs only after every child above has been found and filled.
		base.CreateScreen( listener );
	}

	public override void CloseScreen()
	{
		OnCloseScreen();
	}

    protected override void ButtonClicked(string btnname)
	{
		switch( btnname )
		{
			case "Button_Back":
				// Leaving here has no side effects, since nothing has been sent yet.
				vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_ARBEIT_DETAIL );
				break;
			
			case "Button_Accept":
				//アイテムチケットチェック
				if( _isTicketLimit )
				{
					vhs_DataDialogCommon.ReplaceTable[] param = new vhs_DataDialogCommon.ReplaceTable[]
					{
						new vhs_DataDialogCommon.ReplaceTable( "$ITEM_NAME$", _ticketName ),
						new vhs_DataDialogCommon.ReplaceTable( "$ITEM_NUM$", "" + _ticketNum ),
						new vhs_DataDialogCommon.ReplaceTable( "$MAX_NUM$", "" + _maxNum )
					};
					vhs_DataDialogCommon.SetCommonParam( vhs_DataDialogCommon.COMMON_ID.TICKET_LIMIT_OVER, param );
					vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON, OnTicketMax );
				}
				else DoArbeit();
				break;

			default:
				
				//アイテム情報
				int index = int.Parse( btnname.Substring( "Item_0".Length ) );//Item_00までの文字数
				vhs_OpenDetail.OpenItemDetail( _data.byrandom[ index ].item, string.Empty );
				break;
		}
	}
	
	/// <summary>
	/// アルバイト行動
	/// </summary>
	private void DoArbeit()
	{
		//行動可能チェック
		if( !vhs_DialogCheckAp.root.CheckAP( _data.consume_ap ) ) return;
		
		//ここからは「戻る」が出来ないようにする
		vhs_Controller.root.mainStatus.StopAutoUpdate();
		// These stay in place until OnNetworkResult either restores them on failure or moves to
		// another screen.
		vhs_Controller.root.mainStatus.SetMainMenuDisabled( vhs_MainStatus.MENU.MAP );
		
		int buildingid = vhs_DataArbeit.root.buildingid;
		int id = _data.ID;
		// OnNetworkResult receives the result code string.
		vhs_Controller.root.networkController.DoArbeit( buildingid, id, OnNetworkResult );
	}
	
	/// <summary>
	/// チケット上限の返り処理
	/// </summary>
	/// <param name="btnname"></param>
	private void OnTicketMax( string btnname )
	{
		// The common dialog is closed whichever button was pressed; only Button_Ok goes on to run
		// the job.
		vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON );
		switch( btnname )
		{
			case "Button_Ok":	DoArbeit(); break;
		}
	}
	
	/// <summary>
	/// 更新
	/// </summary>
	private void UpdateInfomation()
	{
		//成功判定
		int success = GetSuccess();
		
		//アルバイト名
		vhs_DataArbeit.root.name = GetArbeitName();
		
		//消費AP
		vhs_DataArbeit.root.ap = GetConsumeAp();
		
		//消費ストレス
		vhs_DataArbeit.root.stress = GetStress();
		
		// The fields are cleared before the getters below set them.
		vhs_DataArbeit.root.money = 0;
		vhs_DataArbeit.root.gachapoint = 0;

		//報酬Dollar or Dream Coin
		vhs_DataArbeit.root.money = GetMoney( success );
		vhs_DataArbeit.root.gachapoint = GetGachapoint( success );
		
		//ドロップアイテム
		vhs_DataArbeit.root.items = new System.Collections.Generic.List<parttimejob_result_item_t>();
		
		//演出ID
		vhs_DataArbeit.root.eventid = "cc" + _data.gimmick_id;
		
		//成功(AとBの判定)
		vhs_DataArbeit.root.success = success;
		
		vhs_DataArbeit.root.eventmoney = GetEventMoney();
		
		vhs_DataArbeit.root.bonuslessonid = GetBonusLessonId( success );
		
		//留学中チュートレはレッスンスペシャルボーナスをカット
		switch( vhs_Controller.root.tutorialController.GetPhase() )
		{
			case 11:
			case 12:
			case 3:
				vhs_DataArbeit.root.bonuslessonid = 0;
				break;
			
			//おべんきょチュートレ用
			case 16:
				vhs_DataArbeit.root.bonuslessonid = 903;
				break;
		}
		

		// GetRewardItem reads _aribeitResult whatever the tutorial state, so a server result must
		// already be stored.
		System.Collections.Generic.List<parttimejob_result_item_t> item = GetRewardItem( success );
		for( int i=0; i<item.Count; i++ ) vhs_DataArbeit.root.items.Add( item[ i ] );


		//変動ステータス
		System.Collections.Generic.List<AlignmentData> alignmentDatas = GetChangeParamList();
		vhs_DataArbeit.root.alignments = alignmentDatas;
		
		vhs_DataArbeit.root.abilitydata = GetAbility();
	}

	/// <summary>
	/// アルバイト結果の返り
	/// </summary>
	/// <param name="result"></param>
	private void OnNetworkResult( string result )
	{
		//成功時のみ通過し、失敗の時は何もしない
		if( result != "rc_normal" )
		{
			// On failure, the auto update and menu state locked by DoArbeit are restored and the
			// dialog stays open.
			vhs_Controller.root.mainStatus.StartAutoUpdate( 1f );
			vhs_Controller.root.mainStatus.ReleaseMainMenuDisabled();
			return;
		}
		
		_aribeitResult = vhs_DataPool.root.GetArbeitResult();
		
		//ストレス大爆発の処理
		if( _aribeitResult.is_burst == 1 )
		{
			// On a stress burst, the dialog closes and the stress-down event runs instead of the
			// reward flow, then the map screen opens.
			vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_ARBEIT_DETAIL );//ダイアログを閉じる

			vhs_EventController.root.UpdateStressDown();

			vhs_Controller.root.mainStatus.ReleaseMainMenuDisabled();
			vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_MAP );
			
			return;
		}

		vhs_LocalNotification.SendLocalNotificationApRecovery();
		// Must come after _aribeitResult is set above, because the getters read it outside the
		// tutorial.
		UpdateInfomation();
		SetNextScreen();
	}
	
	/// <summary>
	/// 画面遷移
	/// </summary>
	private void SetNextScreen()
	{
		// ap holds a negative amount from GetConsumeAp, e.g. -20 for a job costing 20.
		vhs_Controller.root.mainStatus.UpdateAp( vhs_DataArbeit.root.ap );
		
		//演出画面の設定
		vhs_DataEventPlayer.root.type = vhs_ScreenEventPlayer.TYPE.ARBEIT;
		
		//演出画面へ移行
		vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_EVENTPLAYER );
	}
	
	/// <summary>
	/// TAPを追加して行動を再開する処理
	/// </summary>
	/// <param name="buttonname"></param>
	public void OnApShortage( string buttonname )
	{
		switch( buttonname )
		{
			case "Button_Cancel": break;
			case "Button_Ok":
				// Button_Ok sets both the stored AP and the status display to 100; either button
				// closes the common dialog.
				vhs_DataPool.root.ap = 100;
				vhs_Controller.root.mainStatus.UpdateAp( 100 );
				break;
		}
		
		vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON );
	}
	
	/// <summary>
	/// アルバイト名取得
	/// </summary>
	/// <returns></returns>
	private string GetArbeitName()
	{
		//チュートリアルマネージャーを確認する
		if( vhs_Controller.root.tutorialController.CheckTutorial() ) return _data.parttime;
		
		return _aribeitResult.parttimejob_found.parttime;
	}
	
	/// <summary>
	/// 消費AP取得
	/// </summary>
	/// <returns></returns>
	private int GetConsumeAp()
	{
		//チュートリアルマネージャーを確認する
		if( vhs_Controller.root.tutorialController.CheckTutorial() ) return -_data.consume_ap;
		
		// Returned negated so the result can be passed on as a change to AP.
		return -_aribeitResult.parttimejob_found.consume_ap;
	}

	/// <summary>
	/// ストレスのチェック
	/// </summary>
	private void CheckStress()
	{
		vhs_DataCommon.root.stressCheck = true;

		// Maps stress 30 to 100 onto a 0–100 rate and clamps outside that, e.g. stress 65 gives
		// 100*35/70 = 50, and stress 20 gives 0.
		int rate = (int)( 100 * ( vhs_DataPool.root.GetMusumeStressNow() - 30 ) / 70f );
		if( rate < 0 ) rate = 0;
		if( 100 < rate ) rate = 100;
		
		vhs_DataCommon.root.stressCheckRate = rate;
	}

	/// <summary>
	/// 成功判定を取得する
	/// </summary>
	/// <returns>
	/// EVENT_SUCCESS の値
	/// </returns>
	private int GetSuccess()
	{
		int success = ( int )EVENT_SUCCESS.FAIL;

		//チュートリアルマネージャーを確認する
		if( vhs_Controller.root.tutorialController.CheckTutorial() )
		{
			int num = 0;
			int param = 0;
			for( int i=0; i<2; i++ )//データからアルバイト要求値を持ってくる
			{
				if( _data.desired == null ) break;
				
				// desired params are 1-based; a param of 0 gives index -1 and that entry is
				// skipped.
				int index = _data.desired[ i ].param - 1;

				if( index < 0 ) continue;
				
				num += _data.desired[ i ].num;
				param += vhs_DataPool.root.GetParam( index );//ユーザーデータからパラメーター値を取り出す
			}
			
			int random = -1;
			// Succeeds when the summed user params reach the summed requirements; Random.Range(0,
			// 100) returns 0–99, so values 0–9 (10 of 100) become a great success.
			if( param >= num ) //成功
			{
				success = ( int )EVENT_SUCCESS.SUCCESS;
				random = UnityEngine.Random.Range(0, 100);
				if( random < _MAX_ITEM_SLOT_NUM ) success = ( int )EVENT_SUCCESS.GREAT;//大成功
			}
			Debug.Log( "SUCCESS:" + success + " musumeparam:" + param + "checkparam:" + num + " Random:" + random );
			return success;
		}

		// Outside the tutorial, the rank from the server decides the outcome.
		success = _aribeitResult.rank;
		
		return success;
	}

	/// <summary>
	/// 発生したストレス値
	/// </summary>
	/// <returns></returns>
	private int GetStress()
	{
		if( vhs_Controller.root.tutorialController.CheckTutorial() )
		{
			if (_data.change == null) return 0;
			
			int stressLength = _data.change.Length;
			
			for (int i = 0; i < stressLength; i++)
			{
				if (_data.change[i] == null) continue;
				
				// Returns the first matching stress entry, so any later duplicates are ignored.
				if( _data.change[ i ].param == _PARAM_STRESS_ID ) return _data.change[ i ].num;
			}
			
			return 0;
		}
		
		// Same search as above, but over the job data the server returned.
		if (_aribeitResult.parttimejob_found.change == null) return 0;
		
		int length = _aribeitResult.parttimejob_found.change.Length;
		
		for (int i = 0; i < length; i++)
		{
			if (_aribeitResult.parttimejob_found.change[i] == null) continue;
			
			if( _aribeitResult.parttimejob_found.change[ i ].param == _PARAM_STRESS_ID ) return _aribeitResult.parttimejob_found.change[ i ].num;
		}

		return 0;
	}

	/// <summary>
	/// お小遣い取得
	/// </summary>
	/// <returns></returns>
	private int GetMoney( int success )
	{
		int money = 0;
		
		//チュートリアルマネージャーを確認する
		if( vhs_Controller.root.tutorialController.CheckTutorial() )
		{
			// The tutorial pays a wage only when the reward for this success rank is dollars;
			// success indexes bysucceed directly as 0, 1 or 2.
			if( _data.bysucceed[ success ].item != ( int )vhs_ItemSet.ITEMS.DOLLAR ) return 0;

			//ダブルボーナス判定
			int d = vhs_DataPool.root.GetArbeitBonusMoney( _data.bysucceed[ success ].num, _bonus );
			int l = vhs_DataPool.root.GetLevelBonustMoney( _data.bysucceed[ success ].num, _level );
			int ld = vhs_DataPool.root.GetArbeitBonusMoney( l, _bonus );
			
			money  = d + ld;
			
			return money;
		}
		
		//施設レベル分のボーナスを反映してあるかもしれない
		for( int i=0; i<_aribeitResult.item.Length; i++ )
		{
			parttimejob_result_item_t data = _aribeitResult.item[ i ];
			
			if( data.item == ( int )vhs_ItemSet.ITEMS.DOLLAR ) 
			{
				money  = data.num;
				break;
			}
		}
		
		return money;
	}
	
	/// <summary>
	/// ガチャポ取得
	/// </summary>
	/// <param name="success"></param>
	/// <returns></returns>
	private int GetGachapoint( int success )
	{
		int gachapoint = 0;
		
		//チュートリアルマネージャーを確認する
		if( vhs_Controller.root.tutorialController.CheckTutorial() )
		{
			// The tutorial gives gacha points only when the reward for this rank is dream coins.
			if( _data.bysucceed[ success ].item == ( int )vhs_ItemSet.ITEMS.DREAM_COIN ) gachapoint = _data.bysucceed[ success ].num;
			
			return gachapoint;
		}
		
		for( int i=0; i<_aribeitResult.item.Length; i++ )
		{
			parttimejob_result_item_t data = _aribeitResult.item[ i ];
			
			if( data.item == ( int )vhs_ItemSet.ITEMS.DREAM_COIN )
			{
				gachapoint = data.num;
				break;
			}
		}
		
		return gachapoint;
	}
	
	/// <summary>
	/// 勉強会ボーナスIDの取得
	/// </summary>
	/// <param name="success"></param>
	/// <returns></returns>
	private int GetBonusLessonId( int success )
	{
		int bonuslessonid = 0;
		
		//チュートリアルマネージャーを確認する
		if( vhs_Controller.root.tutorialController.CheckTutorial() )
		{
			// When a lesson bonus id is already stored, the tutorial roll is skipped and returns
			// 0.
			if( vhs_DataArbeit.root.bonuslessonid != 0 ) return 0;
			
			if( _data.splesson == null ) return 0;
			
			// Random.Range(0, 10000) returns 0–9999 and the comparison is <=, so a permyriad of
			// 500 succeeds on 501 of 10000 values.
			int random = UnityEngine.Random.Range(0, 10000);
			if( random <= _data.splesson[ success ].permyriad ) bonuslessonid = _data.splesson_id;
			
			return bonuslessonid;
		}
		
		//本体側のボーナスIDはSPECIAL_BONUS_TYPE_LESSONタイプ=「アルバイト」経由なので無条件にワールドに渡す
		bonuslessonid = _aribeitResult.splesson_id;
	
		return bonuslessonid;
	}

	/// <summary>
	/// ドロップアイテムを取得
	/// </summary>
	/// <param name="success"></param>
	/// <returns></returns>
	private System.Collections.Generic.List<parttimejob_result_item_t> GetRewardItem( int success )
	{
		// Keeps every server item that is not a dollar, dream coin, event point or an empty id.
		System.Collections.Generic.List<parttimejob_result_item_t> items = new System.Collections.Generic.List<parttimejob_result_item_t>();

		//施設レベル分のボーナスを反映してあるかもしれない
		for( int i=0; i<_aribeitResult.item.Length; i++ )
		{
			parttimejob_result_item_t data = _aribeitResult.item[ i ];
			
			if( data.item == ( int )vhs_ItemSet.ITEMS.DOLLAR ) continue;
			if( data.item == ( int )vhs_ItemSet.ITEMS.DREAM_COIN ) continue;
			if( data.item == ( int )vhs_ItemSet.ITEMS.EVENT ) continue;
			if( data.item == 0 ) continue;

			items.Add( data );
		}
		
		return items;
	}
	
	/// <summary>
	/// 変動ステータスを取得
	/// </summary>
	/// <returns></returns>
	private System.Collections.Generic.List<AlignmentData> GetChangeParamList()
	{
		System.Collections.Generic.List<AlignmentData> items = new System.Collections.Generic.List<AlignmentData>();
		
		//チュートリアルマネージャーを確認する
		if( vhs_Controller.root.tutorialController.CheckTutorial() )
		{
			for( int i=0; i<_data.change.Length; i++ )
			{
				int param = _data.change[ i ].param;
				int num = _data.change[ i ].num;
				// Only params 1001 and 1004 are kept, as in the display filter in CreateScreen.
				if( param == 1001 ) items.Add( new AlignmentData( param, num ) );
				if( param == 1004 ) items.Add( new AlignmentData( param, num ) );
			}

			return items;
		}
		
		for( int i=0; i<_aribeitResult.parttimejob_found.change.Length; i++ )
		{
			int param = _aribeitResult.parttimejob_found.change[ i ].param;
			int num = _aribeitResult.parttimejob_found.change[ i ].num;
			if( param == 1001 ) items.Add( new AlignmentData( param, num ) );
			if( param == 1004 ) items.Add( new AlignmentData( param, num ) );
		}
		
		return items;
	}
	
	//特性情報の取得
	private staticdata.battleability GetAbility()
	{
		staticdata.battleability data = null;
		
		//チュートリアルマネージャーを確認する
		if( vhs_Controller.root.tutorialController.CheckTutorial() ) return data;
		
		if( _aribeitResult.parttimejob_ability == null ) return data;
		if( _aribeitResult.parttimejob_ability.Length == 0 ) return data;
		
		// Only the first ability entry is used; null is returned in the tutorial or when the list
		// is missing or empty.
		int abilityid = _aribeitResult.parttimejob_ability[ 0 ].ability_id;
		data = vhs_DataPool.root.GetSDBattleAbilithID( abilityid );
		
		return data;
	}

	/// <summary>
	/// キャラ変動のデータを設定
	/// </summary>
	/// <param name="index"></param>
	/// <param name="id"></param>
	/// <param name="num"></param>
	private void SetCharacteristic(int index, int id, int num)
	{
		// Other ids keep the default index 1; a num of exactly 0 counts as positive.
		int id_num = 1;
		if( id == 1001 )
		{
			id_num = 1;
			if( num < 0 ) id_num = 0;
		}
		if( id == 1004 )
		{
			id_num = 3;
			if( num < 0 ) id_num = 2;
		}
		
		_goCharacteristicIcon[ index ].SetActive( true );
		_goCharacteristicIcon[ index ].GetComponent<UISprite>().spriteName = _NAME_CHARACTERISTIC_ICON_SPRITE[ id_num ];
		
		//変動ステータスは絶対値で表示
		int n = num;
		// The sign is carried by the icon, so -5 is shown as "+5".
		if( n < 0 ) n *= -1;
		_numCharacteristicPoint[ index ].UpdateNumber( "+" + n, vhs_Number.NumberColor.BASECOLOR );
	}
	
	/// <summary>
	/// イベントポイント取得
	/// </summary>
	/// <returns></returns>
	private int GetEventMoney()
	{
		int money = 0;
		
		
		// Adds up every event item entry, e.g. entries of 10 and 5 give 15.
		for( int i=0; i<_aribeitResult.item.Length; i++ )
		{
			if (_aribeitResult.item[i].item == (int)vhs_ItemSet.ITEMS.EVENT) money += _aribeitResult.item[i].num;
		}
		
		return money;
	}
}
