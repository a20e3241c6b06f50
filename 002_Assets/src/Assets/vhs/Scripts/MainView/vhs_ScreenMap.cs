/*
 * Runs the town map screen. CreateScreen records the bonus buildings and the waiting talk event
 * IDs, marks the map menu, and finishes base creation only when the map update calls back. Once
 * the screen has opened, it gives the tutorial controller its callback; if no tutorial holds the
 * screen, CheckPopup shows a chain of after-display notices in a fixed order. Training, battle and
 * building buttons store the target button and next screen in _button and _nextscreen, run a rival
 * event check, zoom the map onto that button, and then switch screens. Each link in this chain is
 * a callback. OnCloseScreen removes the tutorial listener again.
 */
using UnityEngine;

using SCREEN_ID = vhs_ScreenController.SCREEN_ID;

/// <summary>
/// 街（マップ）画面。街は常駐の /Map（vhs_Map）で、そのボタンはルート名 "Map" でここに届く
/// </summary>
public class vhs_ScreenMap : vhs_ScreenBase
{
	/// <summary>
	/// Building buttons are named with this prefix followed by the building id, for example
	/// "Button_Building_12" for building 12; ButtonClicked parses the suffix.
	/// </summary>
	private const string	_BUILDING_LABEL = "Button_Building_";

	/// <summary>
	/// Set together with _nextscreen in ButtonClicked and read two callbacks later, in OnCheckEvent
	/// and then OnScaleUp.
	/// </summary>
	private string			_button;			// 拡大する街のボタン
	private SCREEN_ID		_nextscreen;		// 拡大後の画面
	/// <summary>
	/// Set to 0 in OnFinishScreen and post-incremented by each CheckPopup call, so it always names
	/// the next step to try.
	/// </summary>
	private int				_popup;				// 表示後の案内の段階

	public override void CreateScreen()
	{
		vhs_DataPool.root.SetBonusBuilding();
		// Each ID is 0 when there is no talk event of that type or its talk_id is empty; see
		// GetTalkEventID.
		vhs_DataAdventure.root._musumeAdventureID	= GetTalkEventID(4);	// 都イベント
		vhs_DataAdventure.root._mapAdventureID		= GetTalkEventID(2);	// 学校イベント
		vhs_DataAdventure.root._jobDiagnoseID		= GetTalkEventID(3);	// 診断イベント
		vhs_Controller.root.mainStatus.SetMainMenuSelected(vhs_MainStatus.MENU.MAP);
		// base.CreateScreen waits in OnUpdateMap, so the screen is not created until the map
		// update has reported back.
		vhs_Controller.root.mapController.UpdateMap(true, OnUpdateMap);
	}

	private void OnUpdateMap(string result)
	{
		base.CreateScreen();
	}

	public override void OnFinishScreen()
	{
		// FinishOpenScreen はマップのチュートリアルを更新しないのでここで行う
		vhs_Controller.root.tutorialController.SetListener(OnTutorialAdventure);
		vhs_Controller.root.tutorialController.UpdateScreen(SCREEN_ID.SCREEN_MAP, string.Empty);
		// While a tutorial is active or the phase is 27, no notice chain starts; the tutorial
		// callback drives the screen instead.
		if (vhs_Controller.root.tutorialController.CheckTutorial() || vhs_Controller.root.tutorialController.GetPhase() == 27) {
			return;
		}
		// Restarts the chain at the rival battle talk each time the screen finishes opening.
		_popup = 0;
		CheckPopup(string.Empty);
	}

	public override void OnCloseScreen()
	{
		vhs_Controller.root.tutorialController.SetListener(null);
	}

	// チュートリアルの案内が終わった
	private void OnTutorialAdventure(string result)
	{
		// Phases 8, 25 and 27 move the tutorial forward, phase 9 plays graduation, and every other
		// phase ignores the callback.
		switch (vhs_Controller.root.tutorialController.GetPhase()) {
		case 8:
		case 25:
		case 27:
			vhs_Controller.root.tutorialController.NextTutorial(string.Empty);
			break;
		case 9:
			vhs_EventController.root.PlayGraduation();
			break;
		}
	}

