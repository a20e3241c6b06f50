/*
 * Walks the player through the tutorial using _GUIDE, whose rows are {phase, screen, adventure ID,
 * next}. SetPhase makes the first row for a phase the current guide (_step). UpdateScreen, called
 * when a screen or dialog opens, brings _phase up toward the server's phase and plays the current
 * guide when its screen is showing. PlayGuide looks up or fetches the adventure and opens the
 * adventure dialog; when that closes, the listener or UpdateScreen carries on. NextTutorial moves
 * to the next row of the same phase, or saves the next phase to the server. The flags _played,
 * _loading and _playing block replays and input while a guide is pending.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using SCREEN_ID = vhs_ScreenController.SCREEN_ID;
using TUTORIAL_ID = vhs_ScreenController.TUTORIAL_ID;
using ADV = CONSTPARAM.DEF_adventure;

/// <summary>
/// チュートリアル管理
/// 段階（フェーズ）はサーバの userdata.tutorial_step と同じ番号。
/// 段階ごとのガイド（表示する画面とアドベンチャー）を順に進める。
/// </summary>
public class vhs_TutorialController : MonoBehaviour
{
	// 段階
	public const int PHASE_NULL = 0;																// 未開始
	public const int PHASE_TUTORIALSTART = 1;														// アセット取得済み
	public const int PHASE_UPDATETUTORIAL = 2;														// マスターデータ取得済み（オープニング・名前入力）
	public const int PHASE_MUSUMENAME = (int)TUTORIAL_ID.TUTORIAL_10_GRADUATION_COMP;				// 新しい娘の名前入力
	public const int PHASE_INITIALIZED = CONSTPARAM.DEF_TUTORIAL.END_STEP_FES;					// 終了

	/// <summary>
	/// These phases are one past their enum steps and have no enum member of their own; they exist
	/// only in _GUIDE.
	/// </summary>
	private const int _PHASE_FESTIVAL_OPEN = (int)TUTORIAL_ID.TUTORIAL_24_THEMEBATTLE_COMP + 1;		// お祭りの案内
	private const int _PHASE_FESTIVAL_WIN = (int)TUTORIAL_ID.TUTORIAL_26_FESTIVAL_MUSUME_MEET + 1;	// お祭りの初戦後

	// 個別に参照される段階
	public static class _TUTORIAL_PHASE
	{
		public const int _GACHA_GET_TICKET = (int)TUTORIAL_ID.TUTORIAL_21_SHOP_GACHA;
	}

	// チュートリアル娘の立ち絵（アドベンチャーで今の娘の立ち絵に差し替える）
	private const string _TUTORIAL_MUSUME_IMAGE = "st_3100011";

	// メインメニューのボタン名
	private const string _MAIN_MENU_BUTTON = "MainMenuButton_";

	// ガイド：{ 段階, 表示する画面, アドベンチャーID(0:なし), NextTutorialで進む段階(同じ段階:次のガイド / 0:サーバの処理で進む) }
	private static readonly int[,] _GUIDE = {
		{ PHASE_UPDATETUTORIAL, (int)SCREEN_ID.SCREEN_NAME_ENTRY, 0, PHASE_UPDATETUTORIAL },									// オープニング（ボタン待ち）
		{ PHASE_UPDATETUTORIAL, (int)SCREEN_ID.SCREEN_NAME_ENTRY, ADV.ID_TUTORIAL_EVENT_1, (int)TUTORIAL_ID.TUTORIAL_03_WORK_SELECT },	// 名前入力
		{ (int)TUTORIAL_ID.TUTORIAL_03_WORK_SELECT, (int)SCREEN_ID.SCREEN_MAP, ADV.ID_TUTORIAL_EVENT_2, 0 },
		{ (int)TUTORIAL_ID.TUTORIAL_04_WORK_PUZZLE, (int)SCREEN_ID.SCREEN_MAP, ADV.ID_TUTORIAL_EVENT_3, 0 },
		{ (int)TUTORIAL_ID.TUTORIAL_05_WORK_REWARD, (int)SCREEN_ID.SCREEN_PUZZLE_RESULT, ADV.ID_TUTORIAL_EVENT_4, 0 },
		{ (int)TUTORIAL_ID.TUTORIAL_06_WORK_EVALL, (int)SCREEN_ID.SCREEN_PUZZLE_RESULT, ADV.ID_TUTORIAL_EVENT_5, 0 },
		{ (int)TUTORIAL_ID.TUTORIAL_07_THEMEBATTLE_SELECT, (int)SCREEN_ID.SCREEN_MAP, ADV.ID_TUTORIAL_EVENT_6, 0 },
		{ (int)TUTORIAL_ID.TUTORIAL_08_THEMEBATTLE_COMP, (int)SCREEN_ID.SCREEN_MAP, ADV.ID_TUTORIAL_EVENT_7, (int)TUTORIAL_ID.TUTORIAL_09_GRADUATION },
		{ (int)TUTORIAL_ID.TUTORIAL_09_GRADUATION, (int)SCREEN_ID.SCREEN_MAP, ADV.ID_TUTORIAL_EVENT_8, (int)TUTORIAL_ID.TUTORIAL_10_GRADUATION_COMP },
		{ (int)TUTORIAL_ID.TUTORIAL_10_GRADUATION_COMP, (int)SCREEN_ID.SCREEN_MUSUME_NAME_ENTRY, ADV.ID_TUTORIAL_EVENT_9, (int)TUTORIAL_ID.TUTORIAL_11_JOB_SELECT },
		{ (int)TUTORIAL_ID.TUTORIAL_11_JOB_SELECT, (int)SCREEN_ID.SCREEN_MAP, ADV.ID_TUTORIAL_EVENT_10, 0 },
		{ (int)TUTORIAL_ID.TUTORIAL_12_JOB_WORK_SELECT, (int)SCREEN_ID.SCREEN_MAP, ADV.ID_TUTORIAL_EVENT_11, 0 },
		{ (int)TUTORIAL_ID.TUTORIAL_13_JOB_WORK_PUZZLE, (int)SCREEN_ID.SCREEN_MAP, ADV.ID_TUTORIAL_EVENT_12, 0 },
		{ (int)TUTORIAL_ID.TUTORIAL_14_JOB_WORK_REWARD, (int)SCREEN_ID.SCREEN_PUZZLE_RESULT, ADV.ID_TUTORIAL_EVENT_13, 0 },
		{ (int)TUTORIAL_ID.TUTORIAL_15_JOB_WORK_EVALL, (int)SCREEN_ID.SCREEN_PUZZLE_RESULT, ADV.ID_TUTORIAL_EVENT_14, 0 },
		{ (int)TUTORIAL_ID.TUTORIAL_16_SKILL_TRAINING_SELECT, (int)SCREEN_ID.SCREEN_MAP, ADV.ID_TUTORIAL_EVENT_15, 0 },
		{ (int)TUTORIAL_ID.TUTORIAL_17_SKILL_TRAINING_PUZZLE, (int)SCREEN_ID.SCREEN_MAP, ADV.ID_TUTORIAL_EVENT_16, 0 },
		{ (int)TUTORIAL_ID.TUTORIAL_18_SKILL_TRAINING_REWARD, (int)SCREEN_ID.SCREEN_PUZZLE_RESULT, ADV.ID_TUTORIAL_EVENT_17, 0 },
		{ (int)TUTORIAL_ID.TUTORIAL_19_SKILL_TRAINING_EVALL, (int)SCREEN_ID.SCREEN_PUZZLE_RESULT, ADV.ID_TUTORIAL_EVENT_18, 0 },
		{ (int)TUTORIAL_ID.TUTORIAL_20_SKILL_TRAINING_COMP, (int)SCREEN_ID.SCREEN_MAP, ADV.ID_TUTORIAL_EVENT_19, (int)TUTORIAL_ID.TUTORIAL_21_SHOP_GACHA },
		{ (int)TUTORIAL_ID.TUTORIAL_21_SHOP_GACHA, (int)SCREEN_ID.SCREEN_GACHALIST, ADV.ID_TUTORIAL_EVENT_20, 0 },
		{ (int)TUTORIAL_ID.TUTORIAL_22_BATTLE_EQUIPMENT, (int)SCREEN_ID.SCREEN_CHARACTERTOP, ADV.ID_TUTORIAL_EVENT_21, 0 },
		{ (int)TUTORIAL_ID.TUTORIAL_23_THEMEBATTLE, (int)SCREEN_ID.SCREEN_MAP, ADV.ID_TUTORIAL_EVENT_22, 0 },
		{ (int)TUTORIAL_ID.TUTORIAL_24_THEMEBATTLE_COMP, (int)SCREEN_ID.SCREEN_MAP, ADV.ID_TUTORIAL_EVENT_23, _PHASE_FESTIVAL_OPEN },
		{ _PHASE_FESTIVAL_OPEN, (int)SCREEN_ID.SCREEN_MAP, ADV.ID_TUTORIAL_EVENT_24, (int)TUTORIAL_ID.TUTORIAL_26_FESTIVAL_MUSUME_MEET },
		{ (int)TUTORIAL_ID.TUTORIAL_26_FESTIVAL_MUSUME_MEET, (int)SCREEN_ID.SCREEN_BATTLE_OFFICIAL_TOP, ADV.ID_TUTORIAL_FESTIVAL_1, 0 },
		{ _PHASE_FESTIVAL_WIN, (int)SCREEN_ID.SCREEN_MAP, ADV.ID_TUTORIAL_FESTIVAL_2, PHASE_INITIALIZED },
	};

	private int _phase = PHASE_NULL;
	private int _step = -1;					// 今のガイド（_GUIDEの行。なければ-1）
	private bool _played;					// 今のガイドを表示したか
	private bool _loading;					// ガイドのアドベンチャーを取得中
	private bool _playing;					// ガイドのアドベンチャーを再生中
	private Action<string> _listener;		// ガイドのアドベンチャーが終わった時に呼ぶ

	public int GetPhase()
	{
		return _phase;
	}

	/// <summary>
	/// 段階を設定し、その段階の最初のガイドへ
	/// </summary>
	public void SetPhase(int phase)
	{
		_phase = phase;
		_step = -1;
		_played = false;
		// Takes the first row for the phase. NextTutorial moves on with _step++, so the rows of
		// one phase have to be adjacent and in play order. A phase with no row leaves _step at -1,
		// which turns off guides, NextTutorial and the menu redirect in CheckButton.
		for (int i = 0; i < _GUIDE.GetLength(0); i++) {
			if (_GUIDE[i, 0] == phase) {
				_step = i;
				break;
			}
		}
	}

	public void ResetPhase()
	{
		SetPhase(PHASE_NULL);
		// Unlike SetPhase alone, this also drops a pending fetch, playback state and the listener.
		_loading = false;
		_playing = false;
		_listener = null;
	}

	/// <summary>
	/// チュートリアル中か（お祭りの段階より前）
	/// </summary>
	public bool CheckTutorial()
	{
		return _phase < CONSTPARAM.DEF_TUTORIAL.END_STEP;
	}

	public void SetListener(Action<string> listener)
	{
		_listener = listener;
	}

	/// <summary>
	/// 残りの段階のアドベンチャーをまとめて取得する
	/// </summary>
	public void InitializeTutorial(Action<string> listener, int phase)
	{
		List<int> ids = new List<int>();
		for (int i = 0; i < _GUIDE.GetLength(0); i++) {
			// Collects the adventure IDs of every row from the given phase on, skipping rows with
			// ID 0; phases compare as numbers, so the table's phase column has to rise.
			if (_GUIDE[i, 0] >= phase && _GUIDE[i, 2] != 0) {
				ids.Add(_GUIDE[i, 2]);
			}
		}
		if (ids.Count == 0) {
			// Nothing left to fetch: the listener is called at once with the same "rc_normal" that
			// a successful request gives.
			listener("rc_normal");
			return;
		}
		vhs_Controller.root.networkController.GetTutorialAdventure(ids.ToArray(), listener);
	}

	/// <summary>
	/// 段階に合わせてメインメニューを制限する
	/// </summary>
	public void UpdateTutorial()
	{
		if (CheckTutorial()) {
			vhs_Controller.root.mainStatus.SetMainMenuDisabled(vhs_MainStatus.MENU.MAP);
		} else {
			vhs_Controller.root.mainStatus.ReleaseMainMenuDisabled();
		}
	}

	/// <summary>
	/// 画面（ダイアログなら SCREEN_NULL と名前）が開いた：サーバで進んだ段階に合わせ、この画面のガイドを出す
	/// </summary>
	public void UpdateScreen(SCREEN_ID screen, string dialogname)
	{
		if (screen == SCREEN_ID.SCREEN_DOWNLOADING) {
			return;	// マスタデータを取得する前
		}
		int serverphase = vhs_DataPool.root.GetTutorialPhase();
		// Dialogs arrive as SCREEN_NULL. The phase catch-up then uses the screen underneath, but
		// no guide is played for a dialog.
		SCREEN_ID current = screen == SCREEN_ID.SCREEN_NULL ? vhs_Controller.root.screenController.GetCurrentScreen() : screen;
		// Once the phase is PHASE_INITIALIZED, the server phase no longer moves it.
		int phase = _phase == PHASE_INITIALIZED ? _phase : GetNextPhase(current, serverphase);
		if (phase != _phase) {
			Debug.Log("vhs_TutorialController.UpdateScreen( phase:" + _phase + " -> " + phase + " server:" + serverphase + " )");
			SetPhase(phase);
			UpdateTutorial();
		}
		if (screen == SCREEN_ID.SCREEN_NULL) {
			return;
		}
		// Each row's guide plays at most once, only on its own screen, and never while another
		// guide is being fetched or shown.
		if (_step < 0 || _played || _loading || _playing || (SCREEN_ID)_GUIDE[_step, 1] != screen) {
			return;
		}
		Debug.Log("vhs_TutorialController.UpdateScreen( " + screen + " " + dialogname + " phase:" + _phase + " guide:" + _GUIDE[_step, 2] + " )");
		PlayGuide();
	}

	// サーバで進んだ段階へ。途中の段階（サーバの処理で進む段階）のこの画面のガイドは、出していなければ一段ずつ出してから
	private int GetNextPhase(SCREEN_ID screen, int serverphase)
	{
		// Stays put while a guide is pending, or when the server is not ahead.
		if (serverphase <= _phase || _loading || _playing) {
			return _phase;
		}
		// An unplayed guide on this screen, for a phase the server advances (next 0), holds the
		// phase so it shows before any jump.
		if (_step >= 0 && !_played && _GUIDE[_step, 3] == 0 && (SCREEN_ID)_GUIDE[_step, 1] == screen) {
			return _phase;
		}
		for (int i = 0; i < _GUIDE.GetLength(0); i++) {
			// Steps to the first server-advanced row between here and the server phase that
			// belongs to this screen. Example: _phase is TUTORIAL_03_WORK_SELECT with its guide
			// played, the screen is SCREEN_MAP, and the server is past TUTORIAL_04_WORK_PUZZLE. If
			// that value lies between them, the 04 row is returned, so its guide shows before the
			// jump to serverphase.
			if (_GUIDE[i, 0] > _phase && _GUIDE[i, 0] < serverphase && _GUIDE[i, 3] == 0 && (SCREEN_ID)_GUIDE[i, 1] == screen) {
				return _GUIDE[i, 0];
			}
		}
		return serverphase;
	}

	/// <summary>
	/// 通信エラー：取得中のガイドをやめ、エラーダイアログが閉じた後に出し直す
	/// </summary>
	public void UpdateScreenError()
	{
		if (!_loading) {
			return;
		}
		// Clearing _loading makes OnGetAdventure ignore the late reply. Clearing _played lets the
		// next UpdateScreen try the guide again.
		_loading = false;
		_played = false;
	}

	/// <summary>
	/// 次のガイドへ。段階の最後なら次の段階をサーバに保存して、その画面へ
	/// </summary>
	public void NextTutorial(string result)
	{
		if (_step < 0) {
			return;
		}
		int next = _GUIDE[_step, 3];
		// A next of 0 means the server's own processing advances the phase, so the call does
		// nothing.
		if (next == 0) {
			return;
		}
		if (next == _phase) {
			// This assumes the following row exists for the same phase. If its screen isn't
			// showing, UpdateScreen plays it later, when that screen opens.
			_step++;
			_played = false;
			if ((SCREEN_ID)_GUIDE[_step, 1] == vhs_Controller.root.screenController.GetCurrentScreen()) {
				PlayGuide();
			}
			return;
		}
		UpdatePhase(next, OnNextPhase);
	}

	private void OnNextPhase(string result)
	{
		if (result != "rc_normal") {
			return;
		}
		// A phase without a guide row falls back to the map. If the target screen is already
		// showing, UpdateScreen is called directly to play its guide.
		SCREEN_ID screen = _step < 0 ? SCREEN_ID.SCREEN_MAP : (SCREEN_ID)_GUIDE[_step, 1];
		if (screen != vhs_Controller.root.screenController.GetCurrentScreen()) {
			vhs_Controller.root.screenController.SetScreen(screen);
			return;
		}
		UpdateScreen(screen, string.Empty);
	}

	/// <summary>
	/// 段階をサーバに保存し、保存できたら設定する
	/// </summary>
	public void UpdatePhase(int phase, Action<string> listener)
	{
		vhs_Controller.root.networkController.UpdateTutorialPhase(phase, (string result) => {
			if (result == "rc_normal") {
				// The phase changes only after the server confirms it; the listener gets the
				// result either way.
				SetPhase(phase);
				UpdateTutorial();
			}
			listener(result);
		});
	}

	/// <summary>
	/// ボタンを受け付けるか：ガイドのアドベンチャー中はそのダイアログのボタンだけ
	/// </summary>
	public bool CheckButton(string buttonname, bool longpress, string rootname)
	{
		// チュートリアル中のメインメニューは閉じていて（vhs_MainStatus.SetMainMenuDisabled）、開いているボタンはガイドの画面へ
		if (!_loading && !_playing && CheckTutorial() && _step >= 0 && buttonname.StartsWith(_MAIN_MENU_BUTTON) && !vhs_Controller.root.mainStatus.GetMainMenuEnabled()) {
			// A main menu button pressed while the menu is disabled never runs: it brings up the
			// guide's screen if that isn't showing, and is refused either way.
			SCREEN_ID screen = (SCREEN_ID)_GUIDE[_step, 1];
			if (screen != vhs_Controller.root.screenController.GetCurrentScreen()) {
				vhs_Controller.root.screenController.SetScreen(screen);
			}
			return false;
		}
		if (!_loading && !_playing) {
			return true;
		}
		// While a guide is being fetched or played, only buttons under a root whose name starts
		// with DIALOG_ADVENTURE's name get through.
		if (rootname.StartsWith(vhs_DialogController.DIALOG_ID.DIALOG_ADVENTURE.ToString())) {
			return true;
		}
		Debug.Log("vhs_TutorialController.CheckButton( refused " + rootname + "/" + buttonname + (longpress ? " long" : "") + " )");
		return false;
	}

	/// <summary>
	/// チュートリアル中はチュートリアル娘の立ち絵を今の娘の立ち絵にする
	/// </summary>
	public string ReplaceImage(string filename)
	{
		if (filename != _TUTORIAL_MUSUME_IMAGE || !CheckTutorial()) {
			return filename;
		}
		// Before the new girl has been named, the image chosen by favorability is used; from that
		// phase on, the current girl's image is used.
		if (_phase < PHASE_MUSUMENAME) {
			return vhs_DataPool.root.GetMusumeImageFromFavorability();
		}
		return vhs_DataPool.root.GetMusumeImage();
	}

	// 今のガイドのアドベンチャーを出す（一括取得になければ個別に取得）
	private void PlayGuide()
	{
		// Marked before any fetch, so repeated UpdateScreen calls can't start a second one; a
		// failed fetch resets it.
		_played = true;
		int id = _GUIDE[_step, 2];
		if (id == 0) {
			return;
		}
		adventuredata_t[] data = null;
		// Without bulk data, or when the bulk lookup gives null, the single adventure is fetched
		// from the server.
		if (DATAPOOL.root.talkdata_bulk != null) {
			data = vhs_DataPool.root.GetTutorialAdventure(id);
		}
		if (data != null) {
			OpenAdventure(data);
			return;
		}
		_loading = true;
		vhs_Controller.root.networkController.GetTutorialAdventureFromID(id, OnGetAdventure);
	}

	private void OnGetAdventure(string result)
	{
		if (!_loading) {
			return;
		}
		_loading = false;
		if (result != "rc_normal") {
			_played = false;
			return;
		}
		OpenAdventure(vhs_DataPool.root.GetAdventure());
	}

	private void OpenAdventure(adventuredata_t[] data)
	{
		_playing = true;
		vhs_DataAdventure.root.SetAdventureData(data);
		vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_ADVENTURE, OnPlayAdventure);
	}

	private void OnPlayAdventure(string result)
	{
		_playing = false;
		// A set listener takes over, so UpdateScreen isn't called here. The listener also stays
		// set until SetListener or ResetPhase replaces it.
		if (_listener != null) {
			_listener(result);
			return;
		}
		UpdateScreen(vhs_Controller.root.screenController.GetCurrentScreen(), string.Empty);	// この画面の次のガイドへ
	}
}
