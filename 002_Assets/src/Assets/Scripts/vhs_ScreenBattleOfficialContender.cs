/*
 * Sets up a pre-battle screen that compares the player's current formation with a rival lineup,
 * and resolves the battle locally when it starts. Each side shows five parameter values and a
 * disabled job icon for every filled slot. CreateScreen first copies the formation into the shared
 * vhs_DataBattleOfficial.root.matchingResult, then reads that data back to build the widgets.
 * ButtonClicked routes each button press: the change button rerolls the rival and reloads this
 * screen, and the start button scores the match, builds rewards and sends ranking points.
 * OnNetworkResult then consumes one of item 1 and opens the event player.
 */
using UnityEngine;
using System.Collections.Generic;
using staticdata;

public class vhs_ScreenBattleOfficialContender : vhs_ScreenTweenActionBase {
	/// <summary>
	/// Number of parameter widgets on each side, named Param_0i for the player and Param_1i for the
	/// rival, with i from 0 to 4.
	/// </summary>
	private const int _PARAM_MAX = 5;
	
	public string _BUTTON_LABEL;
	public int _BUTTON_VIEW_NUM;
	public GameObject _prefabButton;
	public GameObject[] _panelMenu;
	
	/// <summary>
	/// Indexed by formation slot; entries for empty slots stay null.
	/// </summary>
	private GameObject[] _button_0;
	private GameObject[] _button_1;
	private vhs_IconImage[] _icon_0;
	private vhs_IconImage[] _icon_1;
	
	/// <summary>
	/// Event theme that supplies the compared parameter indices, the reward amounts and the base
	/// ranking point.
	/// </summary>
	private eventtheme _data;
	private themebattle_t _matchingData;
	
	public override void CreateScreen() {
		// SetRival also writes matchingResult.image, with rival icons, so this call must come
		// first for the player row to read the player's own icons.
		SetFormationParam();
		_data = vhs_DataBattleOfficial.root.data;
		_matchingData = vhs_DataBattleOfficial.root.matchingResult;
		for(int i = 0; i < _PARAM_MAX; i++) {
			transform.Find("Camera/Anchor/Panel_Numbers/Param_0" + i).gameObject.GetComponent<vhs_Number>().UpdateNumber(""+_matchingData.param[i], vhs_Number.NumberColor.BASECOLOR);
		}
		int  male_side_num = _matchingData.image.Length;
		_button_0 = new GameObject[male_side_num];
		_icon_0 = new vhs_IconImage[male_side_num];
		for(int i = 0; i < male_side_num; i++) {
			// Zero marks an empty slot because SetFormationParam writes 0 for null jobs, so no
			// button is created for it.
			if( _matchingData.image[i] == 0 ){
				continue;
			}
			
			_button_0[i] = NGUITools.AddChild(_panelMenu[0], _prefabButton);
			// The suffix is side*10+slot padded to three digits, e.g. side 0 slot 2 gives "002"
			// and side 1 slot 4 gives "014".
			_button_0[i].name = _BUTTON_LABEL + ((0*10)+i).ToString("D3");
			_icon_0[i] = _button_0[i].GetComponent<vhs_IconImage>();
			_icon_0[i].Initialize(vhs_IconImage.TYPE.JOB);
			_icon_0[i].SetImage(_matchingData.image[i], 0);
			_icon_0[i].SetButtonDisabled();
		}
		
		
		for(int i = 0; i < _PARAM_MAX; i++) {
			transform.Find("Camera/Anchor/Panel_Numbers/Param_1" + i).gameObject.GetComponent<vhs_Number>().UpdateNumber(""+_matchingData.rival_param[i], vhs_Number.NumberColor.BASECOLOR);
		}
		// Filled by SetRival; null entries are empty rival slots and get no button.
		job[] rivalsjob = vhs_DataBattleOfficial.root.rivalsjob;
		int  female_side_num = rivalsjob.Length;
		_button_1 = new GameObject[female_side_num];
		_icon_1 = new vhs_IconImage[female_side_num];
		for(int i = 0; i < female_side_num; i++) {
			if( rivalsjob[i] == null ){
				continue;
			}
			
			_button_1[i] = NGUITools.AddChild(_panelMenu[1], _prefabButton);
			_button_1[i].name = _BUTTON_LABEL + ((1*10)+i).ToString("D3");
			_icon_1[i] = _button_1[i].GetComponent<vhs_IconImage>();
			_icon_1[i].Initialize(vhs_IconImage.TYPE.JOB);
			_icon_1[i].SetImage(rivalsjob[i].jobicon, 0);
			_icon_1[i].SetButtonDisabled();
		}
		

		// Fixed at one, the same single unit of item 1 that OnNetworkResult deducts after a
		// successful battle.
		int use_ticket_num = 1;
		transform.Find("Camera/Anchor/Panel_Button/Button_BattleStart/Numbers_UseTicket").gameObject.GetComponent<vhs_Number>().UpdateNumber(use_ticket_num.ToString(), vhs_Number.NumberColor.BASECOLOR);
		
		base.CreateScreen();
	}
	
	
	void SetFormationParam ()
	{
		vhs_DataFormation.FormationParam	formation	= vhs_DataPool.root.GetCurrentFormation();
		job[]								musumesjob	= formation._musumesjob;
		vhs_DataBattleOfficial.root.musumesjob = musumesjob;
		// The first five formation parameters are copied into a new array, so _musumesparam must
		// hold at least five values.
		int[] musume_param = new int[5];
		for (int cnt = 0; cnt < 5; ++cnt){
			musume_param[cnt]		= formation._musumesparam[cnt];
		}		

		int	num	= musumesjob.Length;
		int[] image = new int[num];
		for (int i = 0; i < num; ++i){
			if (musumesjob[i] == null){
				image[i] = 0;
			}else{
				image[i] = musumesjob[i].jobicon;
			}
		}	
		vhs_DataBattleOfficial.root.matchingResult.param = musume_param;
		vhs_DataBattleOfficial.root.matchingResult.image = image;
	}
	
