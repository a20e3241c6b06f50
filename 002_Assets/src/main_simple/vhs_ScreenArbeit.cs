/*
 * Shows one building's part-time job menu. CreateScreen hides the mission banner and asks the
 * network for the building's data. OnNetworkResult then loads the building, its job list for the
 * current level and its bonus into vhs_DataArbeit.root and this screen, builds one button per job
 * through InitScreen, and fills the mission banner before calling the base CreateScreen.
 * OnOpenScreen sets the map background unless the request failed. Clicking a job button stores
 * that job in vhs_DataArbeit.root.data and opens the detail dialog. The detail button makes a
 * second request whose result opens the mission detail dialog.
 */
using UnityEngine;
using System.Collections.Generic;

// アルバイトスクリーンクラス
public class vhs_ScreenArbeit : vhs_ScreenBuildingBase {
	// 定数定義
	private const int		_MAX_CHARACTERISTIC = 2;			// 特技最大数

	/// <summary>
	/// These values match the order of _NAME_CHARACTERISTIC_ICON_SPRITE.
	/// </summary>
	private const int		_TYPE_CHARACTERISTIC_ICON_EVIL		= 0;	// 特技アイコンタイプ悪
	private const int		_TYPE_CHARACTERISTIC_ICON_GOOD		= 1;	// 特技アイコンタイプ善
	private const int		_TYPE_CHARACTERISTIC_ICON_LADYLIKE	= 2;	// 特技アイコンタイプ恋
	private const int		_TYPE_CHARACTERISTIC_ICON_TOMBOY	= 3;	// 特技アイコンタイプ武

	/// <summary>
	/// Set by UpdateMissionInfomation and read by GetMissionStatus.
	/// </summary>
	private const int		_TYPE_MISSION_NONE		= 0;	// ミッションなし
	private const int		_TYPE_MISSION_NEXT		= 1;	// 次のミッション
	private const int		_TYPE_MISSION_COMPLETE	= 2;	// ミッション完了

	// Prefab
	public	GameObject		_prefabButton	= null;
	public	GameObject		_prefabItem		= null;
	/// <summary>
	/// Indexed like _data; entries skipped in InitScreen stay null.
	/// </summary>
	private	GameObject[]	_buttonArbeit;
	private	GameObject		_goDetailButton;		// グループ詳細ボタン
	private	GameObject		_goMissionTextBg;
	private	GameObject		_goNextMissionTextLabel;
	private	GameObject		_goCompleteMissionTextLabel;
	private	UILabel			_labelNextMissionText;
	private	UILabel			_labelCompleteMissionText;
	private	string			_baseMissionText;
	private int				_typeMission;

	private	int									_buildingid;
	/// <summary>
	/// The index in this list is the two-digit suffix of each button's name.
	/// </summary>
	private List<staticdata.parttimejob>		_data;	// 生成するパートタイムジョブリスト
	private BonusBuildingData					_bonusdata;

	private string[]	_NAME_CHARACTERISTIC_ICON_SPRITE ={
		"icon_evil", "icon_good", "icon_ladylike","icon_tomboy"	// 特技アイコンスプライ名
	};

	/// <summary>
	/// Buttons are named this prefix plus a two-digit index, for example MENU_03, and ButtonClicked
	/// parses the index back out.
	/// </summary>
	private	string	_BUTTON_LABEL		= "MENU_";
	/// <summary>
	/// ButtonClicked reads exactly two characters after this prefix as the index.
	/// </summary>
	private	string	_ICON_LABEL			= "Icon_";
	/// <summary>
	/// With this many buttons or fewer, the menu's drag component is removed.
	/// </summary>
	private	int		_BUTTON_VIEW_NUM	= 2;
	/// <summary>
	/// The vertical spacing between job buttons.
	/// </summary>
	private	float	_BUTTON_OFFSET		= 170f;

	// ミッション関連
	next_achievement_t				_nextAchievementInfo;
	/// <summary>
	/// Filled in OnNetworkResultDetail before the mission search uses it.
	/// </summary>
	staticdata.mission[]			_mission_list;