	// 表示後の案内を順に出す（それぞれの終わりにここへ戻る）
	private void CheckPopup(string result)
	{
		vhs_DataCommon common = vhs_DataCommon.root;
		// The post-increment returns this step and moves _popup on, so when an event calls
		// CheckPopup back, the chain resumes at the following step. Steps that return wait for a
		// callback; steps that break have nothing to show and fall to the recursive call below.
		// For example, with _popup at 2 and no new building, step 2 breaks and step 3 runs at
		// once.
		switch (_popup++) {
		case 0:		// バトル後の会話
			vhs_EventController.root.CheckRivalBattleFinishEvent(vhs_DataPool.root.GetCurrentDate(), CheckPopup);
			return;
		case 1:		// ストレス発散
			vhs_EventController.root.PlayStressDown(CheckPopup);
			return;
		case 2:		// 新しい建物（街を拡大するので開き直す）
			if (vhs_EventController.root.GetNewBuilding() != 0) {
				// The callback is ReturnToMap, not CheckPopup, so the chain does not resume at
				// step 3 from this point.
				vhs_EventController.root.PlayNewBuilding(ReturnToMap);
				return;
			}
			break;
		case 3:		// ジョブ解放
			if (vhs_EventController.root.GetUnlockJob() != 0) {
				vhs_EventController.root.PlayUnlock(CheckPopup);
				vhs_EventController.root.InitializeUnlockJob();
				return;
			}
			break;
		case 4:		// ログインボーナス
			int count = DATAPOOL.root.userdata.loginbonus_count;
			// The bonus shows only when flagged or reported by CheckLoginBonus, and only if the
			// count differs from the last one shown; for example, last 3 and count 3 skips. The
			// screen switch passes no callback, so the chain ends here.
			if ((common.updateLoginBonus || vhs_DataPool.root.CheckLoginBonus()) && common.lastloginBonus != count) {
				common.updateLoginBonus = false;
				common.lastloginBonus = count;
				vhs_Controller.root.screenController.SetScreen(SCREEN_ID.SCREEN_LOGIN_BONUS);
				return;
			}
			break;
		case 5:		// お知らせ
			// The flag stays set after the first time, so the information page opens through this
			// step at most once.
			if (!common.popupInformation) {
				common.popupInformation = true;
				OpenInformation(CheckPopup);
				return;
			}
			break;
		case 6:		// 新しい日
			int date = vhs_DataPool.root.GetCurrentDate();
			// The stored date is updated either way; for example, lastdate 5 and date 6 play the
			// daily event, and the next pass compares 6 with 6 and skips it.
			bool newday = common.lastdate < date;
			common.lastdate = date;
			if (newday) {
				vhs_EventController.root.PlayDaily(CheckPopup);
				return;
			}
			break;
		case 7:		// バトル開始
			int status = vhs_DataPool.root.CheckBattleStatus();
			// Plays only on a change into status 2; 1 followed by 2 plays it, but 2 followed by 2
			// does not.
			bool start = status == 2 && common.lastbattlestatus != 2;
			common.lastbattlestatus = status;
			if (start) {
				vhs_EventController.root.PlayStartBattle(CheckPopup);
				return;
			}
			break;
		case 8:		// 学校レベルアップ
			int level = vhs_DataPool.root.GetSchoolLevel();
			int last = common.lastschoollevel;
			common.lastschoollevel = level;
			// -1 means no level was recorded yet, so the first pass only stores the level; last 3
			// and level 4 then plays the level-up from 3 to 4.
			if (last != -1 && last < level) {
				vhs_EventController.root.PlayLevelUpTown(last, level, CheckPopup);
				return;
			}
			break;
		case 9:		// 卒業
			if (vhs_DataPool.root.CheckLastDay()) {
				// PlayGraduation takes no callback, so the chain stops after it.
				vhs_EventController.root.PlayGraduation();
				return;
			}
			break;
		case 10:	// 今日の会話
			// This is the last step: its callback brings _popup to 11, which falls to default and
			// ends the chain.
			vhs_EventController.root.CheckEventAdventure(SCREEN_ID.SCREEN_MAP, CheckPopup);
			return;
		default:
			return;
		}
		// Reached only by steps that broke, so the next step is tried immediately.
		CheckPopup(result);
	}

