/*
 * Builds the battle score report dialog and moves to the result screen when OK is pressed.
 * CreateScreen clears the main board, back button and main menu, then copies the theme, selected
 * matching and battle result from vhs_DataBattleOfficial.root into fields. It fills the title,
 * result board, names and school levels, then builds a row of vhs_VersusSlotPlate objects with
 * compare types, job icons and results. Last, it centres that row and stretches the column
 * background to fit. SetPlayerName and SetSchoolLevel read _matchingData, so they must run after
 * the fields are assigned.
 */
using UnityEngine;

/// <summary>
/// ダイアログ 決闘場 戦果報告.
/// </summary>
public class vhs_DialogBattleOfficialScoreResult : vhs_DialogBase
{
	/// <summary>item名.</summary>
	private const string _ITEM_LABEL = "Item_";

	/// <summary>item用配置位置.</summary>
	private const string _ITEM_PASS = "Anchor/Panel_VersusMenu";

	/// <summary>ボタンのサイズ.</summary>
	private const float _BUTTON_SIZE = 112.0f;


	/// <summary>ボタンの間隔.</summary>
	private static float[] _BUTTON_INTERVAL =
	{
		0.0f,
		20.0f,
		20.0f,
		20.0f,
		2.0f
	};

	/// <summary>列の拡張サイズ.</summary>
	private const float _COLUMN_EXTENSION_SIZE = 12.0f;


	/// <summary>テーマスロット.</summary>
	public GameObject _prefabVersusSlot;

	/// <summary>ボタンGameObject.</summary>
	private GameObject[] _button;

	/// <summary>イベント用マスタ.</summary>
	private staticdata.eventtheme _data;
	
	/// <summary>対戦相手データ.</summary>
	private event_matching_t _matchingData;
	
	/// <summary>戦闘結果.</summary>
	private eventbattle_result_t _resultData;
	
	/// <summary>バーサスメニュー.</summary>
	private GameObject _goVersus;
	
	/// <summary>バーサス評価テーブル.</summary>
	private vhs_VersusSlotPlate[] _versusSlotPlateList;


