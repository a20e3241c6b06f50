/*
 * Confirmation screen before an event battle. CreateScreen adds the versus animation, writes both
 * names and levels, and builds one slot plate per theme column with its compare type and each
 * side's job icon, then centres the row and stretches the theme column to fit. Starting the battle
 * needs a nonzero count of item 1, otherwise a shortage dialog is shown. Otherwise auto update is
 * stopped and DoFestivalBattle is sent; a successful reply copies the battle result into
 * vhs_DataBattleOfficial and switches to the event player. Update steps the versus animation past
 * its init phase once the screen's tween state reaches its end.
 */
using UnityEngine;

public class vhs_ScreenBattleOfficialConfirm : vhs_ScreenTweenActionBase
{
	private const string _ITEM_LABEL = "Item_";
	private const string _ITEM_PASS = "Camera/Anchor/Panel_VersusMenu";
	private const float _BUTTON_SIZE = 112.0f;
	private const float _COLUMN_EXTENSION_SIZE = 12.0f;

	/// <summary>
	/// Indexed by theme_type - 1, so theme_type must be 1 to 5: no gap for one slot, 20 for two to
	/// four, 2 for five.
	/// </summary>
	private  static readonly float[] _BUTTON_INTERVAL = new float[]{
		0.0f,
		20.0f,
		20.0f,
		20.0f,
		2.0f,
	};

	public GameObject _prefabVersusSlot;
	public GameObject _prefabVersusAnime;
	
	private GameObject[] _button;
	/// <summary>
	/// Theme data; its ID is sent with the battle request and its theme_type bounds the result copy
	/// loop.
	/// </summary>
	private staticdata.eventtheme _data;
	private event_matching_t _matchingData;
	
	private GameObject _goVersus;
	private vhs_VersusAnimation _versusAnime;
	private vhs_VersusSlotPlate[] _versusSlotPlateList;
	
