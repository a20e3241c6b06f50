/*
 * Builds the part-time job result dialog by copying the shared vhs_DataArbeit.root result into the
 * fields of vhs_DialogResultBase and then calling the base CreateScreen. The effect list shown is
 * picked from the reward type, and the building's level, bonus and unlock messages are worked out
 * from the pooled building data. The OK button then either hands those messages to the event
 * controller's building level-up sequence or releases the main menu and returns to the map.
 */
using UnityEngine;
using LitJson;

// バイト結果ダイアログ
public class vhs_DialogArbeitResult : vhs_DialogResultBase {
	// 初期化
	private staticdata.parttimejob	_data = null;
	private parttimejob_exec_result_t	_result;	// バイト結果

	// 効果一覧
	int[]	_EFFECT_LIST_FOR_MONEY = {
		0,
		20,
		1,
		10,
		18,
		12,
		13,
		15,
		17,
		16,
		19,
		99,
	};

	/// <summary>
	/// Chosen when gachapoint is nonzero; it differs from the money list only in its fourth entry.
	/// </summary>
	int[]	_EFFECT_LIST_FOR_GACHAPOINT = {
		0,
		20,
		1,
		11,
		18,
		12,
		13,
		15,
		17,
		16,
		19,
		99,
	};

	/// <summary>
	/// Chosen when eventmoney is nonzero, and it wins over the gachapoint list; it is the money
	/// list with 22 inserted after 18.
	/// </summary>
	int[]	_EFFECT_LIST_FOR_EVENT_MONEY = {
		0,
		20,
		1,
		10,
		18,
		22,
		12,
		13,
		15,
		17,
		16,
		19,
		99,
	};

	/// <summary>
	/// These messages stay empty unless a level-up is detected, and they are passed to the event
	/// controller when OK is pressed.
	/// </summary>
	private string	_buildingbonusmoney = string.Empty;
	private string	_buildingbonusdrop	= string.Empty;
	private string	_buildingopenarbeit	= string.Empty;
	private int		_buildinglevel		= 0;

