/*
 * Routes button events to sounds and targets; each event arrives as an array whose index 0 is the
 * root object name and index 1 the button name. A click first passes the tutorial gate. It then
 * plays a sound chosen from both names. Footer menu buttons switch the main screen; any other
 * button name goes to the open dialog, or to the registered screen object if no dialog is open.
 * Long presses and piece-over events go only to the screen object. Update turns the Escape key
 * into a single synthetic Button_Back click per press, unless a network, dialog or screen mask is
 * active.
 */
using UnityEngine;

/// <summary>
/// ボタンコントローラー
/// </summary>
public class vhs_ButtonController : MonoBehaviour {

	/// <summary>
	/// This is the receiver for forwarded events and is set through SetScreenObject; while it is
	/// null, events that would go to the screen are dropped.
	/// </summary>
	private GameObject 						_screenObject	= null;
	/// <summary>
	/// It is true while Escape stays held after a back click has fired, so holding the key produces
	/// only one click.
	/// </summary>
	private bool 							_escapekey		= false;
	private string 							_lastscreen		= string.Empty;

	/// ================================================================
	/// <summary>
	/// スタート
	/// </summary>
	//============================================						    
	private void Start () {

	} // function Start()

	/// ================================================================
	/// <summary>
	/// スクリーンをセットする
	/// </summary>
	//============================================						    
	public void SetScreenObject(GameObject target) {

		// Each call replaces the previous target; passing null stops all forwarding to a screen.
		_screenObject = target;
	}

	/// ================================================================
	/// <summary>
	/// ボタンがクリックイベント
	/// </summary>
	/// <param name="message">0: ROOT GAMEOBJECT NAME, 1: BUTTON GAMEOBJECT NAME</param>
	//============================================	
	public void ButtonClicked(string[] message) {

		// message must hold at least two entries. When a tutorial controller exists and
		// CheckButton rejects the button, the whole click is dropped, including its sound.
		if (vhs_Controller.root.tutorialController != null) {
			
			if (vhs_Controller.root.tutorialController.CheckButton(message[1], false, message[0]) == false) {

				return;
			}
		}

        // SE再生
		PlaySE(message[0], message[1]);

        // 共通ボタン
        switch (message[1])
        {
            /// クエスト
            case "MainMenuButton_Map":

                // Every footer case follows the same pattern. The tap is ignored while the main
                // menu is disabled or the target screen is already current; otherwise
                // SE_SPECIAL_OK plays and the screen switches. PlaySE stays silent for these
                // button names, so a footer sound is heard only when a transition happens.
                // Returning here means footer buttons never reach dialogs or screens.
                if(vhs_Controller.root.mainStatus.GetMainMenuEnabled() == false)
                {
                    return;
                }
                if(vhs_Controller.root.screenController.GetCurrentScreen() == vhs_ScreenController.SCREEN_ID.SCREEN_MAP)
                {
                    return;
                }
                vhs_Controller.root.soundController.PlaySE(vhs_DataSe.SE_SPECIAL_OK);
                vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_MAP);
                return;

            /// キャラクター
            case "MainMenuButton_Character":

                if (vhs_Controller.root.mainStatus.GetMainMenuEnabled() == false)
                {
                    return;
                }
                if(vhs_Controller.root.screenController.GetCurrentScreen() == vhs_ScreenController.SCREEN_ID.SCREEN_CHARACTERTOP)
                {
                    return;
                }
				vhs_Controller.root.soundController.PlaySE(vhs_DataSe.SE_SPECIAL_OK);
                // Only the character top screen has its saved scroll position released before the
                // switch.
                vhs_DataCommon.root.ReleaseScrollPosition(vhs_ScreenController.SCREEN_ID.SCREEN_CHARACTERTOP);
                vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_CHARACTERTOP);
                return;

            /// 対戦
            case "MainMenuButton_Battle":