	/// <summary>
	/// compare_param[index] picks which of the five parameters this round compares. A tie counts as
	/// a player win: if compare_param[0] is 2 and both sides have 40 in that slot, the result is 1.
	/// </summary>
	void SetBattleResult(int index)
	{
		vhs_DataBattleOfficial.root.battleResultParamID[index] = _data.compare_param[index];
		vhs_DataBattleOfficial.root.battleResultMyParams[index]  = vhs_DataPool.root.GetCurrentFormation()._musumesparam[_data.compare_param[index]];
		vhs_DataBattleOfficial.root.battleResultRivalParams[index]  = vhs_DataBattleOfficial.root.matchingResult.rival_param[_data.compare_param[index]];
		vhs_DataBattleOfficial.root.battleResultResults[index]  = 0;
		if(vhs_DataBattleOfficial.root.battleResultMyParams[index] >= vhs_DataBattleOfficial.root.matchingResult.rival_param[_data.compare_param[index]]) {
			vhs_DataBattleOfficial.root.battleResultResults[index]  = 1;
		}
	}
	
	public void ButtonClicked(string btnname)
	{
		switch( btnname ) {
		
		case "Button_Back":
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_BATTLE_OFFICIAL_TOP);
			break;
		case "Button_Edit":
			// Records the formation to edit and this screen as the return target, so the formation
			// menu comes back here.
			vhs_DataFormation.root.formationindex = vhs_DataPool.root.GetCurrentFormationIndex();
			vhs_DataCharacter.root._formationBack = vhs_ScreenController.SCREEN_ID.SCREEN_BATTLE_OFFICIAL_CONTENDER;
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_FORMATIONMENU);
			break;
		case "Button_Change":
			SetRival();
			break;
		case "Button_BattleStart":
			reward_t[] reward = null;
			