	// 画面生成
	public override void CreateScreen(System.Action<string> listener=null)
	{
		_data = vhs_DataArbeit.root.data;
		_effectList = _EFFECT_LIST_FOR_MONEY;
		// Checks run from the lowest to the highest priority, so when both gachapoint and
		// eventmoney are nonzero the event money list is used.
		if (vhs_DataArbeit.root.gachapoint != 0) {
			_effectList = _EFFECT_LIST_FOR_GACHAPOINT;
		}
		if (vhs_DataArbeit.root.eventmoney != 0) {
			_effectList = _EFFECT_LIST_FOR_EVENT_MONEY;
		}
		_title = _data.parttime;
		_stress = vhs_DataArbeit.root.stress;
		// Offsets the success code by 3, so success 0, 1 and 2 give message types 3, 4 and 5.
		_typeMessage = (int)vhs_DataArbeit.root.success + 3;
		_money	= vhs_DataArbeit.root.money;
		_gachapoint = vhs_DataArbeit.root.gachapoint;
		_eventmoney = vhs_DataArbeit.root.eventmoney;

		int	itemnum	= vhs_DataArbeit.root.items.Count;
		int	itemcnt	= 0;
		_item_id_list = new int[itemnum];
		for(int i = 0 ; i < itemnum ; i++){
			int	id = vhs_DataArbeit.root.items[i].item;
			int	num= vhs_DataArbeit.root.items[i].num;
			// An empty slot keeps the array default 0 at its index, so _item_id_list stays
			// index-aligned with items.
			if(id == 0){ continue; }	// 空アイテムはスキップ
			_item_id_list[i] = id;
		}

		// Success 1 maps to board 5, success 2 to board 6, and any other value to board 4.
		if(vhs_DataArbeit.root.success == 1){
			_typeResultBoard = 5;
		} else if(vhs_DataArbeit.root.success == 2){
			_typeResultBoard = 6;
		} else {
			_typeResultBoard = 4;
		}

		// 変数初期化
		_isLevelUp = false;

		// 生成している建物を得る
		BuildingData	buildingdata = vhs_DataPool.root.GetBuildingDataFromID(vhs_DataArbeit.root.buildingid);
		_buildingData = buildingdata;
		// If the building is not found, no level-up, name or building experience is set.
		if(_buildingData != null){
			// レベルアップ
			if(vhs_DataArbeit.root.level < _buildingData._level){
				_isLevelUp = true;
			}
			// 建物名
			_buildingName = _buildingData._data.building_name;
			// レベルアップ
			if(_isLevelUp == true){
				// レベル
				_buildinglevel = _buildingData._level;

				// ボーナス報酬増加
				int		prev	= vhs_DataPool.root.GetBuildingMoneyBonusFromLevel(vhs_DataArbeit.root.level, 0);
				int		next	= vhs_DataPool.root.GetBuildingMoneyBonusFromLevel(_buildingData._level, 0);
				// The difference is shown as a percent; for example, prev 5 and next 10 gives "5
				// %".
				if(prev < next){
					_buildingbonusmoney	= "報酬金額が " + (next - prev) + " % 上がった\n";
				}
				// ボーナスドロップ増加
				prev	= vhs_DataPool.root.GetBuildingDropBonusFromLevel(vhs_DataArbeit.root.level, 0);
				next	= vhs_DataPool.root.GetBuildingDropBonusFromLevel(_buildingData._level, 0);
				if(prev < next){
					// Integer division by 100; for example, prev 0 and next 250 gives "2 %", and a
					// rise below 100 gives "0 %".
					_buildingbonusdrop	= "報酬ドロップ確率が " + (next - prev) / 100 + " % 上がった\n";
				}
				// アルバイト開放
				if(vhs_DataPool.root.CheckOpenArbiet(vhs_DataArbeit.root.buildingid, _buildingData._level)){
					_buildingopenarbeit = "新しいアルバイトが追加されました";
					// The newline is added only when a bonus line comes before the unlock message.
					if(_buildingbonusmoney != string.Empty || _buildingbonusdrop != string.Empty){
						_buildingopenarbeit = "\n" + _buildingopenarbeit;
					}
				}
			}

			// 建物経験値
			_buildingExp = 1;
			// A building at or above its max level earns no experience.
			if(_buildingData._data.maxlv <= _buildingData._level){
				_buildingExp = 0;
			}
		}
		_isSpecialLesson = false;
		if(vhs_DataArbeit.root.bonuslessonid != 0){
			_isSpecialLesson = true;
		}

		_alignment_list = vhs_DataArbeit.root.alignments;

		staticdata.battleability	ability = vhs_DataArbeit.root.abilitydata;
		if(ability != null){
			_abilityIconName = ability.abilityicon;
		}

		// Called last, so the base dialog sees every field set above.
		base.CreateScreen();
	}

	// ボタン押下処理
	protected override void ButtonClicked(string btnname)
	{
		switch (btnname) {
		case "Button_Ok":		// OKボタン
			// レベルアップしていれば専用画面
			if(_isLevelUp == true){
				// The level-up path leaves the return to the map to the event sequence, while the
				// else branch returns directly.
				vhs_EventController.root.SetLevelUpBuldingParams(
					_buildingName,
					_buildingbonusmoney,
					_buildingbonusdrop,
					_buildingopenarbeit,
					_buildinglevel);
				vhs_EventController.root.PlayLevelUpBuilding();
			} else {
				vhs_Controller.root.mainStatus.ReleaseMainMenuDisabled();
				vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_MAP);
			}
			break;
		case "Button_Skip":		// スキップボタン
			// Only sets the flag, and the base class acts on it.
			_isSkip = true;
			break;
		default:
			break;
		}
	}

	// レベルアップご
	private void OnLevelUp(string buttonname)
	{
		// Does the same as the non-level-up OK path, and also releases the common dialog first.
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);
		vhs_Controller.root.mainStatus.ReleaseMainMenuDisabled();
		vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_MAP);
	}

};
