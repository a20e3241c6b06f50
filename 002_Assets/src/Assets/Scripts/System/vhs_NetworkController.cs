/*
 * Serves as the gateway between game screens and the JSON-RPC game server. Each request method
 * stores the caller's callback in one shared listener slot, raises the counted network mask, and
 * issues a protocol call with this object as the response callback. When the server answers,
 * OnServerResponse reads the result code from DATAPOOL, runs SetError to classify it and possibly
 * show a maintenance or error dialog, lowers the mask, and then hands the code to the stored
 * listener. Several master-data getters check the cached tables first and answer "rc_normal" at
 * once when nothing needs refreshing. During some tutorial phases, requests switch to step
 * variants that also carry the next phase.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Implements the three server callback interfaces so that `this` can be passed to every protocol
/// call and receive the success, error and retrying notifications.
/// </summary>
public class vhs_NetworkController : MonoBehaviour, IServerResponseCallback, IServerResponseErrorCallback, IServerErrorRetryingCallback
{
	public GameObject _maskScreen;
	public GameObject _networkIcon;
	/// <summary>
	/// Counts outstanding mask requests: each SetNetworkMask(true) adds one, each
	/// SetNetworkMask(false) removes one, and the mask hides only when the count reaches zero.
	/// </summary>
	int _maskCount = 0;
	/// <summary>
	/// Holds the callback for the pending request. Every request method overwrites it, so a request
	/// started before the previous one answers takes over that earlier reply.
	/// </summary>
	Action<string> _listener;
	/// <summary>
	/// Handler for the error dialog's button. SetError clears it at the start of every
	/// classification, so it has to be registered after the response arrives, for example from
	/// inside the request listener.
	/// </summary>
	Action<string> _errorlistener;
	/// <summary>
	/// Caller of InitializeDownload. It is kept apart from _listener because each download batch
	/// replaces _listener with OnInitializeDownload.
	/// </summary>
	Action<string> _templistener;
	/// <summary>
	/// When true, the cached master-data getters below refetch their tables even if the tables are
	/// already filled.
	/// </summary>
	public bool _needUpdate = false;
	/// <summary>
	/// When true, GetPointShopData refetches even if point shop data is already cached.
	/// </summary>
	public bool _needPointShopUpdate = false;
	/// <summary>
	/// Error-category flags set by SetError and read later by OnNetworkError when the dialog button
	/// is pressed. All four are reset at the start of each SetError call.
	/// </summary>
	bool _isUpdateApp = false;
	bool _isUpdateData = false;
	bool _needLogin = false;
	bool _isMaintenance = false;
	/// <summary>
	/// Master tables fetched by InitializeDownload, in order. There are 24 names, so with 12 per
	/// step the download runs in exactly two batches.
	/// </summary>
	static string[] _INITIALIZE_DOWNLOAD_LDATA_TABLE = new string[] {	"announcelist",
															    "building",
																"buildinglevel",
																"gem",
																"gemChangeRate",
																"mysteryGemEvent",
																"eventtheme",
																"schoollevel",
																"item",
																"equip",
																"equiplevel",
																"parts",
																"character",
																"job",
																"joblevel",
																"jobendtext",
																"battleability",
																"loginbonus",
																"serialVersion",
																"gacha",
																"feedmessage",
																"invitebonusdata",
																"inviteserial",
																"autoselectname"};
	/// <summary>
	/// Number of table names sent in one staticdata request during the initial download.
	/// </summary>
	static int _LOAD_DATA_NUM_PER_STEP = 12;

	/// <summary>
	/// Index of the first table of the next batch. After the last batch succeeds it is clamped to
	/// the table length.
	/// </summary>
	int _initializeDownloadStep = 0;

	/// <summary>
	/// When set, the next server response is reported as SERVER_ERROR whatever the server said, and
	/// the flag clears itself, so only one response is forced to fail.
	/// </summary>
	public bool _debugerror = false;

	void Awake()
	{
		// Keeps the mask object alive across scene loads, so the mask count and the overlay stay
		// consistent while screens change.
		GameObject.DontDestroyOnLoad(_maskScreen);
	}

	void Start()
	{
		//接続先URLを設定
		jsonrpc_client.jsonrpc_url = vhs_Define.GAMESERVER_PATH;
		//アプリケーションバージョンを設定
		DATAPOOL.root.appver = vhs_Define.APPLICATION_VERSION;
		//データバージョンを設定
		DATAPOOL.root.dataver = vhs_Define.DATA_VERSION;
		// Both overlays start hidden, matching the mask count's starting value of zero.
		_networkIcon.SetActive(false);
		_maskScreen.SetActive(false);
	}

	public void SetUID(string uid)
	{
		DATAPOOL.root.uid = uid;
	}
	public string GetURL()
	{
		return jsonrpc_client.jsonrpc_url;
	}

	/// <summary>
	/// Shows or hides the blocking mask by reference count. For example, two overlapping requests
	/// take the count to 2, the first response takes it to 1 with the mask still up, and the second
	/// response takes it to 0 and hides it.
	/// </summary>
	public void SetNetworkMask(bool isView)
	{
		if (isView)
		{
			_maskCount++;
			if (!_maskScreen.activeInHierarchy)
			{
				_maskScreen.SetActive(true);
			}
			if (!_networkIcon.activeInHierarchy)
			{
				_networkIcon.SetActive(true);
				// A freshly activated icon is snapped to transparent before fading in. Hiding only
				// fades the icon out and never deactivates it, so a later show finds it active and
				// fades from its current alpha instead.
				TweenAlpha.Begin(_networkIcon, 0.0f, 0.0f);
			}
			TweenAlpha.Begin(_networkIcon, 0.1f, 1.0f);
		}
		else
		{
			_maskCount--;
			// Clamping at zero absorbs surplus hide calls. An error response makes two of them
			// (one in SetError, one in OnServerResponse), so a count of 1 goes to 0 and then to
			// -1, which is reset to 0.
			if (_maskCount <= 0)
			{
				_maskCount = 0;
				_maskScreen.SetActive(false);
				TweenAlpha.Begin(_networkIcon, 0.1f, 0.0f);
			}
		}
	}
	/// <summary>
	/// Reports whether the mask is visible, not how many requests hold it.
	/// </summary>
	public bool CheckNetworkMask()
	{
		return _maskScreen.activeInHierarchy;
	}

	public void SetOption(Action<string> listener)
	{
		_listener = listener;
		// Sends option flags 0 through 6 from vhs_DataCommon as separate arguments, so
		// _option_check must hold at least seven entries.
		protocol.system.setoptions(vhs_DataCommon.root._option_check[0],vhs_DataCommon.root._option_check[1],vhs_DataCommon.root._option_check[2],vhs_DataCommon.root._option_check[3],vhs_DataCommon.root._option_check[4],vhs_DataCommon.root._option_check[5],vhs_DataCommon.root._option_check[6], this);
		SetNetworkMask(true);
	}


	public void CreateUserData()
	{
		// Unlike the other requests, this passes no callback object, sets no listener and leaves
		// the mask untouched.
		protocol.user.createemptyuser();
	}
	public void Login(Action<string> listener)
	{
		_listener = listener;
		protocol.user.login(this);
		SetNetworkMask(true);
	}
	public void GetUserData(Action<string> listener)
	{
		_listener = listener;
		protocol.user.loaddata(null, this);
		SetNetworkMask(true);
	}
	public void GetSelectableCharacter(Action<string> listener)
	{
		_listener = listener;
		protocol.musume.charaenum(this);
		SetNetworkMask(true);
	}
	
	//初期ダウンロードのマスターデータ読込み
	public void InitializeDownload(Action<string> listener)
	{
		// Resets progress to the first table and routes each batch result through
		// OnInitializeDownload. The caller's listener hears only the final success or the first
		// failure.
		_templistener = listener;
		_initializeDownloadStep = 0;

		InitializeDownloadStep(OnInitializeDownload);
	}
	public void InitializeDownloadStep(Action<string> listener)
	{
		// Forces a full garbage collection before each batch request.
		System.GC.Collect();
		_listener = listener;

		List<string> tmpTablequeue = new List<string>();
		// Collects up to _LOAD_DATA_NUM_PER_STEP names starting at _initializeDownloadStep. With
		// 24 tables, step 0 takes indices 0–11 and step 12 takes 12–23.
		for( int i=0; i<_LOAD_DATA_NUM_PER_STEP; ++i )
		{
			int index = _initializeDownloadStep + i;
			if(_INITIALIZE_DOWNLOAD_LDATA_TABLE.Length <= index)
			{
				break;
			}
			tmpTablequeue.Add( _INITIALIZE_DOWNLOAD_LDATA_TABLE[index] );
		}

		// An empty batch, when the step is already at or past the table end, answers "rc_normal"
		// synchronously without contacting the server. This path does not raise the mask.
		if( 0 == tmpTablequeue.Count )
		{
			_listener("rc_normal");
		}
		else
		{
			string[] tmpTable = new string[ tmpTablequeue.Count ];
			
			for( int i=0; i<tmpTable.Length; ++i )
			{
				tmpTable[i] = tmpTablequeue[i];
			}

			// The response arrives through OnServerResponse, which calls the OnInitializeDownload
			// stored in _listener.
			protocol.staticdata.enumerate( tmpTable, this );
		}
	}

	private void OnInitializeDownload( string result )
	{
		// On failure the step is not advanced, so GetInitializeDownloadStep still reports only the
		// batches that completed.
		if(result != "rc_normal")
		{
			_templistener( result );
		}
		else
		{
			// For example, after the first batch the step goes from 0 to 12, which is below 24, so
			// the second batch is sent. After the second batch it becomes 24 and the download
			// finishes.
			_initializeDownloadStep += _LOAD_DATA_NUM_PER_STEP;
			if( _INITIALIZE_DOWNLOAD_LDATA_TABLE.Length <= _initializeDownloadStep )
			{
				// Clamping to the length matters when the table count is not a multiple of the
				// batch size. With 25 tables the step would reach 36, and it is pulled back to 25.
				_initializeDownloadStep = _INITIALIZE_DOWNLOAD_LDATA_TABLE.Length;
				_templistener( result );
			}
			else
			{
				InitializeDownloadStep( OnInitializeDownload );
			}
		}
	}

	public int GetInitializeDownloadStep()
	{
		// Returns the number of completed batches: 0 before any success, 1 after the first, and 2
		// after the second with 24 tables.
		return (_initializeDownloadStep / _LOAD_DATA_NUM_PER_STEP);
	}

	public int GetInitializeDownloadMaxStep()
	{
		int dataTableCount = _INITIALIZE_DOWNLOAD_LDATA_TABLE.Length;
		
		// Uses integer division, so with 24 tables this is 2. With 25 tables it would also give 2
		// while three batches run, and the clamped step 25/12 also yields 2, so progress never
		// exceeds the maximum.
		return (dataTableCount / _LOAD_DATA_NUM_PER_STEP);
	}

	public void GetShopData(Action<string> listener)
	{
		_listener = listener;
		protocol.shop.enumerate(this);
		SetNetworkMask(true);
	}
	public void GetPointShopData(Action<string> listener)
	{
		// Refetches the shop list when the update flag is set or the point shop entries are
		// missing or empty. Otherwise it answers from the cache.
		if (_needPointShopUpdate == true || DATAPOOL.root.shop_enum_result == null || DATAPOOL.root.shop_enum_result.pointshop_found == null || DATAPOOL.root.shop_enum_result.pointshop_found.Length == 0)
		{
			//ネットワークへ接続
			GetShopItemList(listener);
		}
		else
		{
			//データは更新されていない。ネットワークへは接続しない。
			if (listener != null)
			{
				// A cache hit answers synchronously, with no mask and no change to _listener, and
				// tolerates a null listener.
				listener("rc_normal");
			}
		}
	}
	// ヘルプチェック
	public void GetHelpData(Action<string> listener)
	{
		// Uses the same cache rule as the other getters: fetch "vhshelp" when _needUpdate is set
		// or sd_help is null or empty.
		if (_needUpdate == true || DATAPOOL.root.sd_help == null || DATAPOOL.root.sd_help.Length == 0)
		{
			//ネットワークへ接続
			GetStaticData("vhshelp", listener);
		}
		else
		{
			//データは更新されていない。ネットワークへは接続しない。
			if (listener != null)
			{
				listener("rc_normal");
			}
		}
	}
	
	// アルバイトマスターチェック
	public void GetArbeitData(Action<string> listener)
	{
		if (_needUpdate == true || DATAPOOL.root.sd_parttimejob == null || DATAPOOL.root.sd_parttimejob.Length == 0)
		{
			GetStaticData("parttimejob", listener);
		}
		else
		{
			if (listener != null)
			{
				listener("rc_normal");
			}
		}
	}

	//もう一度Staticデータ(マスターデータなど)を取りなおす
	public void GetStaticData(string tablename, Action<string> listener)
	{
		// Common path for refetching one table. It wraps the name into a one-element array and
		// shares the response handling of every other request.
		SetNetworkMask(true);
		_listener = listener;
		string[] tableNames = {tablename};
		protocol.staticdata.enumerate(tableNames, this);
	}

	//もう一度Staticデータ(マスターデータなど)を取りなおす
	public void GetStaticDataTable(string[] tablename, Action<string> listener)
	{
		SetNetworkMask(true);
		_listener = listener;
		protocol.staticdata.enumerate(tablename, this);
	}

	//メンテナンス状態をチェック
	public void CheckMaintenance(Action<string> listener)
	{
		_listener = listener;
		protocol.maintenance.status(this);
		SetNetworkMask(true);
	}
	public void GetLessonData(Action<string> listener)
	{
		_listener = listener;
		protocol.puzzle.enumerate(this);
		SetNetworkMask(true);
	}
	public void StartLesson(int lessonId, puzzle_start_request_t param, Action<string> listener)
	{
		SetNetworkMask(true);
		_listener = listener;
	
		// In the three tutorial puzzle phases the tutorialstep variant is sent with the phase that
		// follows. Any other phase uses the plain start call.
		switch( vhs_Controller.root.tutorialController.GetPhase() )
		{
		case (int)vhs_ScreenController.TUTORIAL_ID.TUTORIAL_04_WORK_PUZZLE://初仕事
			{
				protocol.puzzle.start_tutorialstep(lessonId, param, (int)vhs_ScreenController.TUTORIAL_ID.TUTORIAL_05_WORK_REWARD, this);
			}
			break;
		case (int)vhs_ScreenController.TUTORIAL_ID.TUTORIAL_13_JOB_WORK_PUZZLE:
			{
				protocol.puzzle.start_tutorialstep(lessonId, param, (int)vhs_ScreenController.TUTORIAL_ID.TUTORIAL_14_JOB_WORK_REWARD, this);
			}
			break;
		case (int)vhs_ScreenController.TUTORIAL_ID.TUTORIAL_17_SKILL_TRAINING_PUZZLE:
			{
				protocol.puzzle.start_tutorialstep(lessonId, param, (int)vhs_ScreenController.TUTORIAL_ID.TUTORIAL_18_SKILL_TRAINING_REWARD, this);
			}
			break;
		default:
			{
				protocol.puzzle.start(lessonId, param, this);
			}
			break;
		}
	}
	public void CommitLesson(int lessonId, puzzle_end_request_t param, Action<string> listener)
	{
		SetNetworkMask(true);
		_listener = listener;
		switch( vhs_Controller.root.tutorialController.GetPhase() )
		{
		// The reward and evaluation phases of each tutorial lesson both commit to the same next
		// phase, so re-entering either screen gives the same result.
		case (int)vhs_ScreenController.TUTORIAL_ID.TUTORIAL_05_WORK_REWARD:
		case (int)vhs_ScreenController.TUTORIAL_ID.TUTORIAL_06_WORK_EVALL:
			{
				protocol.puzzle.commit_tutorialstep(lessonId, param, (int)vhs_ScreenController.TUTORIAL_ID.TUTORIAL_07_THEMEBATTLE_SELECT, this);
			}
			break;
		case (int)vhs_ScreenController.TUTORIAL_ID.TUTORIAL_14_JOB_WORK_REWARD:
		case (int)vhs_ScreenController.TUTORIAL_ID.TUTORIAL_15_JOB_WORK_EVALL:
			{
				protocol.puzzle.commit_tutorialstep(lessonId, param, (int)vhs_ScreenController.TUTORIAL_ID.TUTORIAL_16_SKILL_TRAINING_SELECT, this);
			}
			break;
		case (int)vhs_ScreenController.TUTORIAL_ID.TUTORIAL_18_SKILL_TRAINING_REWARD:
		case (int)vhs_ScreenController.TUTORIAL_ID.TUTORIAL_19_SKILL_TRAINING_EVALL:
			{
				protocol.puzzle.commit_tutorialstep(lessonId, param, (int)vhs_ScreenController.TUTORIAL_ID.TUTORIAL_20_SKILL_TRAINING_COMP, this);
			}
			break;
		default:
			{
				protocol.puzzle.commit(lessonId, param, this);
			}
			break;
		}
	}
	
	public void UseContinueClock(string unique_id, int[] item_id, string puzzledata, Action<string> listener)
	{
		_listener = listener;
		protocol.puzzle.continueclock(unique_id, item_id, puzzledata, this);
		SetNetworkMask(true);
	}
	
	public void GetBuildingData(int buildingid, Action<string> listener)
	{
		_listener = listener;
		protocol.parttimejob.enumerate(buildingid, this);
		SetNetworkMask(true);
	}

	public void DoArbeit(int buildingid, int arbeitid, Action<string> listener)
	{
		_listener = listener;
		SetNetworkMask(true);

		// Each tutorial selection phase sends the phase that follows it. Phase 12 maps to 13, and
		// phase 11 maps to 12.
		switch( vhs_Controller.root.tutorialController.GetPhase() )
		{
		case (int)vhs_ScreenController.TUTORIAL_ID.TUTORIAL_03_WORK_SELECT:
			{
				protocol.parttimejob.exec_tutorialstep(arbeitid, buildingid, (int)vhs_ScreenController.TUTORIAL_ID.TUTORIAL_04_WORK_PUZZLE, this);
			}
			break;
		case (int)vhs_ScreenController.TUTORIAL_ID.TUTORIAL_11_JOB_SELECT:
			{
				protocol.parttimejob.exec_tutorialstep(arbeitid, buildingid, (int)vhs_ScreenController.TUTORIAL_ID.TUTORIAL_12_JOB_WORK_SELECT, this);
			}
			break;
		case (int)vhs_ScreenController.TUTORIAL_ID.TUTORIAL_12_JOB_WORK_SELECT:
			{
				protocol.parttimejob.exec_tutorialstep(arbeitid, buildingid, (int)vhs_ScreenController.TUTORIAL_ID.TUTORIAL_13_JOB_WORK_PUZZLE, this);
			}
			break;
		case (int)vhs_ScreenController.TUTORIAL_ID.TUTORIAL_16_SKILL_TRAINING_SELECT:
			{
				protocol.parttimejob.exec_tutorialstep(arbeitid, buildingid, (int)vhs_ScreenController.TUTORIAL_ID.TUTORIAL_17_SKILL_TRAINING_PUZZLE, this);
			}
			break;
			
		default:
			{
				protocol.parttimejob.exec(arbeitid, buildingid, this);
			}
			break;
		}
	}

	
	public void DoRecreation(int recreationid, Action<string> listener)//娯楽施設（遊び）
	{

	}
	// テーマバトルのターン情報リストを取得
	public void GetThemeBattleList(Action<string> listener)
	{
		_listener = listener;
		protocol.themebattle.enum_turn(this);
		SetNetworkMask(true);
	}
	// チュートリアル用にWEBVIEWデータを取得する。
	public void GetWebViewThemeBattle(Action<string> listener)
	{
		_listener = listener;
		protocol.themebattle.info(this);
		SetNetworkMask(true);
	}
	// テーマバトル実行
	public void DoThemeBattle(int themeid, Action<string> listener)
	{
		SetNetworkMask(true);
		_listener = listener;

		switch( vhs_Controller.root.tutorialController.GetPhase() )
		{
		case (int)vhs_ScreenController.TUTORIAL_ID.TUTORIAL_07_THEMEBATTLE_SELECT:
		{
			protocol.themebattle.battle_turn_tutorialstep(themeid, (int)vhs_ScreenController.TUTORIAL_ID.TUTORIAL_08_THEMEBATTLE_COMP, this);
		}
		break;
		case (int)vhs_ScreenController.TUTORIAL_ID.TUTORIAL_23_THEMEBATTLE:
		{
			protocol.themebattle.battle_turn_tutorialstep(themeid, (int)vhs_ScreenController.TUTORIAL_ID.TUTORIAL_24_THEMEBATTLE_COMP, this);
		}
		break;

		default:
		{
			protocol.themebattle.battle_turn(themeid, this);
		}
		break;
		}
	}
	// テーマバトルフェスティバルの情報を取得
	public void GetFestivalEnum(Action<string> listener)
	{
		_listener = listener;
		// Only the festival tutorial phase uses the tutorial_ request, and every other phase talks
		// to the real event endpoint.
		SetNetworkMask(true);
//チュートリアル用処理
		if(vhs_Controller.root.tutorialController.GetPhase() == (int)vhs_ScreenController.TUTORIAL_ID.TUTORIAL_26_FESTIVAL_MUSUME_MEET)
		{
			// チュートリアル用データ返却
			protocol.themebattle.tutorial_enum_event(this);
		}
		else
		{
			// 通信
			protocol.themebattle.enum_event(this);
		}
	}
	// テーマバトルフェスティバル用のマスターデータを更新
	public void GetFestivalRewardData(Action<string> listener)
	{
		List<string> tmpTablequeue = new List<string>();
		// Each of the four tables is queued independently. For example, if only sd_schoollevel is
		// empty and _needUpdate is false, the request carries just ["schoollevel"].
		if( _needUpdate == true || DATAPOOL.root.sd_eventpointreward == null || DATAPOOL.root.sd_eventpointreward.Length == 0 )
		{
			tmpTablequeue.Add("eventpointreward");
		}
		if ( _needUpdate == true || DATAPOOL.root.sd_grouprankingreward == null || DATAPOOL.root.sd_grouprankingreward.Length == 0 )
		{
			tmpTablequeue.Add("grouprankingreward");
		}
		if (_needUpdate == true || DATAPOOL.root.sd_eventstampreward == null || DATAPOOL.root.sd_eventstampreward.Length == 0 )
		{
			tmpTablequeue.Add("eventstampreward");
		}
		if (_needUpdate == true || DATAPOOL.root.sd_schoollevel == null || DATAPOOL.root.sd_schoollevel.Length == 0 ) 
		{
			tmpTablequeue.Add("schoollevel");
		}

		int totalTable = tmpTablequeue.Count;

		// If nothing is queued, the listener gets "rc_normal" immediately with no request and no
		// mask.
		if( 0 < totalTable )
		{
			string[] tmpTable = new string[ totalTable ];
			
			for( int i=0; i<tmpTable.Length; ++i )
			{
				tmpTable[i] = tmpTablequeue[i];
			}
			
			// Mask and listener handling are left to GetStaticDataTable.
			GetStaticDataTable( tmpTable, listener );
		}
		else
		{
			if (listener != null)
			{
				listener("rc_normal");
			}
		}
	}

	// テーマバトルフェスティバルヘルプカード用のマスターデータを更新
	public void GetFriendSupportData(Action<string> listener)
	{
		// Fetches "friendsupport" when the update flag is set or the cached table is null or
		// empty. Otherwise it answers "rc_normal" immediately.
		if (_needUpdate == true || DATAPOOL.root.sd_friendsupport == null || DATAPOOL.root.sd_friendsupport.Length == 0)
		{
			//ネットワークへ接続
			GetStaticData("friendsupport", listener);
		}
		else
		{
			//データは更新されていない。ネットワークへは接続しない。
			if (listener != null)
			{
				listener("rc_normal");
			}
		}
	}

	
	// テーマバトルフェスティバルをマッチング
	public void GetFestivalMatching(int theme_id, Action<string> listener)
	{
		_listener = listener;
		SetNetworkMask(true);
//チュートリアル用処理
		if(vhs_Controller.root.tutorialController.GetPhase() == (int)vhs_ScreenController.TUTORIAL_ID.TUTORIAL_26_FESTIVAL_MUSUME_MEET)
		{
			//チュートリアル用処理
			protocol.themebattle.tutorial_matching_event(this);
		}
		else
		{
			//通信
			protocol.themebattle.matching_event(theme_id, this);
		}
	}
	// テーマバトルフェスティバルを実行
	public void DoFestivalBattle(int theme_id, string rival_uid, Action<string> listener)
	{
		_listener = listener;
		SetNetworkMask(true);
//チュートリアル用処理
		if(vhs_Controller.root.tutorialController.GetPhase() == (int)vhs_ScreenController.TUTORIAL_ID.TUTORIAL_26_FESTIVAL_MUSUME_MEET)
		{
			//チュートリアル用処理
			protocol.themebattle.tutorial_battle_event(rival_uid, this);
		}
		else
		{
			//通信
			protocol.themebattle.battle_event(theme_id, rival_uid, this);
		}
	}
	// テーマバトルフェスティバルのランキングポイントを加算（デバッグ）
	public void AddRankingPoint(int theme_id, int add_point, int job_id, Action<string> listener)
	{
		_listener = listener;
		// Goes through the ALPHADEBUG protocol group rather than themebattle.
		protocol.ALPHADEBUG.rankingaddpoint(theme_id, add_point, job_id, this);
		SetNetworkMask(true);
	}
	// テーマバトルフェスティバルポイントランキングページ情報を取得
	public void GetRankingList(int theme_id, Action<string> listener)
	{
		_listener = listener;
		protocol.themebattle.ranking(theme_id, this);
		SetNetworkMask(true);
	}
	// テーマバトルフェスティバルのランキング報酬を取得
	public void GetRankingReward(int theme_id, Action<string> listener)
	{
		_listener = listener;
		protocol.themebattle.get_ranking_reward(theme_id, this);
		SetNetworkMask(true);
	}
	// テーマバトルフェスティバルの応援一覧を取得
	public void GetFestivalCheerEnum(Action<string> listener)
	{
		_listener = listener;
		protocol.cheer.enumerate(this);
		SetNetworkMask(true);
	}
	public void GetFestivalCheerEnumAcceptOnly(Action<string> listener)
	{
		_listener = listener;
		protocol.cheer.enumerate_acceptonly(this);
		SetNetworkMask(true);
	}
	public void AcceptFestivalCheer(string tid, string uid, Action<string> listener)
	{
		_listener = listener;
		protocol.cheer.accept(tid, uid, this);
		SetNetworkMask(true);
	}
	// アプリキャンペーン初期表示
	public void GetApCampaignEnum(Action<string> listener)
	{
		_listener = listener;
		SetNetworkMask(true);
		protocol.themebattle.enum_quest(this);
	}
	// アプリキャンペーンマッチング
	public void MatchingApCampaign(Action<string> listener)
	{
		_listener = listener;
		SetNetworkMask(true);
		protocol.themebattle.matching_quest(this);
	}
	// アプリキャンペーンのバトルを実行
	public void DoApThemeBattle(Action<string> listener)
	{
		SetNetworkMask(true);
		_listener = listener;
		protocol.themebattle.battle_quest(this);
	}

	//装備販売
	public void SaleEquip(string[] uniques, Action<string> listener)
	{
		SetNetworkMask(true);
		_listener = listener;
		protocol.costume.sale(uniques, this);
	}
	//装備単一更新
	public void UpdateEquip(string musume_unique, string[] equips_unique, Action<string> listener)
	{
		SetNetworkMask(true);
		_listener = listener;
		// The single musume is wrapped in a one-element array to match the array-based
		// wear_tutorialstep call.
		string[] musumes = new string[1];
		musumes[0] = musume_unique;

		switch( vhs_Controller.root.tutorialController.GetPhase() )
		{
		case (int)vhs_ScreenController.TUTORIAL_ID.TUTORIAL_22_BATTLE_EQUIPMENT:
			{
				protocol.equip.wear_tutorialstep(musumes, equips_unique, (int)vhs_ScreenController.TUTORIAL_ID.TUTORIAL_23_THEMEBATTLE, this);
			}
			break;

		default:
			{
				// Outside the equipment tutorial the same step call is used, with 0 in place of a
				// next phase.
				protocol.equip.wear_tutorialstep(musumes, equips_unique, 0, this);
			}
			break;
		}
	}
	//装備複数更新
	public void UpdateEquips(string[] musume_uniques, string[] equips, Action<string> listener)
	{
		_listener = listener;
		protocol.equip.wear(musume_uniques, equips, this);
		SetNetworkMask(true);
	}
	//装備強化
	public void MergeEquip(string base_unique, string[] material_uniques, Action<string> listener)
	{
		_listener = listener;
		protocol.equip.grow(base_unique, material_uniques, this);
		SetNetworkMask(true);
	}
	//装備限界突破
	public void LimitBreakEquip(string base_unique, string[] material_uniques, Action<string> listener)
	{
		_listener = listener;
		protocol.equip.limit(base_unique, material_uniques, this);
		SetNetworkMask(true);
	}
	// 職業とくせい強化リストの取得
	public void GetJobMusume(Action<string> listener)
	{
		_listener = listener;
		protocol.job_musume.enumerate(this);
		SetNetworkMask(true);
	}
	// 職業とくせい強化を実行
	public void GrowJobMusume(string base_unique, string material_unique, Action<string> listener)
	{
		_listener = listener;
		protocol.job_musume.grow(base_unique, material_unique, this);
		SetNetworkMask(true);
	}
	// 職業診断を実行
	public void GetJobDiagnose(Action<string> listener, musume_t musume)
	{
		_listener = listener;
		// This diagnosis goes through the ALPHADEBUG protocol group and sends the given musume
		// object.
		protocol.ALPHADEBUG.jobselect_object(musume, this);
		SetNetworkMask(true);
	}
	// グループ編成
	public void SetFormation(string[] uniques, Action<string> listener)
	{
		_listener = listener;
		protocol.job_musume.updateformation(uniques, this);
		SetNetworkMask(true);
	}
	// アドベンチャー実行
	public void GetAdventure(int adventureid, Action<string> listener)
	{
		_listener = listener;
		protocol.talkevent.getscript(adventureid, this);
		SetNetworkMask(true);
	}
	// アドベンチャー選択肢決定
	public void SelectAdventure(int adventureid, int select, Action<string> listener)
	{
		_listener = listener;
		protocol.talkevent.selectlabel(adventureid, select, this);
		SetNetworkMask(true);
	}
	// アドベンチャー終了
	public void FinishAdventure(int adventureid, Action<string> listener)
	{
		_listener = listener;
		protocol.talkevent.commit(adventureid, this);
		SetNetworkMask(true);
	}

	// チュートリアルアドベンチャー入場(schema1.2用)
	public void GetTutorialAdventureFromID(int adventureid, Action<string> listener)
	{
		_listener = listener;
		protocol.talkevent.getscript_without_musume(adventureid, this);
		SetNetworkMask(true);
	}
	// チュートリアルアドベンチャー入場(schema1.3用)
	public void GetTutorialAdventure(int[] ids, Action<string> listener)
	{
		SetNetworkMask(true);
		_listener = listener;
		protocol.talkevent.bulkload(ids, this);
	}
	
	//チュートリアルの進行度をインクリメントする
	public void UpdateTutorialPhase(int phase, Action<string> listener)
	{
		Debug.Log("UpdateTutorialPhase");
		_listener = listener;
		protocol.user.tutorialstep(phase, this);
		SetNetworkMask(true);
	}
	//アイテム消費
	public void UseItem(int itemid, Action<string> listener)
	{
		_listener = listener;
		// Always consumes a quantity of 1 of the given item.
		protocol.item.consume(itemid, 1, this);
		SetNetworkMask(true);
	}
	//ショップデータ取得
	public void GetShopItemList(Action<string> listener)
	{
		_listener = listener;
		protocol.shop.enumerate(this);
		SetNetworkMask(true);
	}
	//交換ショップでアイテム交換
	public void GetTradeItem(int ID, Action<string> listener)
	{
		_listener = listener;
		protocol.shop.trade(ID, this);
		SetNetworkMask(true);
	}
	
	// スキル売却
	public void SkillSale(string[] item_ids, Action<string> listener)
	{
		_listener = listener;
		protocol.item.skill_sale(item_ids, this);
		SetNetworkMask(true);
	}
	// 職業売却
	public void JobDataSale(string[] Value, Action<string> listener)
	{
		_listener = listener;
		protocol.job_musume.sale(Value, this);
		SetNetworkMask(true);
	}
	//マイ職業一覧
	public void JobEnumerate(Action<string> listener)
	{
		_listener = listener;
		protocol.job_musume.enumerate(this);
		SetNetworkMask(true);
	}
	
	//プレゼントを受け取る
	public void PresentDataUpdate(Action<string> listener)
	{
		_listener = listener;
		protocol.presentbox.enumerate(this);
		SetNetworkMask(true);
	}
	public void GetPresentData(int item_id, string key, int all_flag, Action<string> listener)
	{
		_listener = listener;
		protocol.presentbox.get(item_id, key, all_flag, this);
		SetNetworkMask(true);
	}
	
	//すべてのプレゼントを受け取る
	public void GetPresentDataAll(Action<string> listener)
	{
		_listener = listener;
		// Reuses presentbox.get with item id 0, an empty key and all_flag set to 1.
		protocol.presentbox.get(0, string.Empty, 1, this);
		SetNetworkMask(true);
	}
	
	// 招待コード設定
	public void SetInviteCode(string invite_code, Action<string> listener)
	{
		_listener = listener;
		protocol.invite.request(invite_code, this);
		SetNetworkMask(true);
	}
	//招待コード取得
	public void UpdateInviteCode(Action<string> listener)
	{
		_listener = listener;
		// UpdateInviteCode and GetInviteNum send the identical invite.enumerate request and differ
		// only in name.
		protocol.invite.enumerate(this);
		SetNetworkMask(true);
	}
	//招待人数取得
	public void GetInviteNum(Action<string> listener)
	{
		_listener = listener;
		protocol.invite.enumerate(this);
		SetNetworkMask(true);
	}
	public void SetInviteSubmitMessage(Action<string> listener)
	{
		_listener = listener;
		protocol.invite.submit_message(this);
		SetNetworkMask(true);
	}

	// シリアルコード取得
	public void GetSerialNum(Action<string> listener)
	{
		_listener = listener;
		protocol.serialcode.enumerate(this);
		SetNetworkMask(true);
	}

	// シリアルコード設定
	public void SetSerialNum(int campaign_id, int serial_code, Action<string> listener)
	{
		_listener = listener;
		protocol.serialcode.input(campaign_id, serial_code, this);
		SetNetworkMask(true);
	}

	//ガチャ情報取得
	public void GetGachaList(Action<string> listener)
	{
		_listener = listener;
		protocol.gacha.enumerate(this);
		SetNetworkMask(true);
	}
	//ガチャを引く
	public void GetGachaResult(int gachaID, Action<string> listener)
	{
		SetNetworkMask(true);
		_listener = listener;

		switch( vhs_Controller.root.tutorialController.GetPhase() )
		{
		case (int)vhs_ScreenController.TUTORIAL_ID.TUTORIAL_21_SHOP_GACHA:
		{
			protocol.gacha.exec_tutorialstep(gachaID, (int)vhs_ScreenController.TUTORIAL_ID.TUTORIAL_22_BATTLE_EQUIPMENT, this);
		}
		break;
		
		default:
		{
			protocol.gacha.exec(gachaID, this);
		}
		break;
		}
	}
	//ミッションリストを取得
	public void GetMissionList(Action<string> listener)
	{
		_listener = listener;
		protocol.achievement.enumerate(this);
		SetNetworkMask(true);
	}
	//ミッションの内容を取得
	public void GetMissionDetail(int missionID, Action<string> listener)
	{
		_listener = listener;
		protocol.achievement.info(missionID, this);
		SetNetworkMask(true);
	}
	//ミッションの報酬を受け取る
	public void GetMissionReward(int missionID, Action<string> listener)
	{
		_listener = listener;
		protocol.achievement.get(missionID, this);
		SetNetworkMask(true);
	}
	//ミッションの送信メッセージ文言を取得
	public void SendSNSMessage(Action<string> listener)
	{
		_listener = listener;
		protocol.achievement.snssubmit(this);
		SetNetworkMask(true);
	}
	//「アプリをレビューしてみませんか？」の文言を取得
	public void SendReviewMessage(Action<string> listener)
	{
		_listener = listener;
		protocol.achievement.appreview(this);
		SetNetworkMask(true);
	}

	// フレンド一覧を取得
	public void GetFriendList(Action<string> listener)
	{
		_listener = listener;
		protocol.friend.enumerate(this);
		SetNetworkMask(true);
	}
	// おすすめフレンドを取得
	public void GetFriendRecommend(Action<string> listener)
	{
		_listener = listener;
		protocol.friend.suggestion(this);
		SetNetworkMask(true);
	}
	// 外部ユーザー情報を取得
	public void GetOtherUserData(string UID, Action<string> listener)
	{
		_listener = listener;
		protocol.friend.search(UID, this);
		SetNetworkMask(true);
	}
	// フレンド申請をする
	public void RequestFriend(string UID, Action<string> listener)
	{
		_listener = listener;
		protocol.friend.request(UID, this);
		SetNetworkMask(true);
	}

	// フレンド申請を取り消す
	public void DeleteFriend(string UID, Action<string> listener)
	{
		_listener = listener;
		protocol.friend.delete(UID, this);
		SetNetworkMask(true);
	}
	
	// フレンド育成情報を取得
	public void GetFriendDetail(string uid, Action<string> listener)
	{
		_listener = listener;
		protocol.friend.info(uid, this);
		SetNetworkMask(true);
	}


	// 図鑑の情報を取得
	public void GetLibraryData(Action<string> listener)
	{
		_listener = listener;
		protocol.library.enumerate(this);
		SetNetworkMask(true);
	}

	// 職業診断
	public void GetJobDiag(Action<string> listener)
	{
		_listener = listener;
		protocol.musume.jobdiag(this);
		SetNetworkMask(true);
	}

	// プレイヤーの名前を決める
	public void SetUserName(string username, Action<string> listener)
	{
		_listener = listener;
		protocol.user.setname(username, this);
		SetNetworkMask(true);
	}
	// むすめの名前を決める
	public void CreateMusume(string musumename, int musumeid, Action<string> listener)
	{
		_listener = listener;
		protocol.musume.setnamechara(musumename, musumeid, this);
		SetNetworkMask(true);
	}
	// 職業が最後に決まる
	public void FinalMusumeJob(Action<string> listener)
	{
		_listener = listener;
		// Sends the same musume.jobdiag request as GetJobDiag.
		protocol.musume.jobdiag(this);
		SetNetworkMask(true);
	}
	// むすめが育つ
	public void MusumeAwake(Action<string> listener)
	{
		_listener = listener;
		protocol.job_musume.awake(this);
		SetNetworkMask(true);
	}
	// 卒業を出来る
	public void MusumeGraduation(Action<string> listener)
	{
		SetNetworkMask(true);
		_listener = listener;

		switch( vhs_Controller.root.tutorialController.GetPhase() )
		{
		case (int)vhs_ScreenController.TUTORIAL_ID.TUTORIAL_09_GRADUATION:
		{
			protocol.job_musume.graduate_tutorialstep((int)vhs_ScreenController.TUTORIAL_ID.TUTORIAL_10_GRADUATION_COMP, this);
		}
		break;
		
		default:
		{
			protocol.job_musume.graduate(this);
		}
		break;
		}
	}

	public void GetHint(Action<string> listener)
	{
		_listener = listener;
		// Asks for talk script id 0 through the variant that takes no musume.
		protocol.talkevent.getscript_without_musume(0, this);
		SetNetworkMask(true);
	}
	
	//スタッフ評価を募集
	public void GetUserGrade(Action<string> listener)
	{
		_listener = listener;
		protocol.user.grade(this);
		SetNetworkMask(true);
	}

	//お知らせ情報を取得
	public void GetNewsData(Action<string> listener)
	{
		_listener = listener;
		protocol.system.infoview(this);
		SetNetworkMask(true);
	}

	//AP回復SNS送信を管理
	public void SendMessageApRecovery(Action<string> listener)
	{
		_listener = listener;
		protocol.sns.ap(this);
		SetNetworkMask(true);
	}

	public void GetServerStamp( Action<string> listener )
	{
		_listener = listener;
		protocol.server.stamp( this );
		SetNetworkMask( true );
	}

	/************************************************
	デバグメニュー用
	************************************************/
	//デバグログイン
	public void DebugLogin(Action<string> listener)
	{
		Debug.Log("uid:" + DATAPOOL.root.uid);
		_listener = listener;
		// Uses the uid previously stored through SetUID.
		protocol.session.ensureuserdata(DATAPOOL.root.uid, this);
		SetNetworkMask(true);
	}
	//デバグ：ユーザーの名前を決める
	public void DebugSetUserName(string username, Action<string> listener)
	{
		_listener = listener;
		protocol.user.setname(username, this);
		SetNetworkMask(true);
	}
	//デバグ：娘の名前を決める
	public void DebugSetMusumeName(string musumename, Action<string> listener)
	{
		_listener = listener;
		protocol.musume.setname(musumename, this);
		SetNetworkMask(true);
	}
	//デバグ：自動で名前決め
	public void DebugSetName(Action<string> listener)
	{
		_listener = listener;
		// Always sets the fixed name "Lucy".
		protocol.musume.setname("Lucy", this);
		SetNetworkMask(true);
	}
	//デバグ：(自動で名前決め、自動で職業選択)
	public void DebugGetGenerated(Action<string> listener)
	{
		_listener = listener;
		protocol.user.login(this);
		SetNetworkMask(true);
	}
	//デバグユーザー削除
	public void DebugDeleteUser(Action<string> listener)
	{
		_listener = listener;
		protocol.ALPHADEBUG.userdelete(this);
		SetNetworkMask(true);
	}
	//デバグアドベンチャー取得
	public void DebugGetAdventure(int adventureid, Action<string> listener)
	{
		_listener = listener;
		protocol.ALPHADEBUG.get_talkdata(adventureid, this);
		SetNetworkMask(true);
	}
	//デバグ：日数変更
	public void DebugSetDate(int date, Action<string> listener)
	{
		_listener = listener;
		protocol.ALPHADEBUG.setday(date, this);
		SetNetworkMask(true);
	}


	/************************************************
	再ログイン（jsonrpcのsession_is_not_ensureエラーが来たらこのメソッドを呼んでください。）
	 ************************************************/
	public void ReAuth()
	{
		// Looks up the connection object by its root path. If it is absent, the method returns
		// without raising the mask or calling back.
		GameObject go = GameObject.Find("/VHSMobageConnection");
		if (go == null)
		{
			Debug.Log("vhs_NetworkController.ReAuth( moba == null )");
			return;
		}

		Debug.Log("vhs_NetworkController.ReAuth()");
		// The mask raised here is lowered only in OnReAuth, not through OnServerResponse.
		SetNetworkMask(true);
		go.GetComponent<VGMobageConnection>().ReAuth(OnReAuth);
	}

	public void OnReAuth(string result)
	{
		SetNetworkMask(false);
		Debug.Log("vhs_NetworkController.OnReAuth( "+result+" )");
	}
	//通信結果
	public void OnServerResponse()
	{
		// Both values come from DATAPOOL. A missing result code becomes "SERVER_ERROR" and a
		// missing message becomes an empty string.
		string result = GetResultCode();
		string message = GetErrorMessage();

		//デバッグ用。
		if( _debugerror == true )
		{
			result = "SERVER_ERROR";
			_debugerror = false;
		}

		// SetError runs before the listener, so the flags, the dialog and the cleared error
		// listener are already in place when the listener runs. The listener can then register a
		// new error listener for the dialog button.
		SetError(result, message);

		Debug.Log("vhs_NetworkController.OnServerResponse( result:"+result+" message:"+message+" )");

		// Lowers the mask raised by the request method. For error codes SetError has already
		// lowered it once, and the clamp at zero absorbs the extra call.
		SetNetworkMask(false);
		if(_listener != null)
		{
			_listener(result);
		}
	}
	//エラー発生時
	public void OnServerResponseError()
	{
		Debug.Log("vhs_NetworkController.OnServerResponseError()");
		SetNetworkMask(false);
		// "SERVER_ERROR" matches no case in SetError, so it always opens the common error dialog,
		// here with the network caution text.
		SetError("SERVER_ERROR", vhs_DataDialogCommon.CAUTION_NETWORK_ERROR);
		if(_listener != null)
		{
			_listener("SERVER_ERROR");
		}
	}

	public void OnServerErrorRetrying()
	{
		// Retries are only logged. The mask stays up and the listener stays pending until a final
		// response or error arrives.
		Debug.Log("vhs_NetworkController.OnServerErrorRetrying()");
	}

	public void SetErrorListener(Action<string> listener)
	{
		_errorlistener = listener;
	}

	//エラーコードを取得。DATAPOOLを見にいってですが。
	//例えば、「ログインはしていないが、ユーザーデータは存在する」状態で、
	//データをロードしようとするとフェイルが返ってくる「session_is_not_ensure」なので、
	//それを判別して、/session/ensureuserdataにリクエストするなどしてください。
	public string GetResultCode()
	{
		string result = "SERVER_ERROR";
		if ((DATAPOOL.root.result_code != null)
		 && (DATAPOOL.root.result_code.ID != null)) {
			// Only a non-null ID replaces the "SERVER_ERROR" default.
			result = DATAPOOL.root.result_code.ID;
			Debug.Log("GetResultCode( ID: "+result+" )");
		}
		return result;
	}
	public string GetErrorMessage()
	{
		string result = "";
		if ((DATAPOOL.root.result_code != null)
		 && (DATAPOOL.root.result_code.message != null)) {
			result = DATAPOOL.root.result_code.message;
		}
		return result;
	}

	public void SetError(string result, string message = "")
	{
		// Clears the previous classification, including any registered error listener, before the
		// new code is examined.
		_errorlistener = null;
		_isUpdateApp = false;
		_isUpdateData = false;
		_needLogin = false;
		_isMaintenance = false;
		switch (result)
		{
		// These four codes count as success. Returning here skips the tutorial error update, the
		// mask change and every dialog.
		case "rc_normal":
		case "rc_not_musume":
		case "rc_not_playername":
		case "rc_not_musume_name":
			//エラーなし
			return;
		case "rc_app_too_old":
			//アプリケーションのバージョンアップの必要がある。
			_isUpdateApp = true;
			break;
		case "rc_data_too_old":
			//データが古い
			_isUpdateData = true;
			break;
		case "rc_session_multiple_login":
		case "rc_not_login":
			//ログインが必要
			_needLogin = true;
			break;
		case "rc_maintenance":
			//メンテナンス中
			_isMaintenance = true;
			vhs_DataMaintenance.maintenancemessage = message;
			break;
		// Unknown codes set no flag, so on the button press OnNetworkError passes control to the
		// error listener.
		default:
			//不明なエラー
			break;
		}

		//エラーが起こった際に、チュートリアルを更新
		vhs_Controller.root.tutorialController.UpdateScreenError();

		// Lowers the mask before a dialog is shown, so the dialog is not covered by the network
		// mask.
		SetNetworkMask(false);
		if( _isMaintenance == true )
		{
			vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_MAINTENANCE, OnNetworkMaintenance);
		}
		else
		{
			// The server message replaces $ERRORMSG$ in the common network error text.
			vhs_DataDialogCommon.ReplaceTable[] table = new vhs_DataDialogCommon.ReplaceTable[]
			{
				new vhs_DataDialogCommon.ReplaceTable("$ERRORMSG$", message),
			};
			vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.NETWORK_ERROR, table);
			vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON, OnNetworkError);
		}
	}

	void OnNetworkMaintenance(string buttonname)
	{
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_MAINTENANCE);
		// Moves to the relogin screen only if it is not already the current one, avoiding a
		// redundant screen change.
		if( vhs_Controller.root.screenController.GetCurrentScreen() != vhs_ScreenController.SCREEN_ID.SCREEN_RELOGIN )
		{
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_RELOGIN);
		}
	}

	void OnNetworkError(string buttonname)
	{
		// The app-update case returns before the shared dialog release, so it never reaches the
		// error listener or the relogin screens.
		if (_isUpdateApp)
		{
			//アプリのバージョンアップ
			if (vhs_Define.ANDROID_APPLI_PATH == string.Empty)
			{
				//アプリを配置しているパスが未設定状態
			}
			else
			{
				vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);
				vhs_Mobage.root.UpdateAppli();
			}
			return;
		}
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);
		if( _isUpdateData )
		{
			//マスターデータを更新
			vhs_DataLogin.updateStaticdata = true;
			// The flag is set before the screen change so the relogin screen knows to refetch
			// master data.
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_RELOGIN);
		}
		else if (_needLogin)
		{
			//再認証。
			vhs_DataLogin.reauth = true;
			// The flag is set before the screen change so the relogin screen performs
			// re-authentication.
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_RELOGIN);
		}
		else
		{
			// Reached only for codes that set none of the flags. The button name is passed through
			// to the listener registered after the response.
			if (_errorlistener != null)
			{
				_errorlistener(buttonname);
			}
		}
	}
}
