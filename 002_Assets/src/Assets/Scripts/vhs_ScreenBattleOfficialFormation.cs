/*
 * Builds the formation screen for an official festival battle: five slot plates in a row, of which
 * the first theme_type plates are active and the last active one is the leader, filled from the
 * event's formation data. Plate index i maps to formation index i + 1, except the last active
 * plate, which maps to formation index 0. Button handlers change screens, open a reset dialog, or
 * send a network request (matching, recommended members, recommended equipment, equipment reset).
 * Each reply comes back through OnNetworkResult, which reads _requestType to decide what to
 * refresh. Recommendations pick greedily from candidate lists sorted by the Compare* comparers.
 */
using UnityEngine;
using System.Collections.Generic;

/*---------------------------------------------------------*/
/* 大会戦編成画面 */
/*---------------------------------------------------------*/
public class vhs_ScreenBattleOfficialFormation : vhs_ScreenTweenActionBase
{
	const string _ITEM_LABEL = "Item_";
	const string _ITEM_PASS = "Camera/Anchor/Panel_Plate";
	public GameObject _prefabSlot;
	GameObject[] _button;
	/// <summary>
	/// Horizontal spacing between plates; plate i sits at x = 120 * i, so the five plates land at
	/// 0, 120, 240, 360 and 480.
	/// </summary>
	const float _BUTTON_OFFSET = 120.0f;
	/// <summary>
	/// Request kinds stored in _requestType just before each network call, so the single shared
	/// OnNetworkResult callback knows which reply it is handling.
	/// </summary>
	const int _REQUEST_TYPE_MATCHING = 0;
	const int _REQUEST_TYPE_EDIT_RECOMMEND = 1;
	const int _REQUEST_TYPE_EQUIP_RECOMMEND = 2;
	const int _REQUEST_TYPE_RESET_EQUIP = 3;
	staticdata.eventtheme _eventdata;
	staticdata.eventthemeslot _slotdata;
	/// <summary>
	/// Number of plates always created; only the first _slotnum of them are active.
	/// </summary>
	const int _FORM_MAX = 5;
	int _day;
	GameObject _goDayTitleLabel;
	GameObject _goAudienceBonusText;
	vhs_BattleSlotPlate[] _slotList;
	int _requestType;
	/// <summary>
	/// Count of active slots, taken from the theme's theme_type; it also fixes which plate is the
	/// leader, plate _slotnum - 1.
	/// </summary>
	int _slotnum;
	/// <summary>
	/// Display mode toggled between 0 and 1 by Button_Change and pushed to every plate.
	/// </summary>
	int _buttonType;

