/*
 * Shows a list of cheer entries fetched from the server as one plate each, and lets the player
 * accept an entry by spending held item 501. CreateScreen caches UI references, shows the current
 * item count and requests the cheer list. OnNetworkResult completes the base screen only after
 * that reply arrives. _requestType records which request is outstanding, so the shared callback
 * knows whether it is answering the list fetch or an accept. Both successful replies rebuild the
 * plates from the data pool's cheer_enum_result and redraw both counts, and an accept that carries
 * a reward also opens a common dialog listing the reward items.
 */
using System;
using UnityEngine;

public class vhs_ScreenBattleOfficialCheerHelpList : vhs_ScreenBase
{
		private const string _ITEM_LABEL = "Item_";
		private const string _ICON_LABEL = "Icon_";
		private const string _ITEM_PASS = "Camera/Anchor/Panel_Menu";
		private const string _SCROLL_PASS = "Camera/Anchor/Button_Common/Scroll Bar";
		private const int _RANKING_MAX = 10;
		/// <summary>
		/// Vertical step between plates: plate i sits at y = -150 * i, so the fourth plate (i = 3)
		/// is at -450.
		/// </summary>
		private const float _BUTTON_OFFSET = 150.0f;
		/// <summary>
		/// Values for _requestType; the single OnNetworkResult callback switches on them.
		/// </summary>
		private const int _REQUEST_TYPE_GET_CHEER_ENUM = 0;
		private const int _REQUEST_TYPE_ACCEPT_CHEER = 1;
		/// <summary>
		/// More plates than this turn dragging on for the menu panel (see UpdateButton).
		/// </summary>
		private const int _DRAGGABLE_NUM = 3;

		private int _requestType;
		/// <summary>
		/// Label text as authored in the scene, kept so "$NUM$" can be replaced on every update;
		/// replacing in the live text would find no token after the first time.
		/// </summary>
		private string _textDefaultReplyHelpNum;
		private UILabel _labelReplyHelpNum;
		private vhs_Number _numCheerTicket;
		private GameObject[] _button;
		private cheer_enum_result_t _cheerEnumResult;
		private cheer_accept_result_t _cheerAcceptResult;
		private GameObject _panelMenu;
		private UIDraggablePanel _draggablePanel;
		/// <summary>
		/// Held count of item 501, re-read after each successful reply; ButtonClicked uses it to
		/// decide between the shortage dialog and an accept request.
		/// </summary>
		private int _ticketNum;

		/// <summary>
		/// Instantiated once per cheer entry; it must carry a vhs_HelpPlayerPlate component.
		/// </summary>
		public GameObject _prefabHelpPlayerPlate;

		/// <summary>
		/// base.CreateScreen is not called here but in OnNetworkResult, so the screen is only
		/// complete once the list request has answered.
		/// </summary>
		public override void CreateScreen()
		{
			_labelReplyHelpNum = transform.Find ("Camera/Anchor/Panel_Label/Label_ReplyHelpNum").gameObject.GetComponent<UILabel> ();
			_textDefaultReplyHelpNum = _labelReplyHelpNum.text;

			_numCheerTicket = transform.Find("Camera/Anchor_Top/Panel_Ticket/Numbers_Ticket").gameObject.GetComponent<vhs_Number>();
			// The count is read locally before the request, so the ticket number is drawn even
			// before the server replies.
			_ticketNum = vhs_DataPool.root.GetItemNumFromID(501);
			UpdateTicketNum(_ticketNum);

			_panelMenu = transform.Find(_ITEM_PASS).gameObject;
			_draggablePanel = _panelMenu.GetComponent<UIDraggablePanel>();

			// Must be set before the request so the callback takes the list branch.
			_requestType = _REQUEST_TYPE_GET_CHEER_ENUM;
			vhs_Controller.root.networkController.GetFestivalCheerEnum(OnNetworkResult);
		}

		public override void OnOpenScreen()
		{
			// On a network error the normal open sequence is skipped and the controller is just
			// told that opening is finished.
			if (_networkerror) {
				vhs_Controller.root.screenController.FinishOpenScreen ();
				return;
			}
			base.OnOpenScreen();
		}