                if (vhs_Controller.root.mainStatus.GetMainMenuEnabled() == false)
                {
                    return;
                }
                if(vhs_Controller.root.screenController.GetCurrentScreen() == vhs_ScreenController.SCREEN_ID.SCREEN_BATTLE_OFFICIAL_TOP)
                {
                    return;
                }
                vhs_Controller.root.soundController.PlaySE(vhs_DataSe.SE_SPECIAL_OK);
                vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_BATTLE_OFFICIAL_TOP);
                return;

            /// ギャラリー
            case "MainMenuButton_Shop":

                if (vhs_Controller.root.mainStatus.GetMainMenuEnabled() == false)
                {
                    return;
                }
                if(vhs_Controller.root.screenController.GetCurrentScreen() == vhs_ScreenController.SCREEN_ID.SCREEN_GACHALIST)
                {
                    return;
                }
                vhs_Controller.root.soundController.PlaySE(vhs_DataSe.SE_SPECIAL_OK);
                vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_GACHALIST);
                return;

			/// ジョブ
			case "MainMenuButton_Job":

				if (vhs_Controller.root.mainStatus.GetMainMenuEnabled() == false)
                {
                    return;
                }
				if(vhs_Controller.root.screenController.GetCurrentScreen() == vhs_ScreenController.SCREEN_ID.SCREEN_JOBMENU)
                {
                    return;
                }
				vhs_Controller.root.soundController.PlaySE(vhs_DataSe.SE_SPECIAL_OK);
				vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_JOBMENU);
                return;

            /// その他
            case "MainMenuButton_SubMenu":

                if (vhs_Controller.root.mainStatus.GetMainMenuEnabled() == false)
                {
                    return;
                }
                if(vhs_Controller.root.screenController.GetCurrentScreen() == vhs_ScreenController.SCREEN_ID.SCREEN_SUBMENU)
                {
                    return;
                }
				vhs_Controller.root.soundController.PlaySE(vhs_DataSe.SE_SPECIAL_OK);
                vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_SUBMENU);
                return;
        }

		/// ダイアログにイベント送信
		GameObject dialog = vhs_Controller.root.dialogController.GetCurrentDialog();
		// An open dialog takes priority: the event goes to the dialog and the screen object gets
		// nothing. With DontRequireReceiver, a target that has no ButtonClicked method ignores the
		// message without an error.
		if (dialog != null) {
            Debug.Log("vhs_ButtonController.ButtonClicked( DIALOG[ " + dialog.name + " ] : " + message[1] + " )");
			dialog.SendMessage("ButtonClicked", message[1], SendMessageOptions.DontRequireReceiver);
            return;
		}

		/// スクリーンオブジェクトにイベント送信
		if (_screenObject != null) {
            Debug.Log("vhs_ButtonController.ButtonClicked( SCREEN[ " + _screenObject.name + " ] : " + message[1] + " )");
			// When no dialog is open the click goes to the registered screen; if none is set, the
			// click ends after its sound.
			_screenObject.SendMessage("ButtonClicked", message[1], SendMessageOptions.DontRequireReceiver);
        }
	} // ButtonClicked()

	/// ================================================================
	/// <summary>
	/// ボードがクリックイベント
	/// </summary>
	/// <param name="message">0: ROOT GAMEOBJECT NAME, 1: BUTTON GAMEOBJECT NAME</param>
	//============================================	
	public void ButtonLongPressed(string[] message) {
		
		if (vhs_Controller.root.tutorialController != null) {
			
			// The second argument is true here, so the tutorial check runs with the long-press
			// flag set, unlike the click path.
			if (vhs_Controller.root.tutorialController.CheckButton(message[1], true, message[0]) == false) {

				return;
			}
		}

		// SE再生
		PlayLongPressSE(message[0], message[1]);

		/// スクリーンオブジェクトにイベント送信
		if (_screenObject != null) {
			// Unlike clicks, long presses are never routed to the current dialog, even when one is
			// open.
			_screenObject.SendMessage("ButtonLongPressed", message[1], SendMessageOptions.DontRequireReceiver);
		}
	} // ButtonLongPressed()

    /// ================================================================
	/// <summary>
	/// SE再生
	/// </summary>
	/// <param name="rootname">0: ROOT GAMEOBJECT NAME</param>
	/// <param name="buttonname">1: BUTTON GAMEOBJECT NAME</param>
	//============================================	
	public void PlaySE(string rootname, string buttonname) {

        /// Debug
        Debug.Log("PlaySE( rootname:" + rootname + " BUTTON:" + buttonname + " )");

		// Clicks whose root is the debug login object play no sound at all.
		if (rootname == "Debug_Login(Clone)") return;

		// Footer以外
		switch (buttonname) {
			// This first switch looks only at the button name, so its rules override every
			// root-specific rule below. Footer buttons are silent here, Button_Sort plays SE_OK,
			// and Button_Back always plays SE_CANCEL.
			case "MainMenuButton_Map":
			case "MainMenuButton_Character":
			case "MainMenuButton_Battle":
			case "MainMenuButton_Shop":
			case "MainMenuButton_Job":
			case "MainMenuButton_SubMenu":
				return;
			case "Button_Sort":
				vhs_Controller.root.soundController.PlaySE(vhs_DataSe.SE_OK);
				return;
			case "Button_Back":
				vhs_Controller.root.soundController.PlaySE(vhs_DataSe.SE_CANCEL);
				return;
		}
		
		/// RootName
		switch (rootname) {

			/// クエスト
			case "Map":
				switch (buttonname)
				{
					case "Button_Battle":
					case "Button_Trainning":
					case "Button_Event_0":
					case "Button_Event_1":
					case "Button_Event_2":
						vhs_Controller.root.soundController.PlaySE(vhs_DataSe.SE_SPECIAL_OK);
						return;
					default:
						break;
				}
				break;
			/// ネームエントリ
			case "Screen_NameEntry(Clone)":
			case "Screen_MusumeNameEntry(Clone)":

				switch (buttonname) {

					case "Button_Accept":
						vhs_Controller.root.soundController.PlaySE(vhs_DataSe.SE_SPECIAL_OK);
                        return;

					default:
						break;
				}
				break;
			/// キャラ選択
			case "Screen_SelectChara(Clone)":
				switch (buttonname) {
					case "Button_Decide": 
						vhs_Controller.root.soundController.PlaySE(vhs_DataSe.SE_SPECIAL_OK);
                        return;

					default:
						break;
				}
				break;
			/// 紹介ダイアログ
			case "DIALOG_ADVENTURE":						

				switch (buttonname) {
                    case "Button_Message":      // 次へ
                        // Button_Message in this dialog is silent; any other button in it falls
                        // through to the generic rules.
                        return;

                    default:
						break;
				}
				break;
			/// パズルアイテム選択
			case "Screen_PuzzleItemSelect(Clone)":

				// For this root every path returns here. Buttons other than Decide and All are
				// therefore silent instead of reaching the generic rules at the end.
				switch (buttonname) {
                    case "Button_Decide":
						vhs_Controller.root.soundController.PlaySE(vhs_DataSe.SE_SPECIAL_OK);
						return;
					case "Button_All":
						vhs_Controller.root.soundController.PlaySE(vhs_DataSe.SE_CANCEL);
						return;
					default:
						return;
				}
			/// 合成→装備素材選択 売却→装備素材選択, ジョブ削除, 売却
			case "Screen_MergeEquipMaetrial(Clone)":
			case "Screen_EquipSell(Clone)":
			case "Screen_JobDelete(Clone)":
			case "Screen_PuzzleItemSell(Clone)":
				// Same layout as the case above, but Decide plays the plain SE_OK. Example:
				// Button_Ok on Screen_EquipSell(Clone) hits default here and plays nothing.
				switch (buttonname) {
                    case "Button_Decide":
						vhs_Controller.root.soundController.PlaySE(vhs_DataSe.SE_OK);
						return;

					case "Button_All":
						vhs_Controller.root.soundController.PlaySE(vhs_DataSe.SE_CANCEL);
						return;

					default:
						return;
				}

			// ジョブ合成素材選択
			case "Screen_MergeJobMaterial(Clone)":
				// Every button under this root is silent.
				return;

            /// ステータス
            case "Screen_StatusMusume(Clone)":
            case "Screen_StatusJobMusume(Clone)":
			case "Screen_StatusCollectionMusume(Clone)":
				switch (buttonname) {
					case "Button_Status":
					case "Button_Ability":
					case "Button_Story":
                        vhs_Controller.root.soundController.PlaySE(vhs_DataSe.SE_TAB);
                        return;
					default:
						break;
				}
				break;

			/// パズルスクリーン
			case "Screen_Puzzle(Clone)":

				// The Fuki OK and Cancel buttons are silent; other puzzle buttons use the generic
				// rules.
				switch (buttonname) {
					case "Button_Fuki_OK": return;
					case "Button_Fuki_Cancel": return;
					default:
						break;
				}
				break;

			// ジョブマップ
			case "JOB_MAP": return;

			// ランキング
			case "Screen_BattleOfficialReward(Clone)":

				switch (buttonname) {
					case "Button_Rank":
					case "Button_Point":
					case "Button_Cheering":
					case "Button_SchoolLv":
						vhs_Controller.root.soundController.PlaySE(vhs_DataSe.SE_TAB);
						return;
					default:
						break;
				}
				break;
		}

		/// 個別ボタン
		switch (buttonname) {
			// This generic switch is reached only when no earlier rule returned. Example: root Map
			// with Button_Ok passes both earlier switches and plays SE_OK here. Tab_02 on the same
			// root would play SE_TAB.
			case "Button_Ok": case "Button_Accept": case "Button_Yes":
				vhs_Controller.root.soundController.PlaySE(vhs_DataSe.SE_OK);
				break;

			case "Button_Merge": case "Button_BattleStart":
				vhs_Controller.root.soundController.PlaySE(vhs_DataSe.SE_SPECIAL_OK);
				break;

			case "Button_Back": case "Button_Cancel": case "Button_No":
				vhs_Controller.root.soundController.PlaySE(vhs_DataSe.SE_CANCEL);
				break;

			case "Button_Building_001": case "Button_Building_002": case "Button_Building_003":
			case "Button_Building_004": case "Button_Building_005": case "Button_Building_006": case "Button_Building_007":
			case "Button_Building_008": case "Button_Building_009": case "Button_Building_010":
			case "Button_Building_101":
				vhs_Controller.root.soundController.PlaySE(vhs_DataSe.SE_SPECIAL_OK);
                break;

			case "Tab_01": case "Tab_02": case "Tab_03":
                vhs_Controller.root.soundController.PlaySE(vhs_DataSe.SE_TAB);
				break;

			// Button_Skip plays no sound.
			case "Button_Skip":
				break;

			default:
				// Any unlisted button name defaults to SE_OK.
				vhs_Controller.root.soundController.PlaySE(vhs_DataSe.SE_OK);
				break;
        }
	} // PlaySE()

	/// ================================================================
	/// <summary>
	/// LongPress SE再生
	/// </summary>
	/// <param name="rootname">0: ROOT GAMEOBJECT NAME</param>
	/// <param name="buttonname">1: BUTTON GAMEOBJECT NAME</param>
	//============================================	
	public void PlayLongPressSE(string rootname, string buttonname) {

		// Both branches play SE_OK, so every long press sounds the same whatever its root.
		switch (rootname) {
			/// パズルアイテム選択
			case "Screen_PuzzleItemSelect(Clone)":

				// パズルアイテム選択
				vhs_Controller.root.soundController.PlaySE(vhs_DataSe.SE_OK);

				break;

			default:

				vhs_Controller.root.soundController.PlaySE(vhs_DataSe.SE_OK);
				break;
		}

	} // PlayLongPressSE()

	/// ================================================================
	/// <summary>
	/// ボタンがOverイベント
	/// </summary>
	/// <param name="message">0: ROOT GAMEOBJECT NAME, 1: BUTTON GAMEOBJECT NAME</param>
	//============================================	
	public void ButtonPieceOver(string[] message) {

		/// スクリーンオブジェクトにイベント送信
		if (_screenObject != null) {
			// Piece-over events bypass the tutorial gate and play no sound; only the screen object
			// receives them.
			_screenObject.SendMessage("ButtonPieceOver", message[1], SendMessageOptions.DontRequireReceiver);
		}

	} // ButtonPieceOver()	

	/// ================================================================
	/// <summary>
	/// フレーム
	/// </summary>
	//============================================	
	void Update () {

		// Input.GetKey is true on every frame the key is down, so _escapekey is what limits the
		// back action to one click per press.
		if (Input.GetKey(KeyCode.Escape)) {

			if (_escapekey) return;

			/// ネットワークマスクがかかっている
			if (vhs_Controller.root.networkController.CheckNetworkMask()) {
				// When a mask blocks the press, _escapekey stays false. A key that is still held
				// when the mask clears then fires the back click on that frame.
				return;
			}

			/// ダイアログが実行中
			if (vhs_Controller.root.dialogController.CheckDialogMask()) {
				return;
			}

			/// スクリーン遷移中
			if (vhs_Controller.root.screenController.CheckScreenMask()) {
				return;
			}

			_escapekey = true;
			
        	// The root name ButtonController matches no root case in PlaySE, and Button_Back is
        	// caught by its first switch. This click therefore plays SE_CANCEL before it reaches
        	// the dialog or the screen.
        	string[] args = { "ButtonController", "Button_Back" };
			ButtonClicked(args);

		}
		else {
			// Releasing the key re-arms the back handler for the next press.
			_escapekey = false;
		}
	} // Update()

} // vhs_ButtonController