	public override void CreateScreen()
	{
		// Copies the latest formation reply into the shared battle data first, so UpdateItems
		// below reads the current slots.
		vhs_DataBattleOfficial.root.eventFormation = DATAPOOL.root.event_formation_param;

		_eventdata = vhs_DataBattleOfficial.root.data;
		_slotdata = vhs_DataBattleOfficial.root.slotdata;
		_day = vhs_DataBattleOfficial.root.day;

		_goDayTitleLabel = transform.Find( "Camera/Anchor/Panel_Label/Label_Title_Day" ).gameObject;
		UpdateTitle( _eventdata.theme_name, _day );

		_goAudienceBonusText = transform.Find( "Camera/Anchor/Panel_Label/Label_Audience" ).gameObject;
		// The audience bonus label stays hidden here; UpdateBonusText only rewrites its text.
		_goAudienceBonusText.SetActive( false );
		UpdateBonusText( vhs_DataBattleOfficial.root.eventEnumResult.cheer_battlebonus );

		_buttonType = 0;

		_slotnum = _eventdata.theme_type;
		_slotList = new vhs_BattleSlotPlate[_FORM_MAX];
		GameObject parent = transform.Find( _ITEM_PASS ).gameObject;

		_button = new GameObject[_FORM_MAX];
		for( int i=0; i<_button.Length; i++ )
		{
			_button[i] = NGUITools.AddChild( parent, _prefabSlot );	// ファイル直参照になる
			Vector3 fixpos = _button[i].transform.localPosition;
			_button[i].transform.localPosition = new Vector3( _BUTTON_OFFSET * (float)i, 0.0f, 0.0f );
			// Names run Item_00 to Item_04; ButtonClicked parses the digits after Item_ back into
			// the plate index.
			_button[i].name = _ITEM_LABEL + i.ToString( "D2" );
		}

		// Example with _slotnum 3: plates 0 and 1 map to formation 1 and 2 and get their compare
		// types, plate 2 maps to formation 0 and becomes leader, and plates 3 and 4 stay benched
		// with buttons disabled.
		for( int i=0; i<_button.Length; i++ )
		{
			int slotNo = i + 1;
			if ( (i + 1) == _slotnum ) {
				slotNo = 0;
			}

			_slotList[i] = _button[i].GetComponent< vhs_BattleSlotPlate >();
			_slotList[i].initialization() ;
			_slotList[i].SetPlayerType( vhs_JobImage.PLAYER_TYPE.PLAYER );
			_slotList[i].SetSlotNumber( i );
			_slotList[i].SetBench( true );
			if ( i < _slotnum ) {
				_slotList[i].SetBench( false );
				// compare_param is read by plate index, so it needs at least _slotnum entries.
				_slotList[i].SetCompareType( _slotdata.compare_param[i] );
			}

			_slotList[i].SetLeader( false );
			if ( slotNo == 0 ) {
				_slotList[i].SetLeader( true );
			}
			_slotList[i].SetButtonType( _buttonType );
			if ( _slotnum <= i ) {
				_slotList[i].SetButtonEnabled( false );
				continue;
			}

		}

		// Runs only after every plate is initialized, since it writes into _slotList.
		UpdateItems();

		base.CreateScreen();
	}

	public override void OnOpenScreen()
	{
		base.OnOpenScreen();
	}

	/// <summary>
	/// Refreshes only the active plates from vhs_DataBattleOfficial; it is also called after each
	/// formation-changing network reply.
	/// </summary>
	void UpdateItems()
	{
		for( int i = 0; i < _slotnum; i++ )
		{
			int slotNo = i + 1;
			if ( (i + 1) == _slotnum ) {
				slotNo = 0;
			}
			if ( _slotnum < (i+1) ) {
				slotNo --;
			}

			Debug.Log("index = " + slotNo);

			bool equipSpecial = false;
			string musumeName = string.Empty;
			string jobName = string.Empty;

			// slotNo is a formation index here, mapped from plate i the same way as in
			// CreateScreen.
			int jobId = vhs_DataBattleOfficial.root.GetPlayerSetJobIdByIndex(slotNo);
			string musumeUniqueId = vhs_DataBattleOfficial.root.GetPlayerSetMusumeUidByIndex(slotNo);
			// A job id of 0 marks an empty slot and is replaced by the vacancy NPC's job, which
			// gets no equip button.
			if ( jobId == 0 ) {
				jobId = vhs_DataBattleOfficial.root.eventEnumResult.vacancy_npc.jobid;
			}
			if ( jobId != vhs_DataBattleOfficial.root.eventEnumResult.vacancy_npc.jobid ) {
				_slotList[i].SetEquipButton( i );
			}

			staticdata.job jobData = vhs_DataPool.root.GetJobFromID( jobId );
			jobName = jobData.jobname;
			// The shown musume name falls back to the job name when no musume matches the unique
			// id.
			musumeName = jobName;

			musume_t musumeData = vhs_DataPool.root.GetJobMusume( musumeUniqueId );
			if (musumeData != null) {
				musumeName = musumeData.name;
			}

			formation_param_t slotData = vhs_DataBattleOfficial.root.GetCheerFormationParam( slotNo );
			// Without formation params the plate keeps only what was set above and skips params,
			// icon, special mark and names.
			if ( slotData == null ) {
				continue;
			}

			_slotList[i].SetParam( slotData.param );
			_slotList[i].SetJobIcon( jobData.form_gra );

			equipSpecial = false;
			// Marks the plate special as soon as any equipped costume is a festival special for
			// this event; an empty costume list leaves it false.
			avatar_costume_t[] musumeCostumeList = vhs_DataEquip.root.GetMusumeEquipParams( slotData.musume_unique );
			for( int j = 0; j < musumeCostumeList.Length; j++ )
			{
				equipSpecial = vhs_DataPool.root.CheckSpecialEquipForFestival( musumeCostumeList[j].item_id, _eventdata.ID );
				if (equipSpecial == true) {
					break;
				}
			}
				
			_slotList[i].SetSpecialIcon( equipSpecial );
			_slotList[i].SetName( new string[2] { jobName,  musumeName } );

			_slotList[i].SetButtonType( _buttonType );
		}
	}