	// 画面生成
	public override void CreateScreen()
	{
		// 建物読み込み
		_buildingid = vhs_DataArbeit.root.buildingid;

		_goDetailButton = transform.Find("Camera/Anchor/Common_Button/Button_Detail").gameObject;
		_goMissionTextBg = transform.Find("Camera/Anchor/Panel_Window/Background_MissionText").gameObject;
		_goNextMissionTextLabel = transform.Find("Camera/Anchor/Panel_Label/Label_NextMissionText").gameObject;
		_goCompleteMissionTextLabel = transform.Find("Camera/Anchor/Panel_Label/Label_CompleteMissionText").gameObject;

		// Kept hidden until UpdateMissionInfomation decides whether a mission applies.
		_goDetailButton.SetActive(false);
		_goMissionTextBg.SetActive(false);
		_goNextMissionTextLabel.SetActive(false);
		_goCompleteMissionTextLabel.SetActive(false);

		_labelNextMissionText = _goNextMissionTextLabel.GetComponent<UILabel>();
		_labelCompleteMissionText = _goCompleteMissionTextLabel.GetComponent<UILabel>();

		vhs_Controller.root.mainStatus.InitializeBuilding();		// 建物初期化
		// The rest of the setup runs in OnNetworkResult once the response arrives.
		vhs_Controller.root.networkController.GetBuildingData(_buildingid, OnNetworkResult);
	}

	// 初期化
	public override void OnOpenScreen()
	{
		// After a failed request, the screen finishes opening without setting a background.
		if(_networkerror == true){
			vhs_Controller.root.screenController.FinishOpenScreen();
			return;
		}

		// 背景
		int		gra		= vhs_DataArbeit.root.buildingdata._data.building_gra[0];
		vhs_Controller.root.mapController.SetBg(gra.ToString(), -60.0f);

		base.OnOpenScreen();
	}