	public override void CreateScreen()
	{
		GameObject parent = transform.Find("Camera/Anchor/Panel_VersusAnime").gameObject;
		_goVersus = NGUITools.AddChild(parent, _prefabVersusAnime);
		_versusAnime = _goVersus.GetComponent<vhs_VersusAnimation>();
		_versusAnime.initialization();
		
		_data = vhs_DataBattleOfficial.root.data;
		_matchingData = vhs_DataBattleOfficial.root.selectedMatching;
		
		SetPlayerName();
		SetSchoolLevel();
		
		parent = transform.Find(_ITEM_PASS).gameObject;
		
		int theme_type = vhs_DataBattleOfficial.root.eventEnumResult.eventTheme_found.theme_type;
		// The slot count equals theme_type of the found event theme.
		_button = new GameObject[theme_type];
		_versusSlotPlateList = new vhs_VersusSlotPlate[_button.Length];

		float restLength = 0.0f;
		for(int i=0; i<_button.Length; ++i)
		{
			_button[i] = NGUITools.AddChild(parent, _prefabVersusSlot);
			Vector3 pos = _button[i].transform.localPosition;
			// Slot i is moved right by (112 + gap) * i; with theme_type 3 the step is 132, giving
			// offsets 0, 132 and 264.
			float addLength = (_BUTTON_SIZE + _BUTTON_INTERVAL[theme_type - 1]) * i;
			_button[i].transform.localPosition = new Vector3(pos.x + addLength, pos.y, pos.z);
			_button[i].name = _ITEM_LABEL + i.ToString("D2");

			_versusSlotPlateList[i] = _button[i].GetComponent<vhs_VersusSlotPlate>();
			_versusSlotPlateList[i].initialization();
			// compare_param needs at least theme_type entries.
			_versusSlotPlateList[i].SetCompareType(vhs_DataBattleOfficial.root.slotdata.compare_param[i]);

			// Slot i shows set index i + 1, except the last slot, which shows index 0 and is
			// flagged lastIndex; with theme_type 3 the slots show sets 1, 2, 0.
			bool lastIndex = false;
			int cnt = i + 1;
			if ((i + 1) == theme_type) {
				cnt = 0;
				lastIndex = true;
			}
			int job = vhs_DataBattleOfficial.root.GetPlayerSetJobIdByIndex(cnt);
			// A job id of 0 leaves that side's icon unset.
			if (job != 0) {
				// isEffective turns true if any equipped item of that member counts as special
				// equipment for this festival ID, stopping at the first match; an empty uid skips
				// the check and leaves it false.
				bool isEffective = false;
				string musumeUid = vhs_DataBattleOfficial.root.GetPlayerSetMusumeUidByIndex(cnt);
				if (musumeUid != string.Empty) {
					avatar_costume_t[] infos = vhs_DataEquip.root.GetMusumeEquipParams(musumeUid);
					for(int j=0; j<infos.Length; j++) {
						isEffective = vhs_DataPool.root.CheckSpecialEquipForFestival(infos[j].item_id, _data.ID);
						if(isEffective){ break; }
					}
				}
				// Side 0 is used for the player's icon and side 1 for the rival's, which never
				// gets the equipment flag.
				_versusSlotPlateList[i].SetJobIcon(0, job, lastIndex, isEffective);
			}
			int rivalJob = vhs_DataBattleOfficial.root.GetRivalSetJobIdByIndex(cnt);
			if (rivalJob != 0) {
				_versusSlotPlateList[i].SetJobIcon(1, rivalJob, lastIndex, false);
			}

			// After the loop this is the full row width: 264 + 112 = 376 for three slots.
			restLength = addLength + _BUTTON_SIZE;
		}

		// Shifts the row left by half its width minus one slot; for 376 that is (376 - 112) / 2 =
		// 132, putting the row's centre where the first slot's centre was.
		float moveDist = (restLength - _BUTTON_SIZE) / 2.0f;
		Vector3 parentPos = parent.transform.localPosition;
		parent.transform.localPosition = new Vector3(parentPos.x - moveDist, parentPos.y, parentPos.z);

		GameObject themeSprite = transform.Find("Camera/Anchor/Panel_Window/Sprite_ColumnTheme").gameObject;
		Vector3 nowScale = themeSprite.transform.localScale;
		// The theme column's x scale becomes row width plus 12, e.g. 388 for three slots.
		themeSprite.transform.localScale = new Vector3(restLength + _COLUMN_EXTENSION_SIZE, nowScale.y, nowScale.z);

		// The ticket cost shown on the start button is always 1.
		int ticket = 1;
		GameObject onticket = transform.Find("Camera/Anchor/Panel_Button/Button_BattleStart/Numbers_UseTicket").gameObject;
		vhs_Number number = onticket.GetComponent<vhs_Number>();
		number.UpdateNumber(ticket.ToString(), vhs_Number.NumberColor.BASECOLOR);
		
		base.CreateScreen();
	}
	
	private void SetPlayerName()
	{
		GameObject playerObj = transform.Find("Camera/Anchor/Panel_Label/Label_PlayerName").gameObject;
		UILabel label = playerObj.GetComponent<UILabel>();
		label.text = vhs_DataPool.root.GetUserName();
		
		GameObject rivalObj = transform.Find("Camera/Anchor/Panel_Label/Label_ContenderName").gameObject;
		label = rivalObj.GetComponent<UILabel>();
		label.text = _matchingData.rival_name;
	}
	
	private void SetSchoolLevel()
	{
		string str;
		
		GameObject playerObj = transform.Find("Camera/Anchor/Panel_Label/Label_PlayerSchoolLevel").gameObject;
		UILabel label = playerObj.GetComponent<UILabel>();
		str = "" + vhs_DataPool.root.GetSchoolLevel();
		label.text = str;
		
		GameObject rivalObj = transform.Find("Camera/Anchor/Panel_Label/Label_ContenderSchoolLevel").gameObject;
		label = rivalObj.GetComponent<UILabel>();
		str = "" + _matchingData.rival_level;
		label.text = str;
	}
	