			// With no item 1 in stock, a shortage dialog opens with the item's name filled in, and
			// no battle runs.
			if( vhs_DataPool.root.GetItemNumFromID(1) == 0) {
				string item_name = string.Empty;
				item data = vhs_DataPool.root.GetSDItemID(1);
				if( data != null ) {
					item_name = data.item_name;
				}
				vhs_DataDialogCommon.ReplaceTable[] replacetables = new vhs_DataDialogCommon.ReplaceTable[]{
				 	new vhs_DataDialogCommon.ReplaceTable("$ITEM_NAME$", item_name),
				};
				vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.TICKET_SHORTAGE, replacetables);
				vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON, OnTicketShortage);
				
			}else{
				
				vhs_DataBattleOfficial.root.battleResult.tid = vhs_DataBattleOfficial.root.matchingResult.tid;
				vhs_DataBattleOfficial.root.battleResult.result = 1;
				
				int mywin = 0;
				SetBattleResult(0);
				SetBattleResult(1);
				SetBattleResult(2);

				mywin += vhs_DataBattleOfficial.root.battleResultResults[0];
				mywin += vhs_DataBattleOfficial.root.battleResultResults[1];
				mywin += vhs_DataBattleOfficial.root.battleResultResults[2];
				// Best of three: two or three round wins make the battle a win.
				if(mywin >= 2) {
					vhs_DataBattleOfficial.root.battleResult.result = 1;
				}else{
					vhs_DataBattleOfficial.root.battleResult.result = 0;
				}
				
				bool is_result = (vhs_DataBattleOfficial.root.battleResult.result == 1) ? true : false;
				
				
				//ここで報酬を計算する。
				List<reward_t> reward_list = new List<reward_t>();
				//お金
				reward_t money = new reward_t();
				// Reward IDs 999 and 998 are used here; the loop below sends 999 to the money
				// update and any other ID to the item update.
				money.item_id = 999;
				// A loss still adds both entries, each with an amount of 0.
				money.num = ( is_result == true) ? _data.money : 0;
				reward_list.Add(money);
				//装備ポイント
				reward_t equip = new reward_t();
				equip.item_id = 998;
				equip.num = ( is_result == true) ? _data.equip_point : 0;
				reward_list.Add(equip);
				
				int item_num = reward_list.Count;
				reward = new reward_t[item_num];
				for(int i = 0; i < item_num; ++i){
					int id = reward_list[i].item_id;
					int num = reward_list[i].num;
					switch(id){
						case 999:
							vhs_DataPool.root.UpdateTutorialMoney(num);
							break;
						default:
							vhs_DataPool.root.UpdateTutorialItem(id, num);
							break;
					}
					
					reward[i] = reward_list[i];
				}
				
				vhs_DataBattleOfficial.root.battleResult.reward = reward;
				
				// A loss gives point/10 with integer division, e.g. 25 becomes 2. A win gives
				// point plus the sum of the three compared player parameters divided by 30, e.g.
				// 100 + (40+50+60)/30 = 105.
				int after_point = _data.point / 10;
				if(vhs_DataBattleOfficial.root.battleResult.result == 1){
					int tot_param = 0;
					tot_param += vhs_DataBattleOfficial.root.battleResultMyParams[0];
					tot_param += vhs_DataBattleOfficial.root.battleResultMyParams[1];
					tot_param += vhs_DataBattleOfficial.root.battleResultMyParams[2];
					after_point = _data.point + (tot_param/30);
				}
				vhs_DataBattleOfficial.root.battleResult.win_point = after_point;
				
				// 9999 is sent when there is no current musume.
				int job_id = 9999;
				musume_t player = vhs_DataPool.root.GetMusume();
				if( player != null ){
					job_id = player.job_id;
				}
				
				// The ticket is not spent here; OnNetworkResult deducts it only after the server
				// reply succeeds.
				vhs_Controller.root.networkController.AddRankingPoint(vhs_DataBattleOfficial.root.matchingResult.tid, after_point, job_id, OnNetworkResult);
				
			}
			
			break;
		}

	}
	
	/// <summary>
	/// Takes NPC list 1001, or list 1 when that one is empty. It picks one entry at random, because
	/// the int overload of Random.Range excludes the upper bound, and builds the rival's icons,
	/// jobs and summed parameters from its five members.
	/// </summary>
	void SetRival ()
	{
		int npc_list_id = vhs_DataBattleOfficial.root.npc_list_id;
		List<npcList> rival_number_data = vhs_DataPool.root.GetNpcUserList(1001);
		if ( rival_number_data.Count == 0 ) {
			rival_number_data.Clear();
			rival_number_data = vhs_DataPool.root.GetNpcUserList(1);
		}

		int rand = Random.Range(0, rival_number_data.Count);
		npc_list_id = rival_number_data[rand].ID;
		vhs_DataBattleOfficial.root.npc_list_id = npc_list_id;
		
		npcList npclist = vhs_DataPool.root.GetNpcUserData(npc_list_id);
		
		
		int	num = 5;
		int[] image = new int[num];
		int[] param = new int[5];
		job[] rivalsjob = new job[num];
		// An npc_id of 0 is an empty member, so image stays 0 and the job stays null, which
		// CreateScreen skips.
		for(int i = 0; i < num; i++) {
			int npc_id = npclist.npc_id[i];
			
			if(npc_id == 0) continue;
			
			npc npc_user = vhs_DataPool.root.GetNpcCharactarData(npc_id);
			for(int j = 0; j < 5; j++){
				// Each of the five parameters is summed across all members, and this happens
				// before the job lookup, so a member with an unknown job still adds its
				// parameters.
				param[j] += npc_user.param[j];
			}
			
			job npc_user_job = vhs_DataPool.root.GetJobFromID(npc_user.jobid);
			if ( npc_user_job == null ){
				continue;
			}
			
			image[i] = npc_user_job.jobicon;
			rivalsjob[i] = npc_user_job;
		}
		
		vhs_DataBattleOfficial.root.matchingResult.rival_param = param;
		vhs_DataBattleOfficial.root.matchingResult.image = image;
		vhs_DataBattleOfficial.root.rivalsjob = rivalsjob;
		vhs_DataBattleOfficial.root.matchingResult.rival_name = npclist.player_name;
		// Reloading this screen makes CreateScreen redraw both sides with the new rival.
		vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_BATTLE_OFFICIAL_CONTENDER);
	}
	
	/// <summary>
	/// Closes the dialog whatever button was pressed.
	/// </summary>
	public void OnTicketShortage(string btnname)
	{
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);
	}
	
	private void OnNetworkResult( string result)
	{
		// Any reply other than "rc_normal" ends here: the ticket is kept and the screen does not
		// change.
		if ( result != "rc_normal" )
		{
			return;
		}
		
		vhs_DataPool.root.UpdateTutorialItem(1, -1);
		SetNextScreen();
	}
	
	private void SetNextScreen ()
	{
		// Turns off the battle menu entry and marks the event player for a battle event before
		// switching to it.
		vhs_Controller.root.mainStatus.SetMainMenuDisabled(vhs_MainStatus.MENU.BATTLE);
		vhs_DataEventPlayer.root.type = vhs_ScreenEventPlayer.TYPE.BATTLE_EVENT;
		vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_EVENTPLAYER);
	}
	
}