	// スクリーン初期化
	private void InitScreen()
	{
		// 建物ボーナスアイテム取得
		int		type	= 0;
		// Type 0 is used when the building has no bonus entry.
		if(_bonusdata != null){
			type	= _bonusdata._type;
		}
		// 建物レベル
		int		level	= vhs_DataArbeit.root.buildingdata._level;
		vhs_Controller.root.mainStatus.SetBuildingLevel(
			vhs_DataArbeit.root.buildingdata._level,
			vhs_DataArbeit.root.buildingdata._expS,
			vhs_DataArbeit.root.buildingdata._expT);
		vhs_Controller.root.mainStatus.SetBuildingExp(
			vhs_DataArbeit.root.buildingdata._exp,
			vhs_DataArbeit.root.buildingdata._expS,
			vhs_DataArbeit.root.buildingdata._expT);
		vhs_Controller.root.mainStatus.SetBuildingBonus(type);

		// num sizes the button array, while cnt counts only the buttons actually created.
		int		num	= _data.Count;
		int		cnt	= 0;
		_buttonArbeit = new GameObject[num];

		// ふきだしのテキストを指定
		string	guide_text		= vhs_DataArbeit.root.buildingdata._data.guide_text;		// 建物説明文書
		string	guide_name		= vhs_DataArbeit.root.buildingdata._data.guide_name;		// 建物案内人名前
		string	default_name	= transform.Find("Camera/Anchor/Panel_Fukidashi/Label_Name").GetComponent<UILabel>().text;
		// When the master guide name equals the label's default text, the name from the data pool
		// is shown instead.
		if(guide_name == default_name) {
			guide_name = vhs_DataPool.root.GetMusumeName();
		}

		transform.Find("Camera/Anchor/Panel_Fukidashi/Label").GetComponent<UILabel>().text		= guide_text;
		transform.Find("Camera/Anchor/Panel_Fukidashi/Label_Name").GetComponent<UILabel>().text= guide_name;

		UITexture	tex = transform.Find("Camera/Anchor/Panel_Image/Texture").GetComponent<UITexture> ();
		// The guide picture is loaded by the key "st_" followed by the guide id.
		tex.mainTexture = VGDownloader.DownloadManager.GetTextureLoader () ("st_" + vhs_DataArbeit.root.buildingdata._data.guide_id, string.Empty);

		// メニュー作成
		GameObject	menu = transform.Find("Camera/Anchor/Panel_Menu").gameObject;
		for(int i=0 ; i<num ; i++){
			// Null or ID 0 entries get no button.
			if(_data[i] == null || _data[i].ID == 0){ continue; }

			_buttonArbeit[i] = NGUITools.AddChild(menu, _prefabButton);

			// 新規アイコンの設定
			GameObject	icon_new;
			icon_new = _buttonArbeit[i].transform.Find ("New").gameObject;
			// Marks a job as new only if it unlocks above level 1, at exactly the current level,
			// and the experience is still at the level's start value _expS.
			if ((_data[i].openbuilding_lv > 1) && (vhs_DataArbeit.root.buildingdata._level == _data [i].openbuilding_lv) && (vhs_DataArbeit.root.buildingdata._exp == vhs_DataArbeit.root.buildingdata._expS)) {
				icon_new.SetActive (true);
			} else {
				icon_new.SetActive (false);
			}

			// タイトル
			UILabel	lb_title = _buttonArbeit[i].transform.Find("Label_Name").GetComponent<UILabel>();
			lb_title.text = _data[i].parttime;

			// たちの原が入っていたらお金表用
			if(_data[i].view.money != 0){
				// bm is the base money with the building bonus applied, lm is the base money with
				// the level bonus applied, and blm is lm with the building bonus applied.
				_buttonArbeit[i].transform.Find("Parts_Icon/Icon_Money").gameObject.SetActive(true);
				// ボーナス付きの表示
				int		bm	= vhs_DataPool.root.GetArbeitBonusMoney(
					_data[i].view.money, type);
				int		lm	= vhs_DataPool.root.GetLevelBonustMoney(
					_data[i].view.money, level);
				int		blm	= vhs_DataPool.root.GetArbeitBonusMoney(lm, type);
				vhs_Number.NumberColor	color	= vhs_Number.NumberColor.BASECOLOR;
				// Bonus type 1 draws the numbers in blue.
				if(type == 1){
					color = vhs_Number.NumberColor.BLUE;	// 得意
				}
				_buttonArbeit[i].transform.Find("Numbers_Money").gameObject.GetComponent<vhs_Number>().UpdateNumber("+" + vhs_TextFunction.AddComma(bm), color);
				// レベルアップで増えた分も表示
				if(blm != 0){
					_buttonArbeit[i].transform.Find("Numbers_Bonus").gameObject.GetComponent<vhs_Number>().UpdateNumber("+" + vhs_TextFunction.AddComma(blm), color);
				}
			}
			// たちのがちゃぽが入っていたらがちゃぽを表示
			if(_data[i].view.gachapoint != 0){
				_buttonArbeit[i].transform.Find("Parts_Icon/Icon_Gachapoint").gameObject.SetActive(true);
				// This writes to the same Numbers_Money label, so a job with both money and
				// gachapoint shows the gachapoint value.
				_buttonArbeit[i].transform.Find("Numbers_Money").gameObject.GetComponent<vhs_Number>().UpdateNumber("+" + vhs_TextFunction.AddComma(_data[i].view.gachapoint), vhs_Number.NumberColor.BASECOLOR);
			}

			// 体力消費
			_buttonArbeit[i].transform.Find("Numbers_Ap").gameObject.GetComponent<vhs_Number>().UpdateNumber("-" + _data[i].consume_ap, vhs_Number.NumberColor.BASECOLOR);

			// ストレス表示
			int		stress_total = vhs_DataPool.root.GetArbeitStress(_data[i]);
			_buttonArbeit[i].transform.Find("Numbers_Stress").gameObject.GetComponent<vhs_Number>().UpdateNumber("+" + stress_total, vhs_Number.NumberColor.BASECOLOR);

			// 泥アイコン
			GameObject		tmp_bkg	= _buttonArbeit[i].transform.Find("Parts_Item").gameObject;
			// cnt2 counts the drop icons actually added, and it is used below to shift the icon
			// row.
			int				len		= _data[i].byrandom.Length;
			int				cnt2	= 0;
			for(int j=0 ; j<len ; j++){
				int		itemid	= _data[i].byrandom[j].item;
				if(itemid == 0){ continue; }
				staticdata.item		item	= vhs_DataPool.root.GetSDItemID(itemid);
				// Items with no master data are skipped and are not counted.
				if(item == null){ continue; }
				// 新しく Prefab を生成し、親子関係を作る
				cnt2++;
				GameObject	item_icon = NGUITools.AddChild(tmp_bkg, _prefabItem);
				// さきほど生成した Prefab の objectレイヤを親と同じ物にする。
				NGUITools.SetLayer(item_icon, tmp_bkg.layer);

				vhs_IconImage	icon_image = item_icon.GetComponent<vhs_IconImage>();
				icon_image.Initialize(vhs_IconImage.TYPE.ITEM);
				icon_image.SetImage(item.itemicon);
				icon_image.SetButtonDisabled();
			}

			// メンババー影響
			List<staticdata.parttimejob_change>		changeList	= new List<staticdata.parttimejob_change>();
			int		count	= 0;	// アイコンの表示数
			for(int j=0 ; j<_data[i].change.Length ; j++){
				staticdata.parttimejob_change	change_data = _data[i].change[j];
				// メンバーチェンジ
				if((change_data.param == 1001 || change_data.param == 1004) && count < _MAX_CHARACTERISTIC){
					int		type2	= change_data.param;
					int		num2	= change_data.num;
					int		ind		= 1;
					// 1001 picks icon_good, or icon_evil when num is negative; 1004 picks
					// icon_tomboy, or icon_ladylike when num is negative.
					if(type2 == 1001){
						ind	= 1;
						if(num2 < 0){
							ind	= 0;
						}
					}
					if(type2 == 1004){
						ind	= 3;
						if(num2 < 0){
							ind	= 2;
						}
					}

					GameObject icon_characteristic	= _buttonArbeit[i].transform.Find("Icon_Characteristic" + count).gameObject;
					icon_characteristic.SetActive(true);
					UISprite	sprite = icon_characteristic.GetComponent<UISprite>();
					sprite.spriteName = _NAME_CHARACTERISTIC_ICON_SPRITE[ind];
					count++;
				}
			}

			Vector3		v = tmp_bkg.transform.localPosition;
			// Moves the icon row left by 55 for each icon past the first; for example, 3 icons
			// give -110 and 0 icons give +55.
			tmp_bkg.transform.localPosition = new Vector3(v.x - (cnt2-1) * 55, v.y, v.z);

			// Each button sits 170 below the previous one, so index 2 is at y = -340.
			_buttonArbeit[i].transform.localPosition = new Vector3(0, (0 - _BUTTON_OFFSET) * i, 0);
			_buttonArbeit[i].name = _BUTTON_LABEL + i.ToString("D2");
			cnt++;
		}

		// ボタン数が２つ以下であれば、スクロールしない
		if (cnt <= _BUTTON_VIEW_NUM) {
			Destroy(this.transform.Find("Camera/Anchor/Panel_Menu").gameObject.GetComponent<UIDraggablePanel>());
		}
	}