	private void SetBattleResult(int index)
	{
		// param_id is stored one lower than received; the other three arrays copy user, rival and
		// result unchanged for the same column.
		vhs_DataBattleOfficial.root.battleResultParamID[index] = vhs_DataBattleOfficial.root.eventBattleResult.battle_result.result_detail[index].param_id - 1;
		vhs_DataBattleOfficial.root.battleResultMyParams[index] = vhs_DataBattleOfficial.root.eventBattleResult.battle_result.result_detail[index].user;
		vhs_DataBattleOfficial.root.battleResultRivalParams[index] = vhs_DataBattleOfficial.root.eventBattleResult.battle_result.result_detail[index].rival;
		vhs_DataBattleOfficial.root.battleResultResults[index] = vhs_DataBattleOfficial.root.eventBattleResult.battle_result.result_detail[index].result;
	}

	public void ButtonClicked(string btnname)
	{
		switch (btnname)
		{
		case "Button_Back":
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_BATTLE_OFFICIAL_SELECT_CONTENDER);
			break;
		case "Button_BattleStart":
			// A held count of 0 for item 1 opens the shortage dialog with that item's name, or an
			// empty name if the static data lookup returns null.
			if(vhs_DataPool.root.GetItemNumFromID(1) == 0){
				string itemName = string.Empty;
				staticdata.item data = vhs_DataPool.root.GetSDItemID(1);
				if(data != null){
					itemName = data.item_name;
				}

				vhs_DataDialogCommon.ReplaceTable[] replaceTable = new vhs_DataDialogCommon.ReplaceTable[] {
					new vhs_DataDialogCommon.ReplaceTable("$ITEM_NAME$", itemName),
				};
				vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.TICKET_SHORTAGE, replaceTable);
				vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON, OnTicketShortage);
			}else{
				vhs_Controller.root.mainStatus.StopAutoUpdate();
				string rivalUID = vhs_DataBattleOfficial.root.selectedMatching.rival_uid;
				vhs_Controller.root.networkController.DoFestivalBattle(_data.ID, rivalUID, OnNetworkResult);
			}
			break;
		}
	}
	
	public void OnTicketShortage(string btnname)
	{
		vhs_Controller.root.dialogController.ReleaseDialog (vhs_DialogController.DIALOG_ID.DIALOG_COMMON);
	}
	
	private void OnNetworkResult(string result)
	{
		// On failure the screen stays as it is and no result is copied.
		if (CheckNetworkError(result)) {
			return;
		}
		SetBattleResult();
		SetNextScreen();
	}
	
	private void SetNextScreen()
	{
		vhs_Controller.root.mainStatus.SetMainMenuDisabled(vhs_MainStatus.MENU.BATTLE);
		vhs_DataEventPlayer.root.type = vhs_ScreenEventPlayer.TYPE.BATTLE_EVENT;
		vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_EVENTPLAYER);
	}

	/// <summary>
	/// Stores the whole reply and its battle_result, calls InitializeResult, then copies each
	/// column's detail; the per-column writes come after initialization so they are the values left
	/// in place.
	/// </summary>
	private void SetBattleResult()
	{
		vhs_DataBattleOfficial.root.eventBattleResult = DATAPOOL.root.eventbattle_result;
		
		vhs_DataBattleOfficial.root.battleResult = vhs_DataBattleOfficial.root.eventBattleResult.battle_result;
		vhs_DataBattleOfficial.root.InitializeResult();
		
		for (int i = 0; i < _data.theme_type; ++i) {
			SetBattleResult(i);
		}
		
		// 報酬一覧
		battle_rewards_t[] arr = vhs_DataBattleOfficial.root.eventBattleResult.battle_rewards;
		vhs_DataBattleOfficial.root.battleReward = arr;
	}
	
	/// <summary>
	/// Each frame, until the animation reports finished, waits for the tween state to reach
	/// ACTION_STATE_END while the animation is still in its init phase, then asks it to move to the
	/// next phase.
	/// </summary>
	public override void Update()
	{
		base.Update();

		if(_versusAnime.isFinished){ return; }

		if(state != ACTION_STATE_END) return;
		if(_versusAnime.phase != vhs_VersusAnimation._PHASE_ANIME_INIT) return;
		
		_versusAnime.SetNextPhase();
	}
}