	private void ButtonClicked(string btnname)
	{
		// Training and battle go through a rival check and a zoom before the screen changes; the
		// event, mission, campaign and information buttons act at once.
		switch (btnname) {
		case "Button_Trainning":	// 授業
			_button = btnname;
			_nextscreen = SCREEN_ID.SCREEN_SELECTDIFFICULTY;
			vhs_EventController.root.CheckRivalTrainningEvent(OnCheckEvent);
			return;
		case "Button_Battle":		// テーマバトル
			_button = btnname;
			_nextscreen = SCREEN_ID.SCREEN_BATTLESELECT;
			vhs_EventController.root.CheckRivalBattleEvent(OnCheckEvent);
			return;
		case "Button_Event_0":		// 都イベント
			vhs_EventController.root.CheckMapTalkEvent(4);
			return;
		case "Button_Event_1":		// 学校イベント
			vhs_EventController.root.CheckMapTalkEvent(2);
			return;
		case "Button_Event_2":		// 診断イベント
			vhs_EventController.root.CheckMapTalkEvent(3);
			return;
		case "Button_Mission":		// ミッション
			vhs_Controller.root.screenController.SetScreen(SCREEN_ID.SCREEN_MISSION);
			return;
		case "Button_Campaign":		// APキャンペーン
			vhs_Controller.root.screenController.SetScreen(SCREEN_ID.SCREEN_AP_CAMPAIGN_TOP);
			return;
		case "Button_Information":	// お知らせ
			OpenInformation(null);
			return;
		}
		if (btnname.StartsWith(_BUILDING_LABEL)) {	// 建物のアルバイト
			_button = btnname;
			_nextscreen = SCREEN_ID.SCREEN_ARBEIT;
			// The building id goes to the shared vhs_DataArbeit.root before the rival check;
			// int.Parse throws if the suffix is not an integer.
			vhs_DataArbeit.root.buildingid = int.Parse(btnname.Substring(_BUILDING_LABEL.Length));
			vhs_EventController.root.CheckRivalArbeitEvent(vhs_DataArbeit.root.buildingid, OnCheckEvent);
		}
	}

	// ライバルの会話の後、ボタンへ拡大して次の画面へ
	private void OnCheckEvent(string result)
	{
		// Zooms onto the button stored in ButtonClicked, then OnScaleUp opens the stored next
		// screen.
		vhs_Controller.root.mapController.ScaleUp(_button, OnScaleUp);
	}

	private void OnScaleUp(string result)
	{
		vhs_Controller.root.screenController.SetScreen(_nextscreen);
	}

	/// <summary>
	/// Fills the shared web view data (information URL, 80 top and bottom margins) before opening
	/// the dialog. The notice chain passes CheckPopup so it continues after the dialog; the button
	/// passes null.
	/// </summary>
	private void OpenInformation(System.Action<string> listener)
	{
		vhs_DataWebView.root.JavaScript = string.Empty;
		vhs_DataWebView.root.Url = vhs_Define.INFOMATION_PATH;
		vhs_DataWebView.root.MarginLeft = 0;
		vhs_DataWebView.root.MarginTop = 80;
		vhs_DataWebView.root.MarginRight = 0;
		vhs_DataWebView.root.MarginBottom = 80;
		vhs_DataWebView.root.DialogId = vhs_DialogController.DIALOG_ID.DIALOG_WEB_VIEW_MAINETENANCE_INFO;
		vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_WEB_VIEW_MAINETENANCE_INFO, listener);
	}

	private int GetTalkEventID(int type)
	{
		// Asks for the talk event of the given type and returns 0 when none is found or its id is
		// empty; a non-numeric talk_id makes int.Parse throw.
		talkevent_t talk = vhs_DataPool.root.GetTalkEventFromType(type, -1);
		if (talk == null || string.IsNullOrEmpty(talk.talk_id)) {
			return 0;
		}
		return int.Parse(talk.talk_id);
	}
}