	/// <summary>
	/// Routes clicks by button name; anything not matched by a fixed case is treated as an equip
	/// button or a plate.
	/// </summary>
	public void ButtonClicked( string btnname )
	{
		switch( btnname )
		{
			case "Button_Back":
				vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_BATTLE_OFFICIAL_TOP );
				break;

			case "Button_Next":
				// The matching reply is handled by OnNetworkResult, which stores the result and
				// moves on to contender selection.
				_requestType = _REQUEST_TYPE_MATCHING;
				vhs_Controller.root.networkController.GetFestivalMatching( _eventdata.ID, OnNetworkResult );
				break;

			case "Button_EditRecommend":
				SetRecommendMusumeEdit();
				break;

			case "Button_EquipRecommend":
				SetRecommendEquip();
				break;

			case "Button_EquipReset":
				// Opens a confirm dialog; OnEquipReset receives the chosen button.
				vhs_DataDialogCommon.SetCommonParam(
					vhs_DataDialogCommon.COMMON_ID.BATTLEEVENT_RESET_EQUIP, null
				);
				vhs_Controller.root.dialogController.SetDialog(
					vhs_DialogController.DIALOG_ID.DIALOG_COMMON, this.OnEquipReset
				);
				break;

			case "Button_Change":
				_buttonType = _buttonType == 1 ? 0 : 1;
				for( int i = 0; i < _button.Length; i++ )
				{
					_slotList[i].SetButtonType( _buttonType );
				}
				break;

			default:
				int slotNo = 0;
				bool isEquipButton = false;

				// Equip buttons have to be caught before the Item_ parse below, which would throw
				// on a name such as Button_Equip_2.
				if ( 0 <= btnname.IndexOf("Button_Equip_") ) {
					isEquipButton = true;
				}

				if ( isEquipButton ) {
					// The suffix is the plate index; as in UpdateItems, adding 1 gives the
					// formation index, and the leader plate maps to 0.
					slotNo = ( int.Parse( btnname.Substring( "Button_Equip_".Length ) ) + 1 );
					if ( slotNo == _slotnum ) {
						slotNo = 0;
					}

					// Stores the target and return screen ids plus the selected musume and its job
					// in vhs_DataCharacter before switching screens.
					vhs_DataCharacter.root._jobdetailScreen = vhs_ScreenController.SCREEN_ID.SCREEN_STATUS_JOB_MUSUME;
					vhs_DataCharacter.root._jobdetailBack = vhs_ScreenController.SCREEN_ID.SCREEN_BATTLE_OFFICIAL_FORMATION;

					formation_param_t slotData = vhs_DataBattleOfficial.root.GetCheerFormationParam( slotNo );
					musume_t musumeData	= vhs_DataPool.root.GetJobMusume( slotData.musume_unique );
					staticdata.job job	= vhs_DataPool.root.GetJobFromID( musumeData.job_id );
					vhs_DataCharacter.root._musume		= musumeData;
					vhs_DataCharacter.root._musumejob	= job;
					vhs_DataCharacter.root._playername	= string.Empty;
					vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_STATUS_JOB_MUSUME );
					break;
				}

				// Example: Item_01 with _slotnum 2 gives 1 + 1 = 2, which equals _slotnum, so the
				// leader's formation index 0 is selected.
				slotNo = ( int.Parse( btnname.Substring(_ITEM_LABEL.Length) ) + 1 );
				if ( slotNo == _slotnum ) {
					slotNo = 0;
				}