	/// <summary>
	/// 画面作成命令.
	/// </summary>
	/// <param name="listener">ボタンイベントリスナー</param>
	public override void CreateScreen(System.Action<string> listener = null)
	{
		// 戦果報告を表示するためにボードはすべて解除する.
		vhs_Controller.root.mainStatus.RemoveBoard();
		vhs_Controller.root.screenController.RemoveBackButton();
		vhs_Controller.root.screenController.RemoveMainMenu();

		// データ
		_data = vhs_DataBattleOfficial.root.data;
		_matchingData = vhs_DataBattleOfficial.root.selectedMatching;
		_resultData = vhs_DataBattleOfficial.root.eventBattleResult;


		// デイリーリーグ名をセット
		GameObject goLabel = transform.Find("Anchor/Panel_Label/Label_Title").gameObject;
		goLabel.GetComponent<UILabel>().text = _data.theme_name;
		
		// リザルトボード
		int boardType = 10;
		// Board type starts at 10. Result 1 selects 11, result 2 selects 12, and any other value
		// keeps 10. SetResultBoardObject uses the number to index
		// vhs_DialogResultBase._NAME_RESULT_BOARD_SPRITE.
		if (_resultData.battle_result.result == 1)
		{
			boardType = 11;
		}
		if (_resultData.battle_result.result == 2)
		{
			boardType = 12;
		}
		SetResultBoardObject(boardType);
		
		// 名前
		SetPlayerName();
		
		// 学校レベル
		SetSchoolLevel();
		
		
		// ボタンをplayer指定回数分作り、初期化を行っておく
		GameObject goPass = transform.Find(_ITEM_PASS).gameObject;
		// The slot count comes from theme_type and also picks the spacing through
		// _BUTTON_INTERVAL[buttonMax - 1]. With the five-entry table, a positive count must be 1
		// to 5. A count of 0 creates no slots and leaves totalWidth at 0.
		int buttonMax = vhs_DataBattleOfficial.root.eventEnumResult.eventTheme_found.theme_type;
		_button = new GameObject[buttonMax];
		_versusSlotPlateList = new vhs_VersusSlotPlate[_button.Length];
		
		float totalWidth = 0.0f;
		for (int i = 0; i < _button.Length; i++)
		{
			_button[i] = NGUITools.AddChild(goPass, _prefabVersusSlot);
			NGUITools.SetLayer(_button[i], goPass.layer);

			// 配置位置
			Vector3 local = _button[i].transform.localPosition;
			// Slots are spaced by the button size plus the interval for this slot count. With 3
			// slots the pitch is 112 + 20 = 132, so the slots sit at offsets 0, 132 and 264. With
			// 5 slots the pitch is 114.
			float itemWidth = (_BUTTON_SIZE + _BUTTON_INTERVAL[buttonMax - 1]) * i;
			_button[i].transform.localPosition = new Vector3(local.x + itemWidth, local.y, local.z);

			// ボタンの名前変更
			_button[i].name = _ITEM_LABEL + i.ToString("D2");
			
			// ボタンの初期化
			_versusSlotPlateList[i] = _button[i].GetComponent<vhs_VersusSlotPlate>();
			_versusSlotPlateList[i].initialization();
			
			// バーサスの比べ方
			_versusSlotPlateList[i].SetCompareType(vhs_DataBattleOfficial.root.slotdata.compare_param[i]);

			bool isFinal = false;
			// Slot i reads data index i + 1, except the last slot, which reads index 0 and is
			// flagged final. With 3 slots, slots 0, 1 and 2 read indices 1, 2 and 0.
			int marchIndex = i + 1;
			if (i + 1 == buttonMax)
			{
				marchIndex = 0;
				isFinal = true;
			}

			// player
			int playerJobId = vhs_DataBattleOfficial.root.GetPlayerSetJobIdByIndex(marchIndex);
			// A job id of 0 leaves the player side of this slot without an icon.
			if (playerJobId != 0)
			{
				// レアリティ6の衣装を着てるかどうか.
				bool isSpecialEquip = false;
				string umUid = vhs_DataBattleOfficial.root.GetPlayerSetMusumeUidByIndex(marchIndex);
				// The special-equip flag is checked only when a uid comes back. The loop stops at
				// the first equipped item that CheckSpecialEquipForFestival accepts for this
				// theme's ID; if none is accepted, the flag ends false.
				if (umUid != string.Empty)
				{
					avatar_costume_t[] equipParams = vhs_DataEquip.root.GetMusumeEquipParams(umUid);
					for (int j = 0; j < equipParams.Length; j++)
					{
						isSpecialEquip = vhs_DataPool.root.CheckSpecialEquipForFestival(equipParams[j].item_id, _data.ID);
						if (isSpecialEquip == true)
						{
							break;
						}
					}
				}
				
				// Side 0 is the player. The rival call below passes side 1 and never marks special
				// equipment.
				_versusSlotPlateList[i].SetJobIcon(
					0,
					playerJobId,
					isFinal,
					isSpecialEquip
					);
			}

			// rival
			int rivalJobId = vhs_DataBattleOfficial.root.GetRivalSetJobIdByIndex(marchIndex);
			if (rivalJobId != 0)
			{
				_versusSlotPlateList[i].SetJobIcon(
					1,
					rivalJobId,
					isFinal,
					false
					);
			}
			
			// player本来の比較方結果を入れ込む
			_versusSlotPlateList[i].SetBattleResult(
				_resultData.battle_result.result_detail[i].result
				);
			
			
			// 長さ
			totalWidth = itemWidth + _BUTTON_SIZE;
		}
		
		// 全部、長さだて直す
		float offset = (totalWidth - _BUTTON_SIZE) / 2;
		// totalWidth ends as the last slot's offset plus one button. With 3 slots it is 264 + 112
		// = 376, so the offset is (376 - 112) / 2 = 132. The container moves left by 132, and the
		// middle slot lands where the first one started.
		Vector3 localPos = goPass.transform.localPosition;
		goPass.transform.localPosition = new Vector3(localPos.x - offset, localPos.y, localPos.z);

		// 拡大
		var goBase = transform.Find("Anchor/Panel_Window/Sprite_ColumnTheme").gameObject;
		Vector3 localScale = goBase.transform.localScale;
		// Only the x scale of the column background changes. It is set to the row width plus 12,
		// for example 388 for 3 slots.
		goBase.transform.localScale= new Vector3(totalWidth + _COLUMN_EXTENSION_SIZE, localScale.y, localScale.z);
		
		
		// ベースクラス呼び出し
		base.CreateScreen();
	}

	
	/// <summary>
	/// リザルトボードの更新処理.
	/// </summary>
	/// <param name="type">リザルトボードのID.</param>
	private void SetResultBoardObject(int type)
	{
		GameObject goResult = transform.Find("Anchor/Panel_Board/Result_Board").gameObject;
		
		// サイズの変更
		Vector3 scale = new Vector3(
			vhs_DialogResultBase._RESTLT_BOARD_DEFAULT_SCALE.x * vhs_DialogResultBase._RESULT_BOARD_LAST_SCALE,
			vhs_DialogResultBase._RESTLT_BOARD_DEFAULT_SCALE.y * vhs_DialogResultBase._RESULT_BOARD_LAST_SCALE,
			1.0f);
		goResult.transform.localScale = scale;
		
		// 画像の変更
		string spriteName = vhs_DialogResultBase._NAME_RESULT_BOARD_SPRITE[type];
		UITexture sprite = goResult.GetComponent<UITexture>();
		// The texture is fetched by sprite name through the download manager's loader, with an
		// empty second argument.
		sprite.mainTexture = VGDownloader.DownloadManager.GetTextureLoader()(spriteName, string.Empty);
	}

	
	/// <summary>プレイヤーの名前設定.</summary>
	private void SetPlayerName()
	{
		GameObject goPlayerName = transform.Find("Anchor/Panel_Label/Label_PlayerName").gameObject;
		goPlayerName.GetComponent<UILabel>().text = vhs_DataPool.root.GetUserName();
		
		GameObject goContenderName = transform.Find("Anchor/Panel_Label/Label_ContenderName").gameObject;
		goContenderName.GetComponent<UILabel>().text = _matchingData.rival_name;
	}
	
	/// <summary>プレイヤーの学校レベル設定.</summary>
	private void SetSchoolLevel()
	{
		GameObject goPlayerSchoolLevel = transform.Find("Anchor/Panel_Label/Label_PlayerSchoolLevel").gameObject;
		goPlayerSchoolLevel.GetComponent<UILabel>().text = "" + vhs_DataPool.root.GetSchoolLevel();
		
		GameObject goContenderSchoolLevel = transform.Find("Anchor/Panel_Label/Label_ContenderSchoolLevel").gameObject;
		goContenderSchoolLevel.GetComponent<UILabel>().text = "" + _matchingData.rival_level;
	}

	
	/// <summary>
	/// ボタンイベント.
	/// NGUI使用
	/// </summary>
	/// <param name="btnname">ボタンイベントの名前.</param>
	protected override void ButtonClicked( string btnname )
	{
		switch ( btnname )
		{
		case "Button_Ok":
			// The dialog is released before the result screen is set. Any other button name is
			// ignored.
			vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_BATTLE_OFFICIAL_SCORE_RESULT);
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_BATTLE_OFFICIAL_RESULT);
			break;
		}
	}
}