		public void ButtonClicked(string btnname)
		{
			switch (btnname)
			{
			case "Button_Back":
				vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_BATTLE_OFFICIAL_CHEER_TOP);
				break;
			case "Button_List":
				vhs_Controller.root.screenController.SetScreen (vhs_ScreenController.SCREEN_ID.SCREEN_BATTLE_OFFICIAL_CHEER_REPLY_LIST);
				break;
			default:
				// Any button not named above is treated as a cheer plate. With no tickets left, a
				// shortage dialog is filled with item 501's name and maximum possessions; if the
				// static data lookup returns null these become an empty name and 0.
				if(_ticketNum <= 0){
					string itemName = string.Empty;
					int maxNum = 0;
					staticdata.item data = vhs_DataPool.root.GetSDItemID(501);
					if(data != null){
						itemName = data.item_name;
						maxNum = data.max_possessions;
					}

					vhs_DataDialogCommon.ReplaceTable[] replaceTable = new vhs_DataDialogCommon.ReplaceTable[] {
						new vhs_DataDialogCommon.ReplaceTable("$ITEM_NAME$", itemName),
						new vhs_DataDialogCommon.ReplaceTable("$MAX_NUM$", "" + maxNum)
					};
					vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.CHEER_TICKET_SHORTAGE, replaceTable);
					vhs_Controller.root.dialogController.SetDialog (vhs_DialogController.DIALOG_ID.DIALOG_COMMON, OnTicketShortage);
				}else{
					// The index is the numeric suffix after "Button_Cheer_"; "Button_Cheer_2"
					// gives 2, which selects cheer_datas[2].
					int index = int.Parse (btnname.Substring ("Button_Cheer_".Length));
					cheer_t cheerData = _cheerEnumResult.cheer_datas [index];

					// Set before the request so the shared callback takes the accept branch.
					_requestType = _REQUEST_TYPE_ACCEPT_CHEER;
					vhs_Controller.root.networkController.AcceptFestivalCheer (cheerData.tid_unique, cheerData.uid, OnNetworkResult);
				}
				break;
			}
		}

		/// <summary>
		/// Dialog close callback; it releases the common dialog whatever button name it receives.
		/// </summary>
		public void OnTicketShortage(string btnname)
		{
			vhs_Controller.root.dialogController.ReleaseDialog (vhs_DialogController.DIALOG_ID.DIALOG_COMMON);
		}

		public void OnGetCheerReplyReward(string btnname)
		{
			vhs_Controller.root.dialogController.ReleaseDialog (vhs_DialogController.DIALOG_ID.DIALOG_COMMON);
		}

		public override void OnCloseScreen()
		{
		}


		private void OnNetworkResult(string result)
		{
			// CheckNetworkError returning true takes the failure path. A failed list fetch still
			// completes the base screen and then returns to the previous screen; a failed accept
			// leaves the shown list untouched.
			if (CheckNetworkError(result)) {
				switch (_requestType) {
				case _REQUEST_TYPE_GET_CHEER_ENUM:
					base.CreateScreen();
					vhs_Controller.root.screenController.SetScreen (vhs_Controller.root.screenController.GetLastScreen ());
					break;
				case _REQUEST_TYPE_ACCEPT_CHEER:
					break;
				}
				return;
			}

			switch (_requestType) {
			case _REQUEST_TYPE_GET_CHEER_ENUM:
				// The fetched list is read from the data pool, then plates, accepted total and
				// item count are redrawn before the base screen is completed.
				_cheerEnumResult = DATAPOOL.root.cheer_enum_result;
				UpdateButton ();
				UpdateReplyHelpNum (_cheerEnumResult.accpet_total_num);

				_ticketNum = vhs_DataPool.root.GetItemNumFromID (501);
				UpdateTicketNum (_ticketNum);

				base.CreateScreen ();
				break;
			case _REQUEST_TYPE_ACCEPT_CHEER:
				// The accept reply also refreshes cheer_enum_result, so the plates are rebuilt
				// from the updated list rather than edited in place.
				_cheerEnumResult = DATAPOOL.root.cheer_enum_result;
				_cheerAcceptResult = DATAPOOL.root.cheer_accept_result;

				UpdateButton ();
				UpdateReplyHelpNum (_cheerEnumResult.accpet_total_num);

				_ticketNum = vhs_DataPool.root.GetItemNumFromID (501);
				UpdateTicketNum (_ticketNum);

				// has_reward_present is read as a flag; only the value 1 opens the reward dialog.
				if (_cheerAcceptResult.has_reward_present == 1) {
					int num = _cheerEnumResult.accpet_total_num;
					string reward = string.Empty;
					int itemIndex = 0;
					item_t[] present = _cheerAcceptResult.reward_present_items;
					// One line per reward item with known static data: name, the
					// STRING_NUM_TIMES_J text, then the count. Unknown IDs are skipped without
					// leaving a blank line, because the newline is only added before the second
					// and later written entries; rewards A x2 and B x5 give "A <times> 2\nB
					// <times> 5".
					for(int i=0; i<present.Length; i++){
						staticdata.item itemData = vhs_DataPool.root.GetSDItemID(present[i].item_id);
						if(itemData == null){ continue; }
						
						if(0 < itemIndex){
							reward += "\n";
						}
						reward += itemData.item_name + " " + vhs_DataDialogCommon.STRING_NUM_TIMES_J + " " + present[i].num;
						itemIndex ++;
					}

					vhs_DataDialogCommon.ReplaceTable[] replaceTable = new vhs_DataDialogCommon.ReplaceTable[] {
						new vhs_DataDialogCommon.ReplaceTable("$REPLY_NUM$", "" + num),
						new vhs_DataDialogCommon.ReplaceTable("$ITEM_NAME$", reward)
					};
					vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.GET_CHEER_REPLY_REWARD, replaceTable);
					// The close callback passed here only releases the common dialog.
					vhs_Controller.root.dialogController.SetDialog (vhs_DialogController.DIALOG_ID.DIALOG_COMMON, OnTicketShortage);
				}
				break;
			}
		}

		/// <summary>
		/// Pairs plate i with cheer_datas[i]; this relies on _button having been sized from the
		/// same array in UpdateButton.
		/// </summary>
		private void UpdateItems()
		{
			for(int i = 0; i < _button.Length; ++i)
			{
				cheer_t data = _cheerEnumResult.cheer_datas[i];

				vhs_HelpPlayerPlate helpPlate = _button[i].GetComponent<vhs_HelpPlayerPlate>();
				helpPlate.initialization(i);
				helpPlate.SetCheerData(data);
			}
		}

		/// <summary>
		/// Works on the cached original text, so each call fills $NUM$ afresh; with num 4 the
		/// template comes back with 4 in place of the token.
		/// </summary>
		private void UpdateReplyHelpNum(int num)
		{
			string str = _textDefaultReplyHelpNum;
			str = str.Replace ("$NUM$", "" + num);
			_labelReplyHelpNum.text = str;
		}

		private void UpdateTicketNum(int num)
		{
			_numCheerTicket.UpdateNumber ("" + num, vhs_Number.NumberColor.BASECOLOR);
		}

		/// <summary>
		/// Destroys any earlier plates, then builds one plate per cheer entry stacked downward; an
		/// empty list leaves no plates and the panel not draggable.
		/// </summary>
		private void UpdateButton()
		{
			//一旦消す
			if (_button != null) {
				for (int i = 0; i < _button.Length; ++i) {
					Destroy (_button [i]);
				}
			}
			
			_button = new GameObject[_cheerEnumResult.cheer_datas.Length];

			for (int i = 0; i < _button.Length; ++i)
			{
				_button[i] = NGUITools.AddChild(_panelMenu, _prefabHelpPlayerPlate);
				// Example: i = 2 gives y = -300.
				_button[i].transform.localPosition = new Vector3(0, -_BUTTON_OFFSET * i, 0);
				// "D2" pads to two digits: i = 3 gives "Item_03", i = 12 gives "Item_12".
				_button[i].name = _ITEM_LABEL + i.ToString("D2");
			}

			UpdateItems ();

			// Dragging is on only for four or more plates; with three or fewer the panel stays
			// fixed.
			_draggablePanel.enabled = false;
			if (_DRAGGABLE_NUM < _button.Length) {
				_draggablePanel.enabled = true;
			}
		}
}