				vhs_DataFormation.root.selectindex = slotNo;
				vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_FORMATIONJOBLIST );
				break;
		}
	}

	public void ButtonLongPressed( string btnname )
	{
		Debug.Log( btnname );
		int index = int.Parse( btnname.Substring( _ITEM_LABEL.Length ) );
		Debug.Log("ButtonLongPressed bttnname = " + btnname);
	}

	public void OnEquipReset( string buttonname )
	{
		// The dialog is released for either answer; only Button_Ok triggers the reset request.
		vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON );

		switch( buttonname )
		{
			case "Button_Cancel":
				break;

			case "Button_Ok":
				ResetEquip();
				break;
		}
	}

	/// <summary>
	/// Shared callback for every request this screen sends; the _requestType set by the caller
	/// picks the branch.
	/// </summary>
	void OnNetworkResult( string result )
	{
		//デコードとエラーチェック
		if( CheckNetworkError( result, null ) != false ) return;

		switch( _requestType )
		{
			case _REQUEST_TYPE_MATCHING:
				vhs_DataBattleOfficial.root.eventMatching = DATAPOOL.root.matchingevent_result.battle_matching_info;
				vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_BATTLE_OFFICIAL_SELECT_CONTENDER );
				break;
			case _REQUEST_TYPE_EDIT_RECOMMEND:
				// Both recommendation replies and the reset reply refresh the stored formation and
				// the plates; only the recommendation replies also show a confirmation dialog.
				vhs_DataBattleOfficial.root.eventFormation = DATAPOOL.root.event_formation_param;
				UpdateItems();
				vhs_DataDialogCommon.SetCommonParam( vhs_DataDialogCommon.COMMON_ID.BATTLEEVENT_RECOMMEND_EDIT, null );
				vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON, null );
				break;
			case _REQUEST_TYPE_EQUIP_RECOMMEND:
				vhs_DataBattleOfficial.root.eventFormation = DATAPOOL.root.event_formation_param;
				UpdateItems();
				vhs_DataDialogCommon.SetCommonParam( vhs_DataDialogCommon.COMMON_ID.BATTLEEVENT_RECOMMEND_EQUIP, null );
				vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON, null );
				break;
			case _REQUEST_TYPE_RESET_EQUIP:
				vhs_DataBattleOfficial.root.eventFormation = DATAPOOL.root.event_formation_param;
				UpdateItems();
				break;
		}
	}

	void UpdateTitle( string title, int day )
	{
		UILabel l = _goDayTitleLabel.GetComponent< UILabel >();
		string text = l.text;
		// Replaces the %TITLE% and %DAY% placeholders in the label's current text, so later calls
		// find no placeholders left.
		text = text.Replace( "%TITLE%", title );
		text = text.Replace( "%DAY%", "" + day );
		l.text = text;
	}

	void UpdateSlotInfo( string title, int day )
	{
		UILabel l = _goDayTitleLabel.GetComponent< UILabel >();
		string text = l.text;
		text = text.Replace( "%TITLE%", title );
		text = text.Replace( "%DAY%", "" + day );
		l.text = text;
	}

	void UpdateBonusText( int bonus )
	{
		// A zero bonus leaves the placeholder text untouched.
		if ( bonus == 0 ) {
			return;
		}

		// Turns a percentage bonus into a multiplier: a bonus of 20 gives (100 + 20) / 100 = 1.2.
		float value = (100.0f + bonus) / 100.0f;
		UILabel l = _goAudienceBonusText.GetComponent< UILabel >();
		string text = l.text;
		text = text.Replace( "%BONUS_POINT%", "" + value );
		l.text = text;
	}
		
	/// <summary>
	/// Picks the best owned musume per active slot in slot-priority order and sends the whole
	/// formation.
	/// </summary>
	void SetRecommendMusumeEdit()
	{
		musume_t[] jobList = vhs_DataPool.root.GetJobList();

		// Indexed by formation index; slots with no pick stay null.
		string[] setList = new string[5];

		List< int> sortCompareParamIndexList = GetSortCompareParamIndexList( _slotdata.compare_param, _slotnum );

		List< musume_t> recommendMusumeList = new List<musume_t>();
		for( int i = 0; i < jobList.Length; i++ )
		{
			recommendMusumeList.Add( jobList[i] );
		}
		for( int i = 0; i < sortCompareParamIndexList.Count; i++ )
		{
			if ( recommendMusumeList.Count == 0 ) {
				break;
			}
			if ( _slotnum <= i ) {
				break;
			}

			int compareType = _slotdata.compare_param[sortCompareParamIndexList[i]];
			// compare_param gives the stat to rank by; -1 ranks by the sum of all stats.
			musume_t recommendMusumeInfo = GetRecommendMusume( recommendMusumeList, compareType );
			if ( recommendMusumeInfo == null ) {
				continue;
			}

			int slot = sortCompareParamIndexList[i] + 1;
			if ( slot == _slotnum ) {
				slot = 0;
			}
			setList[slot] = recommendMusumeInfo.musume_unique;

			// Removing the pick keeps one musume from filling two slots.
			recommendMusumeList.Remove( recommendMusumeInfo );
		}

		_requestType = _REQUEST_TYPE_EDIT_RECOMMEND;
		vhs_Controller.root.networkController.SetFormation( setList, OnNetworkResult );
	}

	/// <summary>
	/// Builds one 30-entry equip list, six entries per formation slot, and sends it with the
	/// current formation.
	/// </summary>
	void SetRecommendEquip()
	{
		costume_t[] costumeList = vhs_DataPool.root.GetEquipParams();
		musume_t[] jobList = vhs_DataPool.root.GetJobList();
		string[] formationList = vhs_DataPool.root.GetFormation();

		string[] recommendListType1 = GetRecommendEquipListFromType(1);
		string[] recommendListType2 = GetRecommendEquipListFromType(2);
		string[] recommendListType3 = GetRecommendEquipListFromType(3);

		string[] setList = new string[5*6];
		for( int i = 0; i < setList.Length; i++ )
		{
			setList[i] = string.Empty;

			// Example: i = 13 gives slot 2, position 1, so it holds the type 2 pick for formation
			// slot 2; positions 3 to 5 stay empty.
			int slot = i / 6;
			int slotIndex = i % 6;
			if ( slotIndex == 0 ) {
				setList[i] = recommendListType1[slot];
			}
			if ( slotIndex == 1 ) {
				setList[i] = recommendListType2[slot];
			}
			if ( slotIndex == 2 ) {
				setList[i] = recommendListType3[slot];
			}
		}

		_requestType = _REQUEST_TYPE_EQUIP_RECOMMEND;
		vhs_Controller.root.networkController.UpdateEquips( formationList, setList, OnNetworkResult );
	}

	/// <summary>
	/// Returns, per formation index, the costume of the given equip type: the one the slot's musume
	/// already wears, or else the best unassigned costume for that slot's compare stat.
	/// </summary>
	string[/* index */] GetRecommendEquipListFromType( int equipType )
	{
		costume_t[] costumeList = vhs_DataPool.root.GetEquipParams();
		string[] formationList = vhs_DataPool.root.GetFormation();

		string[] setList = new string[5] {
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
		};

		for( int i = 0; i < setList.Length; i++ )
		{
			// Empty formation slots, null or empty string, keep an empty entry.
			if ( formationList[i] == null ) {
				continue;
			}
			if ( formationList[i] == string.Empty ) {
				continue;
			}

			// equipType is 1-based here but passed on 0-based.
			costume_t c = vhs_DataPool.root.GetEquipForMusume( (equipType - 1), formationList[i] );
			if ( c == null ) {
				continue;
			}

			setList[i] = c.costume_unique;
		}

		List< int> sortCompareParamIndexList = GetSortCompareParamIndexList( _slotdata.compare_param, _slotnum );

		//装備リスト作成
		List< costume_t/* index */> recommendEquipList = new List<costume_t>();
		for( int i = 0; i < costumeList.Length; i++ )
		{
			staticdata.equip equipData = vhs_DataEquip.root.GetEquipDataFromID( costumeList[i].item_id );
			if ( equipData.equiptype != equipType ) {
				continue;
			}
			// Only costumes not worn by any musume go into the pool.
			if ( costumeList[i].musume_unique != null ) {
				continue;
			}
			recommendEquipList.Add( costumeList[i] );
		}
		for( int i = 0; i < sortCompareParamIndexList.Count; i++ )
		{
			if ( recommendEquipList.Count == 0 ) {
				break;
			}
			if ( _slotnum <= i ) {
				break;
			}

			// スロットが埋まっていたら次へ
			int slot = sortCompareParamIndexList[i] + 1;
			if ( slot == _slotnum ) {
				slot = 0;
			}
			// A slot that already wears this equip type keeps it.
			if ( setList[slot] != string.Empty ) {
				continue;
			}

			// そのスロットにおける指定部分が最大値
			int compareType = _slotdata.compare_param[sortCompareParamIndexList[i]];
			costume_t recommendEquipInfo = GetRecommendEquip( recommendEquipList, compareType );

			if ( recommendEquipInfo == null ) {
				continue;
			}

			setList[slot] = recommendEquipInfo.costume_unique;
			recommendEquipList.Remove( recommendEquipInfo );
		}

		return setList;
	}

	/// <summary>
	/// Orders plate indices: the leader plate (slotNum - 1) first, then plates with a set compare
	/// type (not -1), then the rest, each group by ascending index. Example: compare_param {-1, 2,
	/// 4} with slotNum 3 gives 2, then 1, then 0.
	/// </summary>
	List< int/* index */> GetSortCompareParamIndexList( int[/* index */] indexList, int slotNum )
	{
		List< int> list = new List<int>();

		// 編成者優先、指定のタイプ優先
		List< CompareSlotData> sortList = new List<CompareSlotData>();
		for( int i = 0; i < indexList.Length; i++ )
		{
			CompareSlotData data = new CompareSlotData();
			int compareType = 0;
			int leaderSlot  = 0;
			int index = 0;

			if ( indexList[i] != -1 ) {
				compareType = 1;
			}
			if ( i == (slotNum - 1) ) {
				leaderSlot = 1;
			}
			index = i;

			data.compareType = compareType;
			data.leaderSlot = leaderSlot;
			data.index = index;
			sortList.Add( data );
		}
		sortList.Sort( CompareSlot );

		for( int i = 0; i < sortList.Count; i++ )
		{
			list.Add( sortList[i].index );
		}

		return list;
	}

	/// <summary>
	/// Returns the musume ranked first by CompareRecommendMusume, or null for an empty list.
	/// </summary>
	musume_t GetRecommendMusume( List< musume_t> musumeList, int compareParam )
	{
		if ( musumeList.Count == 0 ) {
			return null;
		}

		List< CompareMusumeData> sortList = new List<CompareMusumeData>();
		for( int i = 0; i < musumeList.Count; i++ )
		{
			CompareMusumeData data = new CompareMusumeData();
			int index = 0;
			int param = 0;
			int jobGrade = 0;
			int battleAbility = 0;
			int jobStamp = 0;

			int[] sumParams = vhs_DataPool.root.GetMusumeParamsFromMusumeT( musumeList[i] );
			if ( compareParam == -1 ) {
				for( int j = 0; j < sumParams.Length; j++ )
				{
					param += sumParams[j];
				}
			} else {
				// compareParam is 1-based into the stat array.
				param = sumParams[ compareParam - 1 ];
			}

			staticdata.job job = vhs_DataPool.root.GetJobFromID( musumeList[i].job_id );
			if ( job != null ) {
				jobGrade = job.grade;
			}

			jobStamp = musumeList[i].job_stamp;

			index = i;
			data.index = index;
			data.compareParam = param;
			data.jobGrade = jobGrade;
			// battleAbility stays 0, so that tie-break never separates candidates here.
			data.battleAbility = battleAbility;
			data.jobStamp = jobStamp;

			sortList.Add( data );
		}

		// List.Sort is not stable, so fully tied candidates can come back in any order.
		sortList.Sort( CompareRecommendMusume );

		return musumeList[ sortList[0].index ];
	}

	/// <summary>
	/// Same ranking idea as GetRecommendMusume, but costumes that are festival specials for this
	/// event rank above all others.
	/// </summary>
	costume_t GetRecommendEquip( List< costume_t> equipList, int compareParam )
	{
		if ( equipList.Count == 0 ) {
			return null;
		}

		List< CompareEquipData> sortList = new List<CompareEquipData>();
		for( int i = 0; i < equipList.Count; i++ )
		{
			CompareEquipData data = new CompareEquipData();
			int index = 0;
			int special = 0;
			int param = 0;
			int equipGrade = 0;
			int battleAbility = 0;
			int equipStamp = 0;
			bool useParameter = true;

			// Stats are computed from the costume's item id and level.
			int[] sumParams = vhs_DataPool.root.CalcEquipParams( equipList[i].item_id, equipList[i].level );
			if ( compareParam == -1 ) {
				for( int j = 0; j < sumParams.Length; j++ )
				{
					param += sumParams[j];
				}
			} else {
				param = sumParams[ compareParam - 1 ];
			}

			if ( vhs_DataPool.root.CheckSpecialEquipForFestival( equipList[i].item_id, _eventdata.ID ) ) {
				special = 1;
			}

			staticdata.equip equipData = vhs_DataPool.root.GetEquipFromID( equipList[i].item_id );
			if ( equipData != null ) {
				equipGrade = equipData.grade;
			}

			equipStamp = equipList[i].stamp;

			index = i;
			data.index = index;
			data.special = special;
			data.compareParam = param;
			data.equipGrade = equipGrade;
			data.battleAbility = battleAbility;
			data.equipStamp = equipStamp;

			sortList.Add( data );
		}

		sortList.Sort( CompareRecommendEquip );

		return equipList[ sortList[0].index ];
	}

	void ResetEquip()
	{
		string[] formationList = vhs_DataPool.root.GetFormation();

		// Thirty empty entries, six per formation slot, clear every equip position.
		string[] setList = new string[5*6];
		for( int i = 0; i < setList.Length; i++ )
		{
			setList[i] = string.Empty;
		}

		_requestType = _REQUEST_TYPE_RESET_EQUIP;
		vhs_Controller.root.networkController.UpdateEquips( formationList, setList, OnNetworkResult );
	}

	/// <summary>
	/// Sorts descending: higher stat first, then job grade, battleAbility and job_stamp; returns 0
	/// only on a full tie.
	/// </summary>
	int CompareRecommendMusume( CompareMusumeData a, CompareMusumeData b )
	{
		if ( a.compareParam > b.compareParam ) {
			return -1;
		} else if ( a.compareParam < b.compareParam ) {
			return 1;
		}

		if ( a.jobGrade > b.jobGrade ) {
			return -1;
		} else if ( a.jobGrade < b.jobGrade ) {
			return 1;
		}

		if ( a.battleAbility > b.battleAbility ) {
			return -1;
		} else if ( a.battleAbility < b.battleAbility ) {
			return 1;
		}

		if ( a.jobStamp > b.jobStamp ) {
			return -1;
		} else if ( a.jobStamp < b.jobStamp ) {
			return 1;
		}

		return 0;
	}

	/// <summary>
	/// Descending order with festival specials first, then stat, grade, battleAbility and stamp.
	/// </summary>
	int CompareRecommendEquip( CompareEquipData a, CompareEquipData b )
	{
		if ( a.special > b.special ) {
			return -1;
		} else if ( a.special < b.special ) {
			return 1;
		}

		if ( a.compareParam > b.compareParam ) {
			return -1;
		} else if ( a.compareParam < b.compareParam ) {
			return 1;
		}

		if ( a.equipGrade > b.equipGrade ) {
			return -1;
		} else if ( a.equipGrade < b.equipGrade ) {
			return 1;
		}

		if ( a.battleAbility > b.battleAbility ) {
			return -1;
		} else if ( a.battleAbility < b.battleAbility ) {
			return 1;
		}

		if ( a.equipStamp > b.equipStamp ) {
			return -1;
		} else if ( a.equipStamp < b.equipStamp ) {
			return 1;
		}

		return 0;
	}

	/// <summary>
	/// Leader first, then set compare types, then lower index; each entry has its own index, so no
	/// two entries tie.
	/// </summary>
	int CompareSlot( CompareSlotData a, CompareSlotData b )
	{
		if ( a.leaderSlot > b.leaderSlot ) {
			return -1;
		} else if ( a.leaderSlot < b.leaderSlot ) {
			return 1;
		}

		if ( a.compareType > b.compareType ) {
			return -1;
		} else if ( a.compareType < b.compareType ) {
			return 1;
		}

		if ( a.index < b.index ) {
			return -1;
		} else if ( a.index > b.index ) {
			return 1;
		}

		return 0;
	}
}
