/*
 * Runs every full-screen transition in the UI. A table of InvokeScreenMap rows, built once in
 * Start, maps each SCREEN_ID to a prefab under the Resources path Prefabs/Screen/, a board name, a
 * BGM number and flags for which shared status-bar parts to show. A transition runs in a fixed
 * order. SetScreen locks, masks input and may start the wipe's fade-out. OnFadeOut starts the
 * UpdateScreen coroutine, which destroys the old screen, applies the row's hide flags and
 * instantiates the new prefab. OnCreateScreen shows the remaining bar parts and starts the
 * fade-in, OnFadeIn switches BGM and opens the screen, and FinishOpenScreen lifts the mask and
 * notifies the tutorial controller. OnCreateScreen and FinishOpenScreen are public hooks this
 * class never calls itself, and all methods address the eight bar parts in _mainStatusParts by
 * fixed index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class vhs_ScreenController : MonoBehaviour 
{
	/// <summary>
	/// Root of the shared status bar; Start looks up its eight child parts by hierarchy path, so
	/// renaming or moving any of those children makes Start throw when it reads .gameObject from a
	/// null Transform.
	/// </summary>
	public GameObject _mainStatus;
	/// <summary>
	/// Full-screen input blocker: SetScreen activates it, and only FinishOpenScreen or
	/// ViewScreenMask(false) deactivate it, so input stays blocked for the whole transition.
	/// </summary>
	public GameObject _maskScreen;
	/// <summary>
	/// Wipe used for animated transitions: Start activates it so the first screen fades in through
	/// it, SetScreen reactivates it and calls FadeOut for a few ids, OnCreateScreen calls FadeIn,
	/// and OnFadeIn deactivates it at the end of every transition.
	/// </summary>
	public GameObject _wipeBat;
	/// <summary>
	/// Instantiated in Start only when no root object named SoundController exists yet.
	/// </summary>
	public GameObject _soundPrefab;

	// MainStatus.
	private const string BORAD_MAP = "place_map";
	/// <summary>
	/// Board names stored in InvokeScreenMap._board; any value other than BOARD_NONE and
	/// BOARD_CUSTOMIZE is handed to mainStatus.SetBoard in OnCreateScreen, and Panel_Place is shown
	/// for it.
	/// </summary>
	private const string BORAD_CLASS = "place_class";
	private const string BORAD_LESSON = "place_lesson";
	private const string BORAD_REFRESH = "place_refresh";
	private const string BORAD_MISSION = "place_mission";
	private const string BORAD_EXPLORATION = "place_exploration";
	private const string BORAD_SHOP = "place_shop";
	private const string BORAD_OTHER = "place_other";

	private const string BORAD_THEMEBATTLE = "place_festival";
	private const string BORAD_SCHOOL = "place_school";

	private const string BORAD_SELECTION = "place_princessselection";
	private const string BORAD_CHARA = "place_chara";
	private const string BORAD_STATUS = "place_status";

	private const string BORAD_JOBLIST = "place_job_catalog";
	private const string BORAD_JOBDELETE = "place_job_select";
	private const string BORAD_JOBMERGE = "place_jobmerge";
	private const string BORAD_JOBCOLLECTION = "place_collection_job";
	private const string BORAD_JOBTREE = "place_jobmap";

	private const string BORAD_GACHA = "place_gacha";
	private const string BORAD_POINT = "place_point";
	private const string BORAD_HELP = "place_aid_request";
	private const string BORAD_RANKING = "place_ranking";
	private const string BORAD_GROUP = "place_group";

	private const string BORAD_CHECK_FORM = "place_check_form";
	private const string BORAD_CHECK_LAST = "place_check_last";
	private const string BORAD_SELECT_RIVAL = "place_select_rival";
	
	private const string BORAD_CHEERING = "place_cheering";

	private const string BORAD_NULL = "";

	// Ver4.1 部屋の家具を表示.
	private const string BOARD_CUSTOMIZE = "customize";

	// Ver4.3 ボタンを非表示.
	private const string BOARD_NONE = "-1";

	// BGM No.
	private const int BGM_NONE = -1;
	/// <summary>
	/// Values for InvokeScreenMap._bgm: OnFadeIn passes anything other than BGM_NONE (-1) and
	/// BGM_STOP (99) straight to PlayBGM, so BGM_NONE keeps whatever track is already playing while
	/// BGM_STOP silences it.
	/// </summary>
	private const int BGM_TOWN = 0;
	private const int BGM_ENDING = 1;
	private const int BGM_LESSON = 2;
	private const int BGM_ADVENTURE = 3;
	private const int BGM_BATTLE = 4;
	private const int BGM_STOP = 99;		// 無音状態にする場合

	// MainStatus.
	private const bool MAINSTATUS_TRUE = true;
	/// <summary>
	/// These named true/false pairs only label constructor arguments in the table; each family maps
	/// to one bar part, such as MAINSTATUS to index 0 and TICKET to index 6.
	/// </summary>
	private const bool MAINSTATUS_FALSE = false;

	// MainMenu.
	private const bool MAINMENU_TRUE = true;
	private const bool MAINMENU_FALSE = false;

	// Back Button.
	private const int BACK_TRUE = 1;
	/// <summary>
	/// Three-state back button setting: BACK_TRUE shows an enabled button, BACK_DISENABLED shows it
	/// with its UIButton disabled, and BACK_FALSE leaves it hidden; any other number is treated
	/// like BACK_FALSE because neither switch matches it.
	/// </summary>
	private const int BACK_FALSE = 0;
	private const int BACK_DISENABLED = -1;

	// Sort Button.
	private const bool SORT_TRUE = true;
	private const bool SORT_FALSE = false;

	// Tivket Num.
	private const bool TICKET_TRUE = true;
	private const bool TICKET_FALSE = false;

	// Building Level.
	private const bool BUILDING_LV_TRUE = true;
	private const bool BUILDING_LV_FALSE = false;

	// Money.
	private const bool MONEY_TRUE = true;
	private const bool MONEY_FALSE = false;

	///////////////////////////////////////////////////////////////////////////////
	// 画面管理
	///////////////////////////////////////////////////////////////////////////////
	public enum SCREEN_ID
	{
		// 部屋の家具を選択.
		SCREEN_MAP,
		// 訓練内容を選択する.
		SCREEN_TRAINING,
		// アルバイトを選択する.
		SCREEN_ARBEIT,
		// レクリエーションを選択する(お散歩).
		SCREEN_RECREATION,
		// 授業を選択する.
		SCREEN_CLASS,

		// 難易度選択 */
		SCREEN_SELECTDIFFICULTY,

		// 授業選択 */
		SCREEN_SELECTLESSON,

		// 訓練準備 */
		SCREEN_PREPARETRAINING,

		// パズルのアイテム選択 */
		SCREEN_PUZZLEITEMSELECT,

		// パズルの所有アイテム一覧 */
		SCREEN_PUZZLEITEMLIST,

		// パズルの所有アイテム売却 */
		SCREEN_PUZZLEITEMSELL,

		// パズル */
		SCREEN_PUZZLE,

		// パズル結果発表 */
		SCREEN_PUZZLE_RESULT,

		// アイテム一覧.
		SCREEN_ITEMLIST,

		// その他(サブメニュー).
		SCREEN_SUBMENU,

		// プロフィール.
		SCREEN_PROFILE,

		// オプション.
		SCREEN_OPTION,

		// キャンペーン（メインスクリーン）
		SCREEN_CAMPAIGNMENU,

		// キャンペーン（キャンペーンコード入力）.
		SCREEN_CAMPAIGN,

		// キャンペーン（お招きコード入力）.
		SCREEN_INVITATION,

		// ヘルプメニュー親画面.
		SCREEN_HELP_MENU_PARENT,

		// ヘルプメニュー子画面.
		SCREEN_HELP_MENU_CHILD,

		// ログインボーナス画面.
		SCREEN_LOGIN_BONUS,

		// 引継コード入力画面.
		SCREEN_TAKEOVERCODE,

		// 引継コード確認画面.
		SCREEN_CODECONFIRM,

		// Ver4.2 ダウンロード画面.
		SCREEN_DOWNLOADING,

		// ショップ.
		SCREEN_SHOP,

		// スキル選択画面.
		SCREEN_SKILLSELECT,

		// ジョブ一覧.
		SCREEN_JOBLIST,

		// ジョブ削除.
		SCREEN_JOBDELETE,

		// プレゼント.
		SCREEN_PRESENT,

		// イベントプレイヤー.
		SCREEN_EVENTPLAYER,

		// ミッション.
		SCREEN_MISSION,

		// キャラクター画面ヘッダ.
		SCREEN_CHARACTERTOP,

		// キャラクター画面メニュー.
		SCREEN_CHARACTERMENU,

		// ジョブ画面メニュー.
		SCREEN_JOBMENU,

		// ジョブ詳細.
		SCREEN_JOBDETAIL,

		// 娘のステータス画面.
		SCREEN_STATUS_MUSUME,

		// 娘のステータス(ジョブ).
		SCREEN_STATUS_JOB_MUSUME,

		// ジョブ図鑑.
		SCREEN_STATUS_COLLECTION_MUSUME,

		// ジョブ装備.
		SCREEN_JOBEQUIP,

		// 編成メニュー.
		SCREEN_FORMATIONMENU,

		// ジョブ一覧.
		SCREEN_FORMATIONJOBLIST,

		// ジョブ選択.
		SCREEN_FORMATIONSELECTJOBS,

		// アイテム管理メニュー.
		SCREEN_EQUIPMENU,

		// 図鑑メニュー.
		SCREEN_SEARCH,

		// Ver4.2 男闘神選択画面.
		SCREEN_BATTLESELECT,
		// Ver4.12 女神大戦 トップメニュー.
		SCREEN_BATTLE_OFFICIAL_TOP,
		// Ver4.12 女神大戦 報酬一覧.
		SCREEN_BATTLE_OFFICIAL_REWARD,
		// Ver4.12 女神大戦 協力者募集一覧.
		SCREEN_BATTLE_OFFICIAL_HELPLIST,
		// Ver4.12 女神大戦 ガイド.
		SCREEN_BATTLE_OFFICIAL_GUIDE,
		// Ver4.12 女神大戦 ランキング.
		SCREEN_BATTLE_OFFICIAL_RANKING,
		// Ver4.12 女神大戦 開催予告.
		SCREEN_BATTLE_OFFICIAL_PREPARE,
		// Ver4.12 女神大戦 女神大戦参加者一覧.
		SCREEN_BATTLE_OFFICIAL_CONTENDER,
		// Ver4.12 女神大戦 結果発表.
		SCREEN_BATTLE_OFFICIAL_RESULT,
		// Ver4.12 女神大戦 制覇報酬受取一覧.
		SCREEN_BATTLE_OFFICIAL_GROUP,
		// Ver4.12 女神大戦 編成画面.
		SCREEN_BATTLE_OFFICIAL_FORMATION,
		// Ver4.12 女神大戦 相手選択.
		SCREEN_BATTLE_OFFICIAL_SELECT_CONTENDER,
		// Ver4.12 女神大戦 確認画面.
		SCREEN_BATTLE_OFFICIAL_CONFIRM,
		// Ver4.1 女神大戦組分結果
		SCREEN_FESTIVAL_RESULT,
		// Ver4.1 女神大戦オープン
		SCREEN_FESTIVAL_OPEN,

		// Ver4.16 女神大戦 応援画面.
		SCREEN_BATTLE_OFFICIAL_CHEER_TOP,		// 女神大戦応援 top.
		/// <summary>
		/// Ids without an explicit value count up from SCREEN_MAP = 0, which makes SCREEN_NULL 97,
		/// one below the explicit DEBUG_ADDGEMLIST = 98. Adding an id anywhere before SCREEN_NULL
		/// would push SCREEN_NULL to 98, giving two names the same value, and GetScreenMapping
		/// would then return whichever row comes first.
		/// </summary>
		SCREEN_BATTLE_OFFICIAL_CHEER_HELP_LIST,	// 女神大戦応援 応援者一覧.
		SCREEN_BATTLE_OFFICIAL_CHEER_REPLY_LIST,	// 女神大戦応援 応援者一覧.

		// Ver4.16 APキャンペーン.
		SCREEN_AP_CAMPAIGN_TOP,		// APキャンペーン top.
		SCREEN_AP_CAMPAIGN_REWARD,	// APキャンペーン報酬.

		// Ver4.2 装備一覧画面.
		SCREEN_EQUIPLIST,
		// Ver4.2 装備強化画面.
		SCREEN_EQUIPUP,
		// Ver4.2 装備売却画面.
		SCREEN_EQUIPSELL,
		// Ver4.2 ジョブコレクション.
		SCREEN_JOBCOLLECTION,

		// Ver4.7 ともだちメニュー.
		SCREEN_FRIENDMENU,
		// Ver4.7 ともだちメニュー.
		SCREEN_FRIENDLIST,
		// Ver4.7 ともだちメニュー.
		SCREEN_FRIENDRECOMMEND,
		// Ver4.7 ともだちメニュー.
		SCREEN_FRIENDSEARCH,
		// Ver4.7 ともだちメニュー.
		SCREEN_FRIENDSEARCH_RESULT,
		// Ver4.14 交易.
		SCREEN_TRADE,

		// Ver4.8 名前入力画面.
		SCREEN_NAME_ENTRY,
		// Ver4.8 むすめの名前入力画面.
		SCREEN_MUSUME_NAME_ENTRY,

		// Ver4.8 ガチャ.
		SCREEN_GACHASUBMENU,
		SCREEN_GACHALIST,
		SCREEN_GACHA_RESULT,

		// Ver4.8 ジョブツリー画面
		SCREEN_JOBTREE,
		SCREEN_JOBTREE_DETAIL,

		// Ver4.9 卒業式.
		SCREEN_GRADUATION,
		// Ver4.9 むすめの名前入力画面.
		SCREEN_MUSUME_NAME_ENTRY_2ND,

		// Ver4.14 ジョブ融合.
		SCREEN_MERGE_JOB_BASE,			// 融合ジョブ選択ベース.
		SCREEN_MERGE_JOB_MATERIAL,		// 融合ジョブ選択パートナー.
		SCREEN_MERGE_JOB,				// 融合ジョブ確認.

		// Ver4.14 装備融合.
		SCREEN_MERGE_EQUIP_BASE,
		SCREEN_MERGE_EQUIP_MATERIAL,
		SCREEN_MERGE_EQUIP,

		// Ver4.14 むすめ選択.
		SCREEN_CHARA_SELECT,

		// Ver4.15 図鑑.
		SCREEN_COLLECTION_MENU,		// 図鑑メニュー.
		SCREEN_COLLECTION_EQUIP,	// 装備図鑑.
		SCREEN_COLLECTION_JOB,		// ジョブ図鑑.

		//GoTo title button.
		SCREEN_RELOGIN,

		// 再ログインテスト.
		SCREEN_INITIALIZE,

		// 画面なし.
		SCREEN_NULL,

		// ここからデバッグ用メニュー.

		// ジェム増減ツール.
		DEBUG_ADDGEMLIST = 98,

		// デバッグ用メニュー
		DEBUG_MENU,

		// サウンドデバッグ.
		DEBUG_BGM,

		// SEデバッグ.
		DEBUG_SE,

		// アバターデバッグ.
		DEBUG_AVATAR,

		// ログインシーン.
		DEBUG_SCREEN_LOGIN,

		// 名前入力シーン.
		DEBUG_NAMEENTRY,

		// 冒険シーン.
		DEBUG_ADVENTURE,

		// チュートリアルシーン.
		DEBUG_TUTORIAL,
		
		// コンソールコマンド.
		DEBUG_ADDITEM,

		// パラメータコントローラー.
		DEBUG_PARAM_CONTROLLER,

		// ステータスコントローラー.
		DEBUG_STATUS_CONTROLLER,
	}

	///////////////////////////////////////////////////////////////////////////////
	// チュートリアルの段階（値はサーバの tutorial_step と同じ番号）
	///////////////////////////////////////////////////////////////////////////////
	public enum TUTORIAL_ID
	{
		/// <summary>
		/// Only this entry and TUTORIAL_26 set a value; the rest count up from 3, so
		/// TUTORIAL_24_THEMEBATTLE_COMP is 24 and no name has 25. Inserting or removing an entry
		/// between them shifts every later number.
		/// </summary>
		TUTORIAL_03_WORK_SELECT = 3,			// 初仕事：アルバイト選択
		TUTORIAL_04_WORK_PUZZLE,				// 初仕事：お勉強（パズル）
		TUTORIAL_05_WORK_REWARD,				// 初仕事：報酬
		TUTORIAL_06_WORK_EVALL,					// 初仕事：評価
		TUTORIAL_07_THEMEBATTLE_SELECT,			// テーマバトル選択
		TUTORIAL_08_THEMEBATTLE_COMP,			// テーマバトル終了
		TUTORIAL_09_GRADUATION,					// 卒業
		TUTORIAL_10_GRADUATION_COMP,			// 卒業後：新しい娘の名前
		TUTORIAL_11_JOB_SELECT,					// ジョブでアルバイト選択
		TUTORIAL_12_JOB_WORK_SELECT,			// ジョブでアルバイト
		TUTORIAL_13_JOB_WORK_PUZZLE,			// ジョブでお勉強
		TUTORIAL_14_JOB_WORK_REWARD,			// ジョブでお勉強：報酬
		TUTORIAL_15_JOB_WORK_EVALL,				// ジョブでお勉強：評価
		TUTORIAL_16_SKILL_TRAINING_SELECT,		// スキル特訓：選択
		TUTORIAL_17_SKILL_TRAINING_PUZZLE,		// スキル特訓：パズル
		TUTORIAL_18_SKILL_TRAINING_REWARD,		// スキル特訓：報酬
		TUTORIAL_19_SKILL_TRAINING_EVALL,		// スキル特訓：評価
		TUTORIAL_20_SKILL_TRAINING_COMP,		// スキル特訓終了
		TUTORIAL_21_SHOP_GACHA,					// ガチャ
		TUTORIAL_22_BATTLE_EQUIPMENT,			// 装備
		TUTORIAL_23_THEMEBATTLE,				// テーマバトル
		TUTORIAL_24_THEMEBATTLE_COMP,			// テーマバトル終了
		TUTORIAL_26_FESTIVAL_MUSUME_MEET = 26,	// お祭り（女神大戦）
	}

	/// <summary>
	/// One row of the screen table: the id it answers to, the prefab name, the board name, the BGM
	/// number and the flags that UpdateScreen and OnCreateScreen turn into status-bar part
	/// visibility. GetScreenMapping matches rows by _id, so their order in the table only matters
	/// if two rows share an id.
	/// </summary>
	class InvokeScreenMap
	{
		public SCREEN_ID _id;					// 画面ID.
		/// <summary>
		/// Appended to Prefabs/Screen/ and passed to Resources.Load; if no resource has that name,
		/// UpdateScreen creates no screen and _goScreen stays null.
		/// </summary>
		public string _prefab;					// 生成対象プレハブ名.
		/// <summary>
		/// BOARD_NONE, BOARD_CUSTOMIZE or a board name for SetBoard; the two switches compare it as
		/// a string.
		/// </summary>
		public string _board;					// ボードID.
		public int _bgm;						// BGM.
		public bool _useSortButton;				// Sort表示.
		/// <summary>
		/// Holds BACK_TRUE, BACK_FALSE or BACK_DISENABLED; UpdateScreen handles BACK_FALSE and
		/// OnCreateScreen handles the other two.
		/// </summary>
		public int _useBackButton;				// Back表示.
		/// <summary>
		/// When false, the money panel is hidden as well, whatever _useMoney says.
		/// </summary>
		public bool _useMainStatus;				// 体表示.
		public bool _useMainMenu;				// Menu表示.
		public bool _useTicketNum;				// TicketNum表示.
		public bool _useBuildingLv;				// BuildingLevel表示.
		/// <summary>
		/// Consulted only while _useMainStatus is true; only the two job tree rows set it to false.
		/// </summary>
		public bool _useMoney;					// Money(FromT/MoneyD)表示.

		/// <summary>
		/// The defaults describe an ordinary menu screen: town BGM, no sort button, an enabled back
		/// button, status bar and menu shown, no ticket count or building level, and money shown.
		/// Most table rows override some of them by named argument.
		/// </summary>
		public InvokeScreenMap(
			SCREEN_ID id,
			string prefab,
			string board,
			int bgm = BGM_TOWN,
			bool useSort = SORT_FALSE,
			int useBack = BACK_TRUE,
			bool useMainStatus = MAINSTATUS_TRUE,
			bool useMainMenu = MAINMENU_TRUE, bool useTicketNum = TICKET_FALSE,
			bool useBuildingLv = BUILDING_LV_FALSE,
			bool useMoney = MONEY_TRUE)
		{
			// Each argument is stored unchanged; nothing checks it against the constant sets
			// above.
			_id				= id;
			_prefab			= prefab;
			_board			= board;
			_bgm			= bgm;
			_useSortButton	= useSort;
			_useBackButton	= useBack;
			_useMainMenu	= useMainMenu;
			_useMainStatus	= useMainStatus;
			_useTicketNum	= useTicketNum;
			_useBuildingLv	= useBuildingLv;
			_useMoney		= useMoney;
		}
	}

	/////////////////////////////////////////////////////////////////////////////
	// プロパティ
	/////////////////////////////////////////////////////////////////////////////
	SCREEN_ID SCREEN_INIT = SCREEN_ID.SCREEN_DOWNLOADING;		// Ver4.2 ダウンロード画面.

	/// <summary>
	/// Fixed-index parts: 0 MainStatus, 1 Panel_Money, 2 Panel_Place (the board), 3 Panel_Menu, 4
	/// Button_Back, 5 Panel_Sort, 6 Panel_Ticket, 7 Panel_BuildingLevel. Every method here uses
	/// these numbers, so the order in Start must not change.
	/// </summary>
	GameObject[] _mainStatusParts;		// MainStatusの子オブジェクト一覧.
	/// <summary>
	/// Instance of the current screen prefab; it is null before the first screen is built and from
	/// the old screen's destruction until the next Instantiate in UpdateScreen.
	/// </summary>
	GameObject _goScreen;				// 画面オブジェクト.

	/// <summary>
	/// Copied from the row in UpdateScreen and acted on only in OnFadeIn, so the music changes when
	/// the new screen fades in, not when the old one closes.
	/// </summary>
	int _selectbgm;						// 選択中BGM.

	/// <summary>
	/// Row of the screen being built or shown; it is null when the id has no row, and
	/// OnCreateScreen then skips all bar setup.
	/// </summary>
	InvokeScreenMap _current;			// 現在選択中画面.

	/// <summary>
	/// Set by SetScreen and cleared partway through UpdateScreen. While it is set, SetScreen
	/// returns without effect, so a request made mid-transition is dropped, not queued.
	/// </summary>
	bool _isLock;

	/// <summary>
	/// Updated at the start of SetScreen, before any teardown, so GetCurrentScreen already reports
	/// the target id during a transition.
	/// </summary>
	SCREEN_ID _screenCurrent;			// 現在画面ID.
	/// <summary>
	/// Holds the previous current id; it is SCREEN_NULL only before the first transition, which is
	/// how SetScreen recognizes the first screen.
	/// </summary>
	SCREEN_ID _screenLast;				// 前画面ID.
	SCREEN_ID _screenReturn;			// 戻りボタンで戻る画面ID.

	/////////////////////////////////////////////////////////////////////////////
	// 画面管理情報
	/////////////////////////////////////////////////////////////////////////////
	
	InvokeScreenMap[] _ScreenMapping = null;	// 画面作成情報.
	
	/// <summary>
	/// Builds the controller's state and then starts the first transition; the part array and the
	/// table must exist before SetScreen runs, because UpdateScreen and OnCreateScreen read both.
	/// </summary>
	void Start()
	{
		// With vSync off Unity honours targetFrameRate, which caps the frame rate at 30; turning
		// multi-touch off means only one touch is reported at a time.
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 30;
		Input.multiTouchEnabled = false;

		// A leading slash makes Find match only a root object, so an existing root SoundController
		// is reused and a second one is not created.
		if (GameObject.Find("/SoundController") == null)
		{
			GameObject go = (GameObject)Instantiate(_soundPrefab);
			// The instance is renamed from the default "(Clone)" name so the lookup above finds it
			// on a later Start; UpdateSoundController runs only when a new one was made.
			if (go != null) go.name = "SoundController";
			vhs_Controller.root.UpdateSoundController();
		}

		// Reset so UpdateScreen has no old screen to close and the first SetScreen is not rejected
		// by the lock.
		_goScreen = null;
		_isLock = false;
		_mainStatus.SetActive(true);
		// The wipe starts active, so OnCreateScreen's SCREEN_DOWNLOADING branch, which checks
		// activeSelf, fades the first screen in through it.
		_wipeBat.SetActive(true);

		// Transform.Find returns null for a missing path and the .gameObject access then throws,
		// which stops Start before the table is built.
		_mainStatusParts = new GameObject[8] 
		{
			_mainStatus.transform.Find("Camera/Anchor/MainStatus").gameObject,
			_mainStatus.transform.Find("Camera/Anchor/Panel_Money").gameObject,
			_mainStatus.transform.Find("Camera/Anchor/Panel_Place").gameObject,
			_mainStatus.transform.Find("Camera/AnchorB/Panel_Menu").gameObject,
			_mainStatus.transform.Find("Camera/Anchor/Panel_Place/Button_Back").gameObject,
			_mainStatus.transform.Find("Camera/Anchor/Panel_Sort").gameObject,
			_mainStatus.transform.Find("Camera/Anchor/Panel_Ticket").gameObject,
			_mainStatus.transform.Find("Camera/Anchor/Panel_BuildingLevel").gameObject
		};

		//-------------------------------------------------------------------------------   
		_ScreenMapping = new InvokeScreenMap[96]
		{
			// Ver4.2 再ログイン遷移用.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_RELOGIN, 
				"Screen_Relogin",
				BOARD_NONE,
				bgm:BGM_ADVENTURE,
				useSort:false, 
				useBack:BACK_FALSE, 
				useMainStatus:false, 
				useMainMenu:false,
				useTicketNum:false, 
				useBuildingLv:false),
			// Ver4.2 ダウンロード画面.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_DOWNLOADING,
				"Screen_Downloading",
				BOARD_NONE,
				bgm:BGM_ADVENTURE,
				useSort:false, 
				useBack:BACK_FALSE, 
				useMainStatus:false, 
				useMainMenu:false,
				useTicketNum:false, 
				useBuildingLv:false),
			// New 名前の入力.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_NAME_ENTRY,
				"Screen_NameEntry",
				BOARD_NONE,
				bgm:BGM_TOWN,
				useSort:false, 
				useBack:BACK_FALSE, 
				useMainStatus:false, 
				useMainMenu:false,
				useTicketNum:false, 
				useBuildingLv:false),
			// New むすめ新規作成.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_CHARA_SELECT,
				"Screen_SelectChara",
				BOARD_NONE,
				bgm:BGM_TOWN,
				useSort:false, 
				useBack:BACK_FALSE, 
				useMainStatus:false, 
				useMainMenu:false,
				useTicketNum:false, 
				useBuildingLv:false),
			// New むすめの名前の入力.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_MUSUME_NAME_ENTRY,
				"Screen_MusumeNameEntry",
				BOARD_NONE,
				bgm:BGM_TOWN,
				useSort:false, 
				useBack:BACK_FALSE, 
				useMainStatus:false, 
				useMainMenu:false,
				useTicketNum:false, 
				useBuildingLv:false),
			// 再ログインテスト.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_INITIALIZE,
				"Screen_Initialize",
				BOARD_NONE,
				bgm:BGM_NONE,
				useSort:false, 
				useBack:BACK_FALSE, 
				useMainStatus:false, 
				useMainMenu:false,
				useTicketNum:false, 
				useBuildingLv:false),

			new InvokeScreenMap(
				SCREEN_ID.SCREEN_LOGIN_BONUS,
				"Screen_LoginBonus",
				BOARD_NONE,
				bgm:BGM_TOWN,
				useSort:SORT_FALSE, 
				useBack:BACK_FALSE, 
				useMainStatus:MAINSTATUS_FALSE, 
				useMainMenu:MAINMENU_FALSE),

			// 部屋の家具を選択
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_MAP,
				"Screen_Map",
				BOARD_NONE,
				useSort:SORT_FALSE, 
				useBack:BACK_FALSE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE, 
				useTicketNum:TICKET_FALSE),
			// 訓練メニュー
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_MISSION,
				"Screen_Mission",
				BORAD_MISSION, 
				useSort:SORT_FALSE,
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE,
				useMainMenu:MAINMENU_TRUE, 
				useTicketNum:TICKET_FALSE),
			// プレゼント.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_PRESENT,
				"Screen_Present",
				"place_present",
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE, 
				useTicketNum:TICKET_FALSE),

			// 卒業式.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_GRADUATION,
				"Screen_Graduation",
				BOARD_NONE,
				bgm:BGM_TOWN,
				useSort:SORT_FALSE, 
				useBack:BACK_FALSE, 
				useMainStatus:MAINSTATUS_FALSE, 
				useMainMenu:MAINMENU_FALSE),

			// 難易度選択
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_SELECTDIFFICULTY,	
				"Screen_SelectDifficulty_a",
				BORAD_SCHOOL, 
				bgm:BGM_TOWN, 
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE,
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE, 
				useTicketNum:TICKET_FALSE),

			// 授業選択 */ 自由に授業を選択する画面
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_SELECTLESSON,		
				"Screen_SelectLesson",
				BORAD_SCHOOL,
				bgm:BGM_TOWN,
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE,
				useMainMenu:MAINMENU_TRUE, 
				useTicketNum:TICKET_FALSE),

			// 訓練準備 */
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_PREPARETRAINING,	
				"Screen_PrepareTraining",
				BORAD_SCHOOL,
				bgm:BGM_TOWN, 
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE,
				useMainMenu:MAINMENU_TRUE, 
				useTicketNum:TICKET_FALSE),

			// パズルのアイテム選択 */  
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_PUZZLEITEMSELECT,	
				"Screen_PuzzleItemSelect",
				BORAD_SCHOOL,
				bgm:BGM_TOWN, 
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE,
				useMainMenu:MAINMENU_TRUE, 
				useTicketNum:TICKET_FALSE),
			// パズルの試練 */  
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_PUZZLE,				
				"Screen_PuzzleMain",
				BOARD_NONE,
				bgm:BGM_LESSON,
				useSort:SORT_FALSE, 
				useBack:BACK_FALSE, 
				useMainStatus:MAINSTATUS_FALSE,
				useMainMenu:MAINMENU_FALSE),
			// パズルの試練結果画面 */  
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_PUZZLE_RESULT,		
				"Screen_PuzzleResult",
				BOARD_NONE,
				bgm:BGM_TOWN,
				useSort:SORT_FALSE, 
				useBack:BACK_FALSE, 
				useMainStatus:MAINSTATUS_TRUE,
				useMainMenu:MAINMENU_FALSE),

			// アルバイト（ミッション）.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_ARBEIT,				
				"Screen_Arbeit",
				BOARD_CUSTOMIZE,
				bgm:BGM_TOWN, 
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE,
				useTicketNum:TICKET_FALSE, 
				useBuildingLv:BUILDING_LV_TRUE),

			// Ver4.2 男闘神選択画面.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_BATTLESELECT,		
				"Screen_BattleSelect",
				BORAD_SELECTION,
				bgm:BGM_TOWN,
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE,
				useMainMenu:MAINMENU_TRUE,
				useTicketNum:TICKET_FALSE),

			// 娘画面.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_CHARACTERTOP,		
				"Screen_CharacterTop",
				"place_equip_normal",
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE),

			// 娘のステータス（装備.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_STATUS_MUSUME,		
				"Screen_StatusMusume",
				BOARD_CUSTOMIZE,
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE),
			// 娘のステータス（ジョブ）.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_STATUS_JOB_MUSUME,		
				"Screen_StatusJobMusume",
				BOARD_CUSTOMIZE,
				useSort:SORT_FALSE,
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE),
			// 娘のジョブ図鑑 Ver4.5において、左に　ステータスを入れたので成果ポイントを表示してクラス図鑑に変更.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_STATUS_COLLECTION_MUSUME,		
				"Screen_StatusCollectionMusume",
				BOARD_CUSTOMIZE,
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE),
			// 娘の装備変更.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_JOBEQUIP,			
				"Screen_JobEquip",
				BOARD_CUSTOMIZE,
				useSort:SORT_TRUE, 
				useBack:BACK_TRUE,	
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE),

			// 装備融合ベースを選択.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_MERGE_EQUIP_BASE,
				"Screen_MergeEquipBase",
				"place_base_selection",
				useSort:SORT_TRUE, 
				useBack:BACK_TRUE,
				useMainStatus:MAINSTATUS_TRUE,
				useMainMenu:MAINMENU_TRUE),
			// 装備融合パートナーを選択 .
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_MERGE_EQUIP_MATERIAL,
				"Screen_MergeEquipMaetrial",
				"place_material_selection",
				useSort:SORT_TRUE, 
				useBack:BACK_TRUE,
				useMainStatus:MAINSTATUS_TRUE,
				useMainMenu:MAINMENU_TRUE),
			// 装備の融合確認 .
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_MERGE_EQUIP,		
				"Screen_MergeEquip",
				BOARD_CUSTOMIZE,
				useSort:SORT_FALSE,	
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE),

			// 装備変更.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_EQUIPLIST,
				"Screen_EquipList",
				"place_list",
				useSort:SORT_TRUE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE),	
			// 装備売却.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_EQUIPSELL,
				"Screen_EquipSell",
				"place_sale",
				useSort:SORT_TRUE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE,
				useMainMenu:MAINMENU_TRUE),	

			// ショップ一覧画面.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_GACHALIST,			
				"Screen_GachaList",
				BORAD_GACHA,
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE),
			// ショップ購入結果画面.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_GACHA_RESULT,		
				"Screen_GachaResult",
				BOARD_NONE,						
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE),

			// 女神大戦(トップ).
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_BATTLE_OFFICIAL_TOP,		
				"Screen_BattleOfficialTop",
				BORAD_THEMEBATTLE,
				bgm:BGM_TOWN,
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE,
				useTicketNum:TICKET_TRUE),
			// 女神大戦(参加報酬.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_BATTLE_OFFICIAL_REWARD,
				"Screen_BattleOfficialReward",
				"place_reward",
				bgm:BGM_TOWN,
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE,
				useTicketNum:TICKET_TRUE),
			// 女神大戦(協力者募集一覧.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_BATTLE_OFFICIAL_HELPLIST,
				"Screen_BattleOfficialHelpList",
				BORAD_HELP,
				bgm:BGM_TOWN,
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE,
				useTicketNum:TICKET_TRUE),
			// 女神大戦(女神大戦ガイド).
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_BATTLE_OFFICIAL_GUIDE,
				"Screen_BattleOfficialGuide",
				BORAD_THEMEBATTLE,
				bgm:BGM_TOWN,
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE,
				useTicketNum:TICKET_TRUE),
			// 女神大戦(ランキング画面.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_BATTLE_OFFICIAL_RANKING,
				"Screen_BattleOfficialRanking",
				BORAD_RANKING,
				bgm:BGM_TOWN,
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE),

			// 女神大戦開催予告.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_BATTLE_OFFICIAL_PREPARE,
				"Screen_BattleOfficialPrepare",
				BORAD_THEMEBATTLE,
				bgm:BGM_TOWN,
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE,
				useTicketNum:TICKET_TRUE),
			// 女神大戦u参加者一覧.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_BATTLE_OFFICIAL_CONTENDER,
				"Screen_BattleOfficialContender",
				BORAD_THEMEBATTLE,
				bgm:BGM_TOWN,
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE,
				useTicketNum:TICKET_TRUE),
			// 女神大戦u結果発表.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_BATTLE_OFFICIAL_RESULT,	
				"Screen_BattleOfficialResult",
				BOARD_NONE,
				bgm:BGM_TOWN,
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE),
			// 女神大戦(制覇報酬受取一覧.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_BATTLE_OFFICIAL_GROUP,
				"Screen_BattleOfficialGroup",
				BORAD_GROUP,
				bgm:BGM_TOWN,
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE),
			// 女神大戦(編成画面.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_BATTLE_OFFICIAL_FORMATION,
				"Screen_BattleOfficialFormation",
				BORAD_CHECK_FORM,
				bgm:BGM_TOWN,
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE,
				useTicketNum:TICKET_TRUE),

			// 女神大戦(相手選択画面.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_BATTLE_OFFICIAL_SELECT_CONTENDER,
				"Screen_BattleOfficialSelectContender",
				BORAD_SELECT_RIVAL,
				bgm:BGM_TOWN,
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE,
				useTicketNum:TICKET_TRUE),
			// 女神大戦(確認画面.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_BATTLE_OFFICIAL_CONFIRM,
				"Screen_BattleOfficialConfirm",
				BORAD_CHECK_LAST, 
				bgm:BGM_TOWN,
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE,
				useTicketNum:TICKET_TRUE),

			// 女神大戦組分結果
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_FESTIVAL_RESULT,			
				"Screen_FestivalResult",
				BOARD_NONE, 
				bgm:BGM_TOWN,
				useSort:SORT_FALSE, 
				useBack:BACK_FALSE,
				useMainStatus:MAINSTATUS_FALSE, 
				useMainMenu:MAINMENU_FALSE),
			// 女神大戦オープン
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_FESTIVAL_OPEN,
				"Screen_FestivalOpen",
				BOARD_NONE,
				bgm:BGM_TOWN,
				useSort:SORT_FALSE, 
				useBack:BACK_FALSE, 
				useMainStatus:MAINSTATUS_FALSE, 
				useMainMenu:MAINMENU_FALSE),

			// Ver4.16 女神大戦応援(応援画面を開く.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_BATTLE_OFFICIAL_CHEER_TOP,
				"Screen_BattleOfficialCheerTop",
				BORAD_CHEERING,
				bgm:BGM_TOWN,
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE,
				useTicketNum:TICKET_TRUE),
			// Ver4.16 女神大戦応援(応援が来た一覧.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_BATTLE_OFFICIAL_CHEER_HELP_LIST,
				"Screen_BattleOfficialCheerHelpList",
				BORAD_CHEERING,
				bgm:BGM_TOWN,
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE,
				useTicketNum:TICKET_TRUE),
			// Ver4.16 女神大戦応援(応援してくれたお礼一覧.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_BATTLE_OFFICIAL_CHEER_REPLY_LIST,
				"Screen_BattleOfficialCheerReplyList",
				BORAD_CHEERING,
				bgm:BGM_TOWN,
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE,
				useTicketNum:TICKET_TRUE),

			// Ver4.16 APキャンペーントップ画面
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_AP_CAMPAIGN_TOP,
				"Screen_ApCampaignTop",
				"place_event",
				bgm:BGM_TOWN,
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE),
			// Ver4.16 APキャンペーン報酬受領画面
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_AP_CAMPAIGN_REWARD,
				"Screen_ApCampaignReward",
				"place_reward",
				bgm:BGM_TOWN,
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE),

			// ジョブ選択画面.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_JOBMENU,			
				"Screen_JobMenu",
				"place_job",
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE),			// Ver4.7.1修正 back 0 -> 1.

			// 融合が可能なジョブの一覧.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_MERGE_JOB_BASE,
				"Screen_MergeJobBase",
				"place_base_selection",
				useSort:SORT_TRUE, 
				useBack:BACK_TRUE,
				useMainStatus:MAINSTATUS_TRUE,
				useMainMenu:MAINMENU_TRUE),
			// 融合ジョブ選択パートナー.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_MERGE_JOB_MATERIAL,
				"Screen_MergeJobMaterial",
				"place_partner_selection",
				useSort:SORT_TRUE, 
				useBack:BACK_TRUE,
				useMainStatus:MAINSTATUS_TRUE,
				useMainMenu:MAINMENU_TRUE),
			
			// ジョブ融合.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_MERGE_JOB,			
				"Screen_MergeJob",
				BORAD_JOBMERGE, 
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE),

			// ジョブ一覧.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_JOBLIST, 			
				"Screen_JobList",
				BOARD_CUSTOMIZE,	
				useSort:SORT_TRUE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE),	

			// ジョブ削除.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_JOBDELETE,		
				"Screen_JobDelete",
				"place_part_ribbon",
				useSort:SORT_TRUE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE),

			// その他.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_SUBMENU,			
				"Screen_SubMenu",
				BORAD_OTHER,
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE),
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_JOBTREE_DETAIL,
				"Screen_JobTree_Detail",
				BORAD_JOBTREE,
				bgm:BGM_NONE,
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE,
				useMainMenu:MAINMENU_TRUE,
				useMoney:MONEY_FALSE),
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_JOBTREE,
				"Screen_JobTree",
				BORAD_JOBTREE,
				bgm:BGM_NONE,
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE,
				useMainMenu:MAINMENU_TRUE,
				useMoney:MONEY_FALSE),
			
			// アイテム一覧画面.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_ITEMLIST,			
				"Screen_ItemList",
				"place_item_list", 
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE,
				useTicketNum:TICKET_FALSE),


			// 交易.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_TRADE,
				"Screen_Trade",
				BORAD_POINT,
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE),
			// ショップ.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_SHOP,				
				"Screen_Shop",
				BORAD_SHOP, 
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE),

			// プロフィール.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_PROFILE,			
				"Screen_Profile",
				"place_information_player",
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE),

			// ともだちメニュー画面.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_FRIENDMENU,
				"Screen_FriendMenu",
				"place_friend", 
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE),
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_FRIENDLIST,
				"Screen_FriendList",
				"place_friend_list",
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE,
				useMainMenu:MAINMENU_TRUE),
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_FRIENDRECOMMEND,
				"Screen_FriendRecommend",
				"place_friend_recommendation",
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE),
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_FRIENDSEARCH,
				"Screen_FriendSearch",
				"place_friend_search",
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE),
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_FRIENDSEARCH_RESULT,
				"Screen_FriendSearchResult",
				"place_friend",
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE),
			// お招きコード入力画面.
			new InvokeScreenMap(

				SCREEN_ID.SCREEN_INVITATION,		
				"Screen_Invitation_remuneration",
				"place_reward_invitation",
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE),
			// キャンペーンメニュー画面.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_CAMPAIGNMENU,		
				"Screen_CampaignMenu",
				"place_code_serial",
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE),
			// キャンペーンコード入力画面.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_CAMPAIGN,			
				"Screen_Campaign",
				"place_invitation_chord",
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE),
			// ヘルプ＆お問い合わせ親画面.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_HELP_MENU_PARENT,
				"Screen_Help_Menu_Parent",
				"place_help",
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE),
			// ヘルプ＆お問い合わせ小画面.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_HELP_MENU_CHILD,	
				"Screen_Help_Menu_Child",
				"place_help",
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE),
			// 図鑑メニュー画面.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_COLLECTION_MENU,
				"Screen_CollectionMenu",
				"place_book",
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE),
			// 装備図鑑画面.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_COLLECTION_EQUIP,	
				"Screen_CollectionEquip",
				"place_equip_book",
				useSort:SORT_TRUE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE,
				useMainMenu:MAINMENU_TRUE),
			// ジョブ図鑑.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_COLLECTION_JOB,		
				"Screen_CollectionJob",
				"place_job_book",
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE),

			// オプション.
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_OPTION,				
				"Screen_Option",
				"place_option",
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE),

			// パズルの所有アイテム売却  */
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_PUZZLEITEMSELL,	
				"Screen_PuzzleItemSell",
				"place_sale",
				useSort:SORT_TRUE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE),

			// パズルの所有アイテム一覧
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_PUZZLEITEMLIST,	
				"Screen_PuzzleItemList",
				"place_item_list",
				useSort:SORT_TRUE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE),

			new InvokeScreenMap(
				SCREEN_ID.SCREEN_SKILLSELECT,		
				"Screen_SkillSelect",
				"place_sale_skill",
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE),

			new InvokeScreenMap(
				SCREEN_ID.SCREEN_EVENTPLAYER,		
				"Screen_EventPlayer",
				BOARD_CUSTOMIZE,
				BGM_NONE,
				useBack:BACK_DISENABLED),
			new InvokeScreenMap(
				SCREEN_ID.SCREEN_FORMATIONMENU, 
				"Screen_Formation",
				"place_equip_organization",
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE),

			new InvokeScreenMap(
				SCREEN_ID.SCREEN_FORMATIONJOBLIST,	
				"Screen_JobListFormation",
				"place_equip_organization",
				useSort:SORT_TRUE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE),

			new InvokeScreenMap(
				SCREEN_ID.SCREEN_FORMATIONSELECTJOBS,
				"Screen_FormationSelectJobs",
				"place_equip_organization",
				useSort:SORT_TRUE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE),

			// デバック用メニュー.
			new InvokeScreenMap(
				SCREEN_ID.DEBUG_MENU,			
				"Debug_Menu",
				BORAD_OTHER,
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE),			
			new InvokeScreenMap(
				SCREEN_ID.DEBUG_BGM,				
				"Debug_SoundBGM",
				BOARD_NONE,
				bgm:BGM_NONE,
				useSort:SORT_FALSE, 
				useBack:BACK_FALSE,			// ブートシーンのみに表示する.
				useMainStatus:MAINSTATUS_FALSE, 
				useMainMenu:MAINMENU_FALSE),
			new InvokeScreenMap(
				SCREEN_ID.DEBUG_SE,					
				"Debug_SoundSE",
				BOARD_NONE,
				bgm:BGM_NONE,
				useSort:SORT_FALSE, 
				useBack:BACK_FALSE,			// ブートシーンのみに表示する.
				useMainStatus:MAINSTATUS_FALSE, 
				useMainMenu:MAINMENU_FALSE),
			new InvokeScreenMap(
				SCREEN_ID.DEBUG_AVATAR,				
				"Debug_Avatar",
				BOARD_NONE,
				bgm:BGM_NONE,
				useSort:SORT_FALSE, 
				useBack:BACK_FALSE,			// ブートシーンのみに表示する.
				useMainStatus:MAINSTATUS_FALSE, 
				useMainMenu:MAINMENU_FALSE),
			new InvokeScreenMap(
				SCREEN_ID.DEBUG_SCREEN_LOGIN,		
				"Debug_Login",
				BOARD_NONE,
				bgm:BGM_NONE,
				useSort:SORT_FALSE, 
				useBack:BACK_FALSE,			
				useMainStatus:MAINSTATUS_FALSE, 
				useMainMenu:MAINMENU_FALSE),
			new InvokeScreenMap(
				SCREEN_ID.DEBUG_NAMEENTRY,			
				"Debug_NameEntry",
				BOARD_NONE,
				bgm:BGM_NONE,
				useSort:SORT_FALSE, 
				useBack:BACK_FALSE,			// ブートシーンのみに表示する.
				useMainStatus:MAINSTATUS_FALSE, 
				useMainMenu:MAINMENU_FALSE),
			new InvokeScreenMap(
				SCREEN_ID.DEBUG_ADVENTURE,			
				"Debug_Adventure",
				BOARD_NONE,
				bgm:BGM_NONE,
				useSort:SORT_FALSE, 
				useBack:BACK_FALSE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_FALSE),
			new InvokeScreenMap(
				SCREEN_ID.DEBUG_TUTORIAL,			
				"Debug_Tutorial",
				BOARD_NONE,
				bgm:BGM_NONE,
				useSort:SORT_FALSE, 
				useBack:BACK_FALSE,			// ブートシーンのみに表示する.
				useMainStatus:MAINSTATUS_FALSE, 
				useMainMenu:MAINMENU_FALSE),
			new InvokeScreenMap(
				SCREEN_ID.DEBUG_ADDITEM,			
				"Debug_AddItem",
				BORAD_OTHER,
				bgm:BGM_NONE,
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE),
			new InvokeScreenMap(
				SCREEN_ID.DEBUG_PARAM_CONTROLLER,		
				"Debug_ParamController",
				BORAD_OTHER,
				bgm:BGM_NONE,
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE),
			new InvokeScreenMap(
				SCREEN_ID.DEBUG_STATUS_CONTROLLER,	
				"Debug_StatusController",
				BORAD_OTHER,
				bgm:BGM_NONE,
				useSort:SORT_FALSE, 
				useBack:BACK_TRUE, 
				useMainStatus:MAINSTATUS_TRUE, 
				useMainMenu:MAINMENU_TRUE),

			new InvokeScreenMap(
				SCREEN_ID.SCREEN_NULL,				
				"",	
				BOARD_NONE,
				bgm:BGM_NONE,
				useSort:SORT_FALSE, 
				useBack:BACK_FALSE, 
				useMainStatus:MAINSTATUS_FALSE, 
				useMainMenu:MAINMENU_FALSE),
		};

		// Both start as SCREEN_NULL, so the first SetScreen takes its first-screen branch and
		// skips the wipe fade-out.
		_screenLast = SCREEN_ID.SCREEN_NULL;
		_screenCurrent = SCREEN_ID.SCREEN_NULL;
		//-------------------------------------------------------------------------------   

		_mainStatus.GetComponent<vhs_MainStatus>().Initialize();
		// The status bar and map are initialised here, before the first transition, which later
		// calls into both (SetBoard, UpdateViewParamStatus, ReleaseBg, SetMask).
		vhs_Controller.root.mapController.InitializeMap();

		// SCREEN_INIT is SCREEN_DOWNLOADING, so the download screen is the first one built.
		SetScreen(SCREEN_INIT);
	}

	////////////////////////////////////////////////////////////////////////////////////////////
	// private.
	/// 画面遷移情報取得
	////////////////////////////////////////////////////////////////////////////////////////////
	private InvokeScreenMap GetScreenMapping(SCREEN_ID id)
	{
		// Linear search of the 96 rows by id that returns the first match.
		for(int i=0; i<_ScreenMapping.Length; ++i)
		{
			if(_ScreenMapping[i]._id == id) return _ScreenMapping[i];
		}

		// An id without a row logs and returns null; several SCREEN_ID values, such as
		// SCREEN_TRAINING, have no row in the table.
		Debug.Log("vhs_ScreenController.GetScreenMapping( SCREEN ID[ " + id + " ] = NULL )");
		return null;
	}

	////////////////////////////////////////////////////////////////////////////////////////////
	// public.
	////////////////////////////////////////////////////////////////////////////////////////////

	////////////////////////////////////////////////////////////////////////////////////////////
	// 次画面を設定します.
	////////////////////////////////////////////////////////////////////////////////////////////
	public void SetScreen(SCREEN_ID screenId)
	{
		Debug.Log("VHS; vhs_ScreenController.SetScreen = " + screenId );

		// SCREEN_NULL is rejected before the lock check and before the ids change, so this method
		// can never make it the current screen.
		if (screenId == SCREEN_ID.SCREEN_NULL)
		{
			Debug.Log("vhs_ScreenController.SetScreen( screenId == null )");
			return;
		}

		// A rejected call leaves _screenCurrent, _screenLast and the mask untouched.
		if (_isLock) return;
		_isLock = true;

		// The ids shift before any teardown; going from SCREEN_MAP to SCREEN_SHOP, for example,
		// leaves _screenLast at SCREEN_MAP and _screenCurrent at SCREEN_SHOP for the rest of the
		// transition.
		_screenLast = _screenCurrent;
		_screenCurrent = screenId;
		// Input is blocked from here until FinishOpenScreen hides the mask.
		_maskScreen.SetActive(true);

		// 最初の画面.
		if (_screenLast == SCREEN_ID.SCREEN_NULL)
		{
			// 遷移時の処理を記述する.
			OnFadeOut();
			// First screen: no old screen exists and the wipe is already active from Start, so
			// teardown starts at once.
			return;
		}

		// Chooses how teardown starts. For the wipe screens, this method starts the fade-out and
		// returns, and the transition resumes only when OnFadeOut is called after that fade. For
		// every other id, OnFadeOut runs directly.
		switch (_screenCurrent)
		{
		// 演出を行う遷移時.
		case SCREEN_ID.SCREEN_PUZZLE:
		case SCREEN_ID.SCREEN_PUZZLE_RESULT:
		case SCREEN_ID.SCREEN_GRADUATION:
		case SCREEN_ID.SCREEN_INITIALIZE:
			// The wipe is reactivated first because OnFadeIn deactivates it at the end of each
			// transition.
			_wipeBat.SetActive(true);
			_wipeBat.GetComponent<vhs_WipeBat>().FadeOut();
			break;
		// Handled the same way as the branch above, for the download and debug login screens.
		case SCREEN_ID.SCREEN_DOWNLOADING:
		case SCREEN_ID.DEBUG_SCREEN_LOGIN:
			_wipeBat.SetActive(true);
			_wipeBat.GetComponent<vhs_WipeBat>().FadeOut();
			break;

		// 遷移時の処理を記述する.
		default:
			// Every other id, including SCREEN_MAP, goes here, so the wipe is not activated for
			// those transitions.
			OnFadeOut();
			break;
		}
	}

	/// <summary>
	/// フェードアウト終了を検知する遷移時専用.
	/// </summary>
	public void OnFadeOut()
	{
		// UpdateScreen waits across frames, so it runs as a coroutine on this MonoBehaviour; this
		// method has no lock check of its own and relies on SetScreen having set _isLock.
		StartCoroutine(UpdateScreen());
	}

	/// <summary>
	/// Tears the old screen down and builds the new one: closes a fixed set of dialogs, closes and
	/// destroys the old screen, frees unused assets, hides the board and back button, applies the
	/// row's hide flags, then loads and instantiates the prefab and calls InitializeScreen and
	/// CreateScreen on it. It waits one frame after Destroy and one more before unlocking.
	/// </summary>
	private IEnumerator UpdateScreen()
	{
		// Ver4.9.2 ダイアログを閉じる（訓練結果など）.
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_TRAINING_RESULT);
		// Each call names a single dialog id; dialogs not in this list stay open across the screen
		// change.
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_ARBEIT_DETAIL);
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_ARBEIT_RESULT);
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_RECREATION_DETAIL);
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_RECREATION_RESULT);
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_SEARCH_DETAIL);
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_SEARCH_RESULT);
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_ITEM_DETAIL);
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_EQUIP_DETAIL);
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_SORT);
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_MISSION_DETAIL);
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_GACHA_CHECK);
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_BATTLE_PREPARE);

		// Ver3.5.3_ブレ対応.
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_CODE_INPUT);
		
		// Ver4.12 ダイアログを閉じる（女神大戦相手にスリープを飛ばすダイアログ）.
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_HELP);
		
		// Ver4.16 ダイアログを閉じる（キャンペーン招待チェックダイアログ）.
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_CODE_INVITE);
		
		// OnCloseScreen is called while the old object still exists; its root must carry a
		// vhs_ScreenBase, because GetComponent's result is used without a null check.
		if (_goScreen != null)
		{
			_goScreen.GetComponent<vhs_ScreenBase>().OnCloseScreen();
			Destroy(_goScreen);
			// Destroy takes effect at the end of the frame, so waiting one frame lets the old
			// object actually go before UnloadUnusedAssets and the GC run.
			yield return null;
		}
		
		// Cleared on both paths, so if the prefab load below fails, _goScreen stays null.
		_goScreen = null;

		// 他維源が使用していないリソースを解放する.
		Resources.UnloadUnusedAssets();
		// GC回収.
		System.GC.Collect();

		// バー表示順番無視対策
		_mainStatusParts[2].SetActive(false);//BOARD: 一旦非表示
		// Board and back button are hidden on every transition; OnCreateScreen turns them back on
		// when the new row asks for them, so the old screen's board and button never show over the
		// new one.
		_mainStatusParts[4].SetActive(false);//Backbutton非表示

		// 後処理.
		yield return null;

		// Unlocked before the new screen exists: from here SetScreen accepts new requests, and
		// only the mask keeps the user from interacting until FinishOpenScreen.
		_isLock = false;

		// 画面の取得.
		_current = GetScreenMapping(_screenCurrent);
		// When the id has no row, nothing below runs: no bar update, no prefab, and _goScreen
		// stays null.
		if (_current != null)
		{
			// MainStatus表示.
			_mainStatusParts[0].SetActive(_current._useMainStatus);
			//-------------------------------------------------------------------------------   
			if (_current._useMainStatus == true)
			{
				// The money panel follows _useMoney only while the status bar is shown.
				// SCREEN_JOBTREE (status true, money false) hides it, and SCREEN_PUZZLE (status
				// false) hides it whatever _useMoney says.
				_mainStatusParts[1].SetActive(_current._useMoney);
			}
			else
			{
				_mainStatusParts[1].SetActive(_current._useMainStatus);
			}
			
			// MainMenu表示.
			_mainStatusParts[3].SetActive(_current._useMainMenu);

			// SortButton表示.
			_mainStatusParts[5].SetActive(_current._useSortButton);

			// Any other board name matches neither case; its board stays hidden from the earlier
			// step until OnCreateScreen shows it with its text.
			switch (_current._board)
			{
			// BOARD_NONE also passes an empty string to SetBoard, whereas BOARD_CUSTOMIZE only
			// hides the panel and leaves the board text as it was.
			case BOARD_NONE: _mainStatusParts[2].SetActive(false); vhs_Controller.root.mainStatus.SetBoard(""); break;    // ボード非表示.
			case BOARD_CUSTOMIZE: _mainStatusParts[2].SetActive(false); break;	// Ver4.1 ボードは表示しない.
			}

			// Back表示処理（ボタンOFFは常時表示した上でActiveにしないなど処理する　非表示は常時非表示）.
			int num = _current._useBackButton;
			// Only BACK_FALSE is handled here, and the button is already hidden by the earlier
			// step; BACK_TRUE and BACK_DISENABLED are shown in OnCreateScreen.
			if (num == BACK_FALSE)
			{
				_mainStatusParts[4].SetActive(false);
			}

			// TicketNum表示.
			if (_current._useTicketNum != TICKET_TRUE)
			{
				// Ticket and building level are only hidden here and shown in OnCreateScreen, so a
				// part that both the old and new screen use stays visible throughout the
				// transition.
				_mainStatusParts[6].SetActive(false);
			}

			// BuildingLevel表示.
			if (_current._useBuildingLv != BUILDING_LV_TRUE)
			{
				_mainStatusParts[7].SetActive(false);
			}

			// 選択中BGM管理.
			_selectbgm = _current._bgm;

			// Resources.Load returns null for a missing prefab, and the screen is then skipped
			// with _goScreen left null.
			string path	= "Prefabs/Screen/" + _current._prefab;
			GameObject prefab = (GameObject)Resources.Load( path, typeof( GameObject ) );
			if (prefab != null) 
			{
				// 画面を作成.
				_goScreen = (GameObject)Instantiate(prefab);
				if (_goScreen != null)
				{
					vhs_Controller.root.buttonController.SetScreenObject(_goScreen);//↓の初期化処理前にしないとボタンが機能しないから.

					// A prefab without vhs_ScreenBase only logs here; the instance is still kept
					// as _goScreen.
					vhs_ScreenBase sbscript = _goScreen.GetComponent<vhs_ScreenBase>();
					if (sbscript != null) 
					{
						//---------------------------
						sbscript.InitializeScreen();
						// CreateScreen follows InitializeScreen in the same frame; OnCreateScreen
						// is not called from here.
						sbscript.CreateScreen();
						//---------------------------
					}
					else
					{
						Debug.Log("vhs_ScreenController.UpdateScreen( sbscript == null )");
					}
				}
				prefab = null;
			}
		}
	}

	// onCreateScreen
	public void OnCreateScreen()
	{
		// ボード設定.
		if (_current != null)
		{
			// Second half of building a screen; it is public and this class never calls it. It
			// finishes the bar parts from _current, then sets the screen cover, the map
			// background, the parameter view and the fade-in. Board names other than BOARD_NONE
			// and BOARD_CUSTOMIZE show Panel_Place and pass the name to SetBoard.
			switch (_current._board)
			{
			case BOARD_NONE: break;    // ボード非表示.
			case BOARD_CUSTOMIZE: break;	// Ver4.1 ボードは表示しない.
			default:	// ボード設定.
				_mainStatusParts[2].SetActive(true);
				vhs_Controller.root.mainStatus.SetBoard(_current._board);
				break;
			}

			// Back表示処理（ボタンOFFは常時表示した上でActiveにしないなど処理する　非表示は常時非表示）.
			int num = _current._useBackButton; 
			switch (num)
			{
			// BACK_TRUE and BACK_DISENABLED both activate the button and differ only in
			// UIButton.isEnabled. Button_Back sits under Panel_Place, so it renders only while the
			// board part is active too; on a BOARD_CUSTOMIZE row it is active but not rendered.
			case BACK_TRUE:	
				_mainStatusParts[4].transform.GetComponent<UIButton>().isEnabled = true;
				_mainStatusParts[4].SetActive(true);	
				break;
			case BACK_DISENABLED:
				_mainStatusParts[4].transform.GetComponent<UIButton>().isEnabled = false;	
				_mainStatusParts[4].SetActive(true);	
				break;
			}

			// TicketNum表示.
			if (_current._useTicketNum == TICKET_TRUE)
			{
				// These pair with UpdateScreen, which hid the ticket and building level parts when
				// the row did not want them.
				_mainStatusParts[6].SetActive(true);
			}

			// BuildingLevel表示.
			if (_current._useBuildingLv == BUILDING_LV_TRUE)
			{
				_mainStatusParts[7].SetActive(true);
			}
		}

		//ダウンロード画面のみ表示.
		switch (_screenCurrent)
		{
		// The screen cover is turned off only for the download and relogin screens and turned on
		// for every other one.
		case SCREEN_ID.SCREEN_DOWNLOADING: 
		case SCREEN_ID.SCREEN_RELOGIN: 
			vhs_Controller.root.goScreenCover.SetActive(false);
			break;
		default:
			vhs_Controller.root.goScreenCover.SetActive(true);
			break;
		}

		//店画面のみ表示.
		switch (_screenCurrent)
		{
		// The listed screens keep the map background, and every other screen releases it.
		case SCREEN_ID.SCREEN_MAP:
		case SCREEN_ID.SCREEN_ARBEIT:
		case SCREEN_ID.SCREEN_RECREATION:
		case SCREEN_ID.SCREEN_SELECTDIFFICULTY:
		case SCREEN_ID.SCREEN_SELECTLESSON:
		case SCREEN_ID.SCREEN_PREPARETRAINING:
		case SCREEN_ID.SCREEN_PUZZLEITEMSELECT:
		case SCREEN_ID.SCREEN_EVENTPLAYER:
			break;
		default:
			vhs_Controller.root.mapController.ReleaseBg();	// どっかのダイヤログのせいで非表示になることがある.
			break;
		}
	
		// Parameter view: SCREEN_BATTLESELECT gets STATUS_BATTLE, the six listed screens get
		// STATUS_ALL, and any other screen leaves the view as it was.
		switch (_screenCurrent)
		{
		case SCREEN_ID.SCREEN_BATTLESELECT:
			vhs_Controller.root.mainStatus.UpdateViewParamStatus(vhs_MainStatus.STATUS_TYPE.STATUS_BATTLE);
			break;
		case SCREEN_ID.SCREEN_CHARACTERTOP:
		case SCREEN_ID.SCREEN_JOBMENU:
		case SCREEN_ID.SCREEN_BATTLE_OFFICIAL_TOP:
		case SCREEN_ID.SCREEN_MAP:
		case SCREEN_ID.SCREEN_SUBMENU:
		case SCREEN_ID.SCREEN_GACHALIST:
			vhs_Controller.root.mainStatus.UpdateViewParamStatus(vhs_MainStatus.STATUS_TYPE.STATUS_ALL);
			break;
		default:
			break;
		}

		//if（演出などあれば分岐）.
		switch (_screenCurrent)
		{
		// Fade-in choice: wipe branches call FadeIn and, as with the fade-out, the transition
		// continues only when OnFadeIn is called after that fade; the other branches call OnFadeIn
		// directly.
		case SCREEN_ID.SCREEN_PUZZLE:
			_wipeBat.GetComponent<vhs_WipeBat>().FadeIn();
			break;
		case SCREEN_ID.SCREEN_PUZZLE_RESULT:
			_wipeBat.GetComponent<vhs_WipeBat>().FadeIn();
			break;
		// For the first screen the wipe is still active from Start or SetScreen, so it fades in. A
		// later SCREEN_MAP is not a wipe screen in SetScreen, and the previous OnFadeIn turned the
		// wipe off, so OnFadeIn runs at once.
		case SCREEN_ID.SCREEN_DOWNLOADING:
		case SCREEN_ID.SCREEN_MAP:
			if (_wipeBat.activeSelf)
			{
				_wipeBat.GetComponent<vhs_WipeBat>().FadeIn();
			}
			else
			{
				OnFadeIn();
			}
			break;
		case SCREEN_ID.SCREEN_INITIALIZE:
			// SetMask comes before the fade-in in every branch except the puzzle, puzzle result,
			// download and map ones.
			vhs_Controller.root.mapController.SetMask(); //念の為.
			_wipeBat.GetComponent<vhs_WipeBat>().FadeIn();
			break;
		case SCREEN_ID.SCREEN_LOGIN_BONUS:
			vhs_Controller.root.mapController.SetMask(); //念の為.
			OnFadeIn();
			break;
		case SCREEN_ID.SCREEN_GRADUATION:
			vhs_Controller.root.mapController.SetMask(); //念の為.
			_wipeBat.GetComponent<vhs_WipeBat>().FadeIn();
			break;
		default:	// 演出なし
			vhs_Controller.root.mapController.SetMask(); //念の為.
			OnFadeIn();
			break;
		}
	}

	/// <summary>
	/// マスター待ちシーン分岐用.
	/// </summary>
	/// <param name="result">Result.</param>
	public void OnWaitFinish(string result)
	{
		// Another route to OnFadeIn. It ignores its string argument and does what the default
		// fade-in branch of OnCreateScreen does, without any of that method's bar setup.
		vhs_Controller.root.mapController.SetMask(); //念の為.
		OnFadeIn();
	}

	/// <summary>
	/// Last step before the screen is shown: hides the wipe, applies the row's BGM, then calls
	/// OnOpenScreen. It requires a non-null _goScreen that carries vhs_ScreenBase.
	/// </summary>
	public void OnFadeIn()
	{
		_wipeBat.SetActive(false);

		// For example, SCREEN_PUZZLE's BGM_LESSON (2) goes to PlayBGM, SCREEN_EVENTPLAYER's
		// BGM_NONE keeps the current track, and BGM_STOP (99) stops music.
		switch (_selectbgm)
		{
		case BGM_STOP: vhs_Controller.root.soundController.StopBGM(); break;	// 無音 
		case BGM_NONE: break;											
		default: vhs_Controller.root.soundController.PlayBGM(_selectbgm); break;
		}
		// OnOpenScreen runs after the BGM change, so the screen opens with its music already set.
		_goScreen.GetComponent<vhs_ScreenBase>().OnOpenScreen();
	}

	/// <summary>
	/// Public end of a transition, never called from this class: lifts the input mask, lets the
	/// screen run OnFinishScreen, then tells the tutorial controller which screen is showing.
	/// </summary>
	public void FinishOpenScreen()
	{
		_maskScreen.SetActive(false);
		// The mask is lifted before OnFinishScreen, so whatever the screen does there happens with
		// input already open.
		_goScreen.GetComponent<vhs_ScreenBase>().OnFinishScreen();

		switch(_screenCurrent)
		{
		// SCREEN_MAP and SCREEN_INITIALIZE never notify the tutorial controller; SCREEN_ARBEIT and
		// SCREEN_SELECTDIFFICULTY notify it only when their screen reports no network error, and
		// all other screens always notify it.
		case SCREEN_ID.SCREEN_MAP:
		case SCREEN_ID.SCREEN_INITIALIZE:
			break;
		case SCREEN_ID.SCREEN_ARBEIT:
		case SCREEN_ID.SCREEN_SELECTDIFFICULTY:
			if (!_goScreen.GetComponent<vhs_ScreenBase>().GetNetworkError())
			{
				vhs_Controller.root.tutorialController.UpdateScreen( _screenCurrent, string.Empty );
			}
			break;
		default:
			vhs_Controller.root.tutorialController.UpdateScreen( _screenCurrent, string.Empty );
			break;
		}
	}

	////////////////////////////////////////////////////////////////////////////////////////////
	// 現在の画面を取得します.
	////////////////////////////////////////////////////////////////////////////////////////////
	public SCREEN_ID GetCurrentScreen()
	{
		return _screenCurrent;
	}

	////////////////////////////////////////////////////////////////////////////////////////////
	// 前の画面を取得します.
	////////////////////////////////////////////////////////////////////////////////////////////
	public SCREEN_ID GetLastScreen()
	{
		return _screenLast;
	}

	////////////////////////////////////////////////////////////////////////////////////////////
	// MainStatusの表示を制御.
	////////////////////////////////////////////////////////////////////////////////////////////
	public void MainStatusEnabled(bool enabled)
	{
		// Toggles only the status, money, board and menu parts; the back button, as a child of the
		// board, follows the board's visibility. The next transition resets all of them from its
		// row.
		_mainStatusParts[0].SetActive(enabled);
		_mainStatusParts[1].SetActive(enabled);
		_mainStatusParts[2].SetActive(enabled);
		_mainStatusParts[3].SetActive(enabled);
	}
	
	////////////////////////////////////////////////////////////////////////////////////////////
	/// BOARDの表示を制御する.
	////////////////////////////////////////////////////////////////////////////////////////////
	public void PlaceBoardEnabled(bool enabled)
	{
		// Panel_Place holds Button_Back, so hiding the board also hides the back button until the
		// board is shown again.
		_mainStatusParts[2].SetActive(enabled);
	}
	
	////////////////////////////////////////////////////////////////////////////////////////////
	// 戻るボタンを削除する.
	////////////////////////////////////////////////////////////////////////////////////////////
	public void RemoveBackButton()
	{
		// This lasts only until the next transition; OnCreateScreen shows the button again for
		// BACK_TRUE and BACK_DISENABLED rows.
		_mainStatusParts[4].SetActive(false);
	}

	////////////////////////////////////////////////////////////////////////////////////////////
	// ソートボタンの有効ステータスを取得.
	////////////////////////////////////////////////////////////////////////////////////////////
	public bool GetSortButtonActive()
	{
		// activeSelf reports the part's own flag, not whether its parents are active.
		return _mainStatusParts[5].activeSelf;
	}

	////////////////////////////////////////////////////////////////////////////////////////////
	// ソートボタンを有効/無効にする.
	////////////////////////////////////////////////////////////////////////////////////////////
	public void SortButtonEnabled(bool enabled)
	{
		// Reset at the next transition from the row's _useSortButton.
		_mainStatusParts[5].SetActive(enabled);
	}
	
	///////////////////////////////////////////////////////////////////////////////
	// MenuButtonを隠す.
	///////////////////////////////////////////////////////////////////////////////
	public void RemoveMainMenu()
	{
		// Reset at the next transition from the row's _useMainMenu.
		_mainStatusParts[3].SetActive(false);
	}
	
	//////////////////////////////////////////////////////////////////////////////
	/// 城のLV表示を隠す.
	//////////////////////////////////////////////////////////////////////////////
	public void RemoveBuildingLevel()
	{
		// Lasts until the next transition, where UpdateScreen hides the part when the row does not
		// want it and OnCreateScreen shows it when the row does.
		_mainStatusParts[7].SetActive(false);
	}
	
	//////////////////////////////////////////////////////////////////////////////
	/// 城のLV表示を表示.
	//////////////////////////////////////////////////////////////////////////////
	public void SetBuildingLevel()
	{
		// Like RemoveBuildingLevel, this lasts only until the next transition resets the part from
		// the row.
		_mainStatusParts[7].SetActive(true);
	}
	
	///////////////////////////////////////////////////////////////////////////////
	// 画面まるごと問答無用で触れないようにします.
	///////////////////////////////////////////////////////////////////////////////
	public void ViewScreenMask(bool isview)
	{
		// This is the same mask used during transitions: hiding it here also unblocks input
		// mid-transition, and the next SetScreen shows it again.
		_maskScreen.SetActive(isview);
	}

	///////////////////////////////////////////////////////////////////////////////
	// 画面を問答無用で触れないようにするStateを確認.
	///////////////////////////////////////////////////////////////////////////////
	public bool CheckScreenMask()
	{
		// Uses activeInHierarchy, so the result is false when a parent of the mask is inactive,
		// even if the mask itself is set active.
		return _maskScreen.activeInHierarchy;
	}
	
	////////////////////////////////////////////////////////////////////////////////////////////
	// 画面比率を返す関数.（比率対応）
	////////////////////////////////////////////////////////////////////////////////////////////
	public float GetScreenRatio()
	{
		// 画面比率.
		float hRatio = (float)Screen.height / 960f;
		// The reference layout is 640 by 960, and the smaller scale keeps it inside the screen. On
		// 1080 by 1920, width gives 1.6875 and height 2.0, so 1.6875 is returned.
		float wRatio = (float)Screen.width / 640f;

		// 比の値が小さい方を採用.
		if (hRatio < wRatio)
		{
			return hRatio;
		}
		else
		{
			return wRatio;
		}
	}

	////////////////////////////////////////////////////////////////////////////////////////////
	// 画面比率での高さ基準値を返す関数.（比率対応）
	////////////////////////////////////////////////////////////////////////////////////////////
	public int GetLocalHeight()
	{
		// Screen height in reference units: with the 1080 by 1920 example, 1920 / 1.6875 = 1137.8,
		// which the cast truncates to 1137.
		float ratio = GetScreenRatio();

		// 0 の場所での処理回避.
		if (ratio == 0f) ratio = 1f;

		float local = Screen.height / GetScreenRatio();
		return (int)local;
	}

	////////////////////////////////////////////////////////////////////////////////////////////
	// 画面比率での幅基準値を返す関数.（比率対応）
	////////////////////////////////////////////////////////////////////////////////////////////
	public int GetLocalWidth()
	{
		// Width counterpart of GetLocalHeight. On 1920 by 1080 landscape, height decides the ratio
		// (1080 / 960 = 1.125, against 1920 / 640 = 3), and the width becomes 1920 / 1.125 = 1706.
		float ratio = GetScreenRatio();

		// 0 の場所での処理回避.
		if (ratio == 0f) ratio = 1f;

		float local = Screen.width / GetScreenRatio();
		return (int)local;
	}

	////////////////////////////////////////////////////////////////////////////////////////////
	/// 村の表示に使用する.ビルボードオブジェクトのPC用スクリーン位置(Y)を返す関数.
	////////////////////////////////////////////////////////////////////////////////////////////
	public float GetScreenHeight()
	{
		// Raw pixel height as a float, with no ratio applied.
		return Screen.height;
	}
}