	// ボタン押下処理
	public void ButtonClicked(string btnname)
	{
		switch (btnname)
		{
		case "Button_Back":
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_MAP);
			break;
		case "Button_Detail":
			// The response is handled in OnNetworkResultDetail.
			vhs_Controller.root.networkController.GetMissionDetail(_nextAchievementInfo.ID, OnNetworkResultDetail);
			break;
		default:
			// 前方一致メニュー検索
			bool	isMenu	= false;
			bool	isIcon	= false;
			// IndexOf matches the label anywhere in the name, not only at its start.
			if(0 <= btnname.IndexOf(_BUTTON_LABEL)){
				isMenu		= true;
			}
			if(0 <= btnname.IndexOf(_ICON_LABEL)){
				isIcon		= true;
			}
			// ボタン
			if(isMenu == true){
				// Parses everything after the prefix; for example, "MENU_03" gives index 3, which
				// selects _data[3].
				int		index = int.Parse(btnname.Substring(_BUTTON_LABEL.Length));
				vhs_DataArbeit.root.data = _data[index];
				vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_ARBEIT_DETAIL);
			}
			// アイコン
			if(isIcon == true){
				// For example, "Icon_05" gives index 5.
				string	indexstring	= btnname.Substring(_ICON_LABEL.Length, 2);
				int		index = int.Parse(indexstring);
				vhs_DataArbeit.root.data = _data[index];
				vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_ARBEIT_DETAIL);
			}
			break;
		}
	}

	// 通信処理
	private void OnNetworkResult(string result){
		// On error, the base CreateScreen still runs so the screen transition can complete, and
		// ReturnToMap is handed to the error check.
		if(base.CheckNetworkError(result, ReturnToMap)){
			// 通信エラー処理
			base.CreateScreen();
			return;
		}
		// 建物ボード
		vhs_Controller.root.mainStatus.SetBoard("place_BD1" + _buildingid.ToString("D3"));
		vhs_Controller.root.screenController.PlaceBoardEnabled(true);
		// 建物情報
		vhs_DataArbeit.root.buildingdata = vhs_DataPool.root.GetBuildingDataFromID(vhs_DataArbeit.root.buildingid);
		_data = vhs_DataPool.root.GetArbeitByLevel(_buildingid, vhs_DataArbeit.root.buildingdata._level);
		_bonusdata = vhs_DataArbeit.root.GetBonusBuilding(_buildingid);

		// ボーナスアイテム取得
		int		type	= 0;
		if(_bonusdata != null){
			type	= _bonusdata._type;
		}
		// レベル
		int		level	= vhs_DataArbeit.root.buildingdata._level;
		vhs_Controller.root.mainStatus.SetBuildingLevel(
			vhs_DataArbeit.root.buildingdata._level,
			vhs_DataArbeit.root.buildingdata._expS,
			vhs_DataArbeit.root.buildingdata._expT);
		vhs_Controller.root.mainStatus.SetBuildingExp(
			vhs_DataArbeit.root.buildingdata._exp,
			vhs_DataArbeit.root.buildingdata._expS,
			vhs_DataArbeit.root.buildingdata._expT);
		vhs_Controller.root.mainStatus.SetBuildingBonus(type);

		// ミッション情報
		_nextAchievementInfo = DATAPOOL.root.parttimejob_enum_result.next_achievement;

		InitScreen();
		UpdateMissionInfomation();

		// Called after the menu and mission banner are built.
		base.CreateScreen();
	}

	private void UpdateMissionInfomation()
	{
		// 初期化
		_goDetailButton.SetActive(false);
		_goMissionTextBg.SetActive(false);
		_goNextMissionTextLabel.SetActive(false);
		_goCompleteMissionTextLabel.SetActive(false);

		_typeMission = _TYPE_MISSION_NONE;
		// Without a next achievement, the banner stays hidden and the type stays none.
		if(_nextAchievementInfo == null || _nextAchievementInfo.ID == 0){
			return ;
		}
		// before state
		_typeMission = _TYPE_MISSION_NEXT;
		// The mission counts as complete once the building level reaches its clear level.
		if(_nextAchievementInfo.clear_buildinglevel <= vhs_DataArbeit.root.buildingdata._level){
			_typeMission = _TYPE_MISSION_COMPLETE;
		}

		// update
		_goDetailButton.SetActive(true);
		_goMissionTextBg.SetActive(true);

		int		nextLevelInterval	= 0;
		string	replaceString		= string.Empty;

		switch(_typeMission)
		{
		case _TYPE_MISSION_NEXT:
			_goNextMissionTextLabel.SetActive(true);
			_baseMissionText = _labelNextMissionText.text;
			// レベル差計算
			nextLevelInterval = _nextAchievementInfo.clear_buildinglevel - vhs_DataArbeit.root.buildingdata._level;
			// 置換文字列作成
			replaceString = _baseMissionText.Replace("$LEVEL$", "" + nextLevelInterval);
			_labelNextMissionText.text = replaceString;
			break;
		case _TYPE_MISSION_COMPLETE:
			_goCompleteMissionTextLabel.SetActive(true);
			_baseMissionText = _labelCompleteMissionText.text;
			// 置換文字列作成
			nextLevelInterval = _nextAchievementInfo.clear_buildinglevel;
			replaceString = _baseMissionText.Replace("$LEVEL$", "" + nextLevelInterval);
			_labelCompleteMissionText.text = replaceString;
			break;
		}
	}

	// ミッションのIDからマスターデータを探索
	staticdata.mission
	SearchMissionDataFromID(int ID)
	{
		// A linear search that returns null when no mission has the ID.
		for ( int i = 0; i < _mission_list.Length; ++i ) {
			if (_mission_list [i].ID == ID) {
				return _mission_list [i];
			}
		}

		return null;
	}

	vhs_ScreenMission._MISSION_STATE
	GetMissionStatus(staticdata.mission mission)
	{
		// Returns HIDE when the mission type is none.
		switch(_typeMission)
		{
		case _TYPE_MISSION_NEXT:
			return vhs_ScreenMission._MISSION_STATE.DEFAULT;
		case _TYPE_MISSION_COMPLETE:
			return vhs_ScreenMission._MISSION_STATE.COMPLETE;
		}

		return vhs_ScreenMission._MISSION_STATE.HIDE;
	}
	private void
	OnNetworkResultDetail(string result)
	{
		// On error, no dialog is opened.
		if(CheckNetworkError(result)){ return; }

		// 未獲得ミッション情報を取得
		_mission_list = DATAPOOL.root.achievement_enum_result.mission_found;

		// The result can be null if the next achievement is not in mission_found.
		vhs_DataMission.root.data = SearchMissionDataFromID(_nextAchievementInfo.ID);
		// ミッションを達成しているかどうか
		vhs_DataMission.root.state = GetMissionStatus(vhs_DataMission.root.data);

		// ダイアログを呼び出す
		vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_MISSION_DETAIL);
	}
};
