/*
 * Shows the list of accepted cheers. On creation it requests the accept-only cheer list. When the
 * reply arrives, one plate is built per entry and the accepted total is written into its label,
 * and only then is the base screen completed. Unlike the help list, the plates are built once and
 * never rebuilt. On a network error the base screen is still completed and the controller goes
 * back to the previous screen. Buttons lead back to the help list or on to the reward screen.
 */
using System;
using UnityEngine;

public class vhs_ScreenBattleOfficialCheerReplyList : vhs_ScreenBase
{
		private const string _ITEM_LABEL = "Item_";
		private const string _ICON_LABEL = "Icon_";
		private const string _ITEM_PASS = "Camera/Anchor/Panel_Menu";
		private const string _SCROLL_PASS = "Camera/Anchor/Button_Common/Scroll Bar";
		private const float _BUTTON_OFFSET = 150.0f;
		private const int _DRAGGABLE_NUM = 3;

		/// <summary>
		/// Original label text, kept so "$NUM$" is replaced from the untouched template.
		/// </summary>
		private string _textDefaultReplyHelpNum;
		private UILabel _labelReplyHelpNum;
		private GameObject[] _button;
		private cheer_enum_result_t _cheerEnumResult;
		private GameObject _panelMenu;
		private UIDraggablePanel _draggablePanel;

		public GameObject _prefabHelpPlayerPlate;

		/// <summary>
		/// base.CreateScreen waits for OnNetworkResult, as the screen depends on the fetched list.
		/// </summary>
		public override void CreateScreen()
		{
			_labelReplyHelpNum = transform.Find ("Camera/Anchor/Panel_Label/Label_ReplyHelpNum").gameObject.GetComponent<UILabel> ();
			_textDefaultReplyHelpNum = _labelReplyHelpNum.text;

			_panelMenu = transform.Find(_ITEM_PASS).gameObject;
			_draggablePanel = _panelMenu.GetComponent<UIDraggablePanel>();

			// This is the only request, so the callback needs no request type.
			vhs_Controller.root.networkController.GetFestivalCheerEnumAcceptOnly(OnNetworkResult);
		}

		public override void OnOpenScreen()
		{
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
				vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_BATTLE_OFFICIAL_CHEER_HELP_LIST);
				break;
			case "Button_Reward":
				vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_BATTLE_OFFICIAL_REWARD);
				break;
			}
		}

		public override void OnCloseScreen()
		{
		}


		private void OnNetworkResult(string result)
		{
			if (CheckNetworkError(result)) {
				base.CreateScreen();
				vhs_Controller.root.screenController.SetScreen (vhs_Controller.root.screenController.GetLastScreen ());
				return;
			}

			_cheerEnumResult = DATAPOOL.root.cheer_enum_result;

			GameObject parent = transform.Find(_ITEM_PASS).gameObject;
			// One plate per entry, _BUTTON_OFFSET apart going down (i = 2 sits at y = -300), named
			// Item_00, Item_01 and so on.
			_button = new GameObject[_cheerEnumResult.cheer_datas.Length];
			for (int i = 0; i < _button.Length; ++i)
			{
				_button[i] = NGUITools.AddChild(parent, _prefabHelpPlayerPlate);
				_button[i].transform.localPosition = new Vector3(0, -_BUTTON_OFFSET * i, 0);
				_button[i].name = _ITEM_LABEL + i.ToString("D2");
			}
			UpdateItems();
			// With three or fewer plates the draggable component is destroyed rather than
			// disabled, so it cannot be switched back on for this screen instance.
			if (_button.Length <= _DRAGGABLE_NUM) {
				Destroy(_draggablePanel);
			}

			UpdateReplyHelpNum(_cheerEnumResult.accpet_total_num);
			
			base.CreateScreen();
		}

		/// <summary>
		/// Plate i gets cheer_datas[i]; _button was sized from the same array just before.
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
		/// Fills $NUM$ in the cached template with the accepted total.
		/// </summary>
		private void UpdateReplyHelpNum(int num)
		{
			string str = _textDefaultReplyHelpNum;
			str = str.Replace ("$NUM$", "" + num);
			_labelReplyHelpNum.text = str;
		}
}
