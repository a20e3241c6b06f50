/*
 * Plays the staged animation for the ARBEIT, BATTLE, BATTLE_EVENT, MERGE_JOB, MERGE_EQUIP and
 * GACHA types, then hands off to the matching result dialog or screen. CreateScreen reads the
 * selected TYPE and the pooled result data and configures a main vhs_EventPlayer. It can also
 * create an opening player and a result player, and chains their Initialize callbacks so that all
 * of them are ready before the base screen is created. OnFinishScreen sets the starting _status
 * and _skipstatus and plays the opening, and OnOpeningFinish then dispatches to the play routine
 * for the type. Battles run as a state machine driven by player callbacks and coroutines, with one
 * round per result entry, while the skip button steps _skipstatus forward. OnFinish releases every
 * player and counter and schedules the result dialog on a later frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class vhs_ScreenEventPlayer : vhs_ScreenBase
{
	/// <summary>
	/// Selects both the setup branch in CreateScreen and the dialog or screen that SetEventResult
	/// opens. RECREATION has no setup branch, so for it only the shared steps at the end of
	/// CreateScreen run.
	/// </summary>
	public enum TYPE
	{
		ARBEIT,
		BATTLE,
		BATTLE_EVENT,
		MERGE_JOB,
		MERGE_EQUIP,
		GACHA,
		RECREATION,
	};

	private const int MAX_SELECT_NUM = 5;
	private const int MAX_AVATAR_NUM = 10;
	private const int MAX_PARAM_NUM = 6;
	/// <summary>
	/// Number of gacha icon slots. CreateScreen fills every slot past the drawn count with the
	/// blank rarity icon, up to this number.
	/// </summary>
	private const int MAX_GACHAITEM_NUM = 10;
	private const int PLPL_GRADE = 3;
	/// <summary>
	/// The cheer thresholds below are compared against cheer_cnt in ascending order, so the highest
	/// step reached wins. For example, 60 cheers passes 10, 20 and 50 and gives cheer level 3.
	/// </summary>
	private const int MAX_CHEER_STEP = 5;
	private const int CHEER_STEP_1 = 10;
	private const int CHEER_STEP_2 = 20;
	private const int CHEER_STEP_3 = 50;
	private const int CHEER_STEP_4 = 100;
	private const int CHEER_STEP_5 = 200;

	/// <summary>
	/// Values for _skipstatus. ButtonClicked reads it to decide what a skip press plays, and a
	/// press usually advances the state from PAUSE to END to NONE.
	/// </summary>
	private const int SKIP_NONE = -1;
	private const int SKIP_TO_PAUSE = 0;
	private const int SKIP_TO_END = 1;
	private const int SKIP_TO_NEXTBATTLE = 2;
	private const int SKIP_SWIPE = 3;
	private const int SKIP_TAP = 4;
	private const int SKIP_INTRO = 5;

	/// <summary>
	/// Values for _status, the battle state that OnPlayBattle switches on each time the main player
	/// reports that a label has finished.
	/// </summary>
	private const int STATSU_NONE = -1;
	private const int STATSU_TITLE = 0;
	private const int STATSU_COUNTER = 1;
	private const int STATSU_ABILITY_R = 2;
	private const int STATSU_ABILITY_L = 3;
	private const int STATSU_SCALEUP = 4;
	private const int STATSU_RESULT = 5;
	private const int STATSU_MOVE_COUNTER = 6;
	private const int STATSU_TOTAL_RESULT = 7;
	private const int STATSU_PAUSE = 8;
	private const int STATUS_LOADING = 9;
	private const int STATSU_FINISH = 10;
	private const int STATUS_SWIPE = 11;
	private const int STATUS_TAP = 12;

	private const int MAX_BATTLE_NUM = 3;
	/// <summary>
	/// Ability slots per side. The slot arrays built in InitializeBattle and the loops that walk
	/// them use 4 directly, so those places must stay in step with this value.
	/// </summary>
	private const int MAX_BATTLE_ABILITY_NUM = 4;
	private const int MAX_BATTLE_ABILITY_TYPE = 10;

	/// <summary>
	/// Vertical offset of the animation panel, applied to both battle types in InitializeBattle.
	/// </summary>
	private const float BATTLE_POS_Y = -40;

	/// <summary>
	/// Scene references set in the Inspector. Each L/R pair of arrays is indexed by the same round
	/// slot or ability slot. CreateScreen walks the result and lose arrays up to index 4, so each
	/// of them needs at least five entries.
	/// </summary>
	public GameObject goicon;
	public GameObject gobg;
	public GameObject goblackbg;
	public GameObject gotitle;
	public GameObject paramParent;
	public GameObject paramprefab;
	public GameObject popupprefab;
	public GameObject cancelprefab;
	public GameObject abilityballprefab;
	public GameObject gobattlebottomui;
	public GameObject[] gobattlebg;
	public GameObject[] gobattleresultL;
	public GameObject[] gobattleresultR;
	public GameObject[] gobattleloseL;
	public GameObject[] gobattleloseR;
	public GameObject[] gobattleabilityiconL;
	public GameObject[] gobattleabilityiconR;
	public GameObject[] gobattlejobiconL;
	public GameObject[] gobattlejobiconR;
	public GameObject[] gobattleemblem;
	public GameObject goskipbutton;
	public GameObject panelcheers;
	public GameObject[] gobattleabilitynameL;
	public GameObject[] gobattleabilitynameR;
	public GameObject[] gobattleabilitybgL;
	public GameObject[] gobattleabilitybgR;
	public GameObject[] gobattleabilitymaskL;
	public GameObject[] gobattleabilitymaskR;
	private GameObject[] gobattleabilitys;
	/// <summary>
	/// Two-row views built in InitializeBattle. Row 0 holds the R arrays and row 1 the L arrays, so
	/// the row index matches the side index of the battle history, where 0 is the player's own side
	/// and 1 is the rival.
	/// </summary>
	private GameObject[][] gobattleabilityicons;
	private GameObject[][] gobattleabilitynames;
	private GameObject[][] gobattleabilitybgs;
	private GameObject[][] gobattleabilitymasks;
	/// <summary>
	/// One cancel marker per side and slot, created once in InitializeBattle and reused by
	/// PlayAbility.
	/// </summary>
	private GameObject[][] cancelability;
	/// <summary>
	/// Indexed as [side][slot][n], with up to two flying effect objects per slot: n=0 flies to the
	/// target side and n=1 to the other side. FlashAbility creates them, and either their own tween
	/// chain or InitializeAbility destroys them.
	/// </summary>
	private GameObject[][][] abilityball;

	/// <summary>
	/// _opening plays on the effect panel before the main animation, _player plays the main
	/// animation, and _result plays the result overlay. The opening and result players are created
	/// only when their id is non-empty.
	/// </summary>
	private vhs_EventPlayer _opening = null;
	private vhs_EventPlayer _player = null;
	private vhs_EventPlayer _result = null;
	/// <summary>
	/// Panel the main player renders into. Each type sets its position and scale. The opening and
	/// result players render into _effectgo instead.
	/// </summary>
	private GameObject	_positiongo;
	private GameObject	_effectgo;
	private GameObject	_battleuitop;
	private GameObject	_battleuibottom;
	/// <summary>
	/// Counter objects per round, indexed [round][0 own, 1 rival]. CreateCounter fills them lazily
	/// and ReleaseCounter destroys them.
	/// </summary>
	private GameObject[][] _battleparam;
	private vhs_CountUpNumber[][] _battlecountup;
	private UISprite	_sptitle;
	/// <summary>
	/// Two popups reused for value changes: index 0 shows the target side's change and index 1
	/// shows the other side's change.
	/// </summary>
	private GameObject[] _battlepopup;
	/// <summary>
	/// Index of the current round, from 0 to _battlemax-1. CheckNextBattle increments it, and once
	/// it reaches _battlemax the total result plays.
	/// </summary>
	private int _battlecounter = 0;
	private int _battlemax = 0;
	/// <summary>
	/// The per-round arrays below hold the param id, the starting values that are counted up, the
	/// final values, and the round results, where a non-zero result means the own side won that
	/// round.
	/// </summary>
	private int[] _bresultparamID;
	private int[] _bresultinitparamM;
	private int[] _bresultinitparamR;
	private int[] _bresultparamM;
	private int[] _bresultparamR;
	private int[] _bresultresults;
	private string TITLE_LABEL = "font_confrontation_";
	private string MYICON_LABEL = "windows_st_oneself_";
	private string RIVALICON_LABEL = "windows_st_enemy_";
	/// <summary>
	/// Indexed by param_id. Entry 0 is empty, so only ids 1 to 5 build meaningful sprite names.
	/// </summary>
	private string[] PARAM_LABEL = {"","movement","battle","intellect","fascination","dignity"};
	/// <summary>
	/// Also indexed by param_id, and selects the battle animation loaded for each round.
	/// </summary>
	private string[] BATTLE_LWF_NAME = { "", "cc60001", "cc70003", "cc60002", "cc60004", "cc60005" };
	/// <summary>
	/// Indexed as [row][gradeMax]. Rows 0 and 1 hold single and multi draws of the ordinary gacha,
	/// and rows 2 and 3 hold the same for the USE_MONEY event. The column is the highest equip
	/// grade drawn, from 0 to 9.
	/// </summary>
	private string[][] GACHA_LWF_NAME = { new string[]{ "cc40131","cc40131","cc40131","cc40131","cc40135","cc40136",
														 "cc40136","cc40136","cc40136","cc40136"
														},
										  new string[]{ "cc40132","cc40132","cc40132","cc40132","cc40137","cc40138",
														 "cc40138","cc40138","cc40138","cc40138"
														},
										  new  string[]{ "cc40133","cc40133","cc40133","cc40133","cc40139","cc40140",
														 "cc40140","cc40140","cc40140","cc40140"
														},
										  new string[]{ "cc40134","cc40134","cc40134","cc40134","cc40141","cc40142",
														 "cc40142","cc40142","cc40142","cc40142"
														} };
	private int _skipstatus = SKIP_NONE;
	/// <summary>
	/// Maps INDEX2USEBG[_battlemax][round] to a background slot. Every row is the identity, so
	/// round i uses slot i, and the six rows allow _battlemax values up to 5.
	/// </summary>
	private int[][] INDEX2USEBG = new int[][]{new int[]{0,1,2,3,4},
											  new int[]{0,1,2,3,4},
											  new int[]{0,1,2,3,4},
											  new int[]{0,1,2,3,4},
											  new int[]{0,1,2,3,4},
											  new int[]{0,1,2,3,4}};
	private int[] CHECK_ABILITY_ORDER = {1,2,3,4,5};
	private int[] ABILITY2TARGET = {1,1,1,1,1,1,1};
	/// <summary>
	/// The Y arrays are indexed by display order among the filled slots, so visible abilities stack
	/// from the top without gaps. The X arrays are indexed by side, with side 1 mirrored about the
	/// center.
	/// </summary>
	private float[] POSY_ABILITY_ICON = {382.0f,342.0f,302.0f,262.0f};
	private float[] POSY_ABILITY_NAME = {378.0f,338.0f,298.0f,258.0f};
	private float[] POSX_ABILITY_NAME = {284.0f,-284.0f};
	private float[] POSX_ABILITY_BG = {320.0f,-320.0f};
	private float[] POSX_ABILITY_ICON = {302.0f, -302.0f};

	private string _bgmlabel;
	private string[][] _bresultPartsM;
	private string[][] _bresultPartsR;

	private bool _isClose = false;
	private string _id = "";

	private bool _isDebug = false;

	private TYPE _type;
	private string _playlabel;
	private float _scale;
	private string _openingid;
	private string _resultid;
	private bool _isBattle = false;

	/// <summary>
	/// One entry per ability effect of a round, built by SetBattleHistory. currentabilities and
	/// currentparams are snapshots taken after the effect, and addparams is the change since the
	/// previous effect.
	/// </summary>
	private class battleHistory
	{
		public int user;
		public int targetuser;
		public int abilityid;
		public int abilityindex;
		public staticdata.battleability ability;
		public int[][] currentabilities;
		public int[] currentparams;
		public int[] addparams;
	};
	private battleHistory[] _battlehistory;
	private staticdata.battleability[][] _battleAbility;

	/// <summary>
	/// Hides all optional UI, runs the setup branch for the current type, and then starts the
	/// asynchronous initialize chain of the players.
	/// </summary>
	public override void CreateScreen(){
		vhs_Controller.root.mapController.SetBgActvie(true);

		_isDebugMode = vhs_DataEventPlayer.root._isDebugMode;
		_positiongo = transform.Find("Camera/Anchor/Panel_Lwf").gameObject;
		_effectgo = transform.Find("Camera81/Anchor/Panel_Lwf").gameObject;
		_sptitle = gotitle.transform.Find("Label").GetComponent<UISprite>();
		_battleuitop = transform.Find("Camera81/Anchor/Panel_BattleUI_Top").gameObject;
		_battleuibottom = transform.Find("Camera81/Anchor/Panel_BattleUI_Bottom").gameObject;

		// Everything starts hidden, and the battle and cheer branches turn on only the parts they
		// use.
		goicon.SetActive(false);
		gobg.SetActive(false);
		goblackbg.SetActive(false);
		gotitle.SetActive(false);
		_battleuitop.SetActive(false);
		_battleuibottom.SetActive(false);
		gobattleemblem[0].SetActive(false);
		gobattleemblem[1].SetActive(false);
		for(int i = 0; i < 5; i++){
			gobattleresultL[i].SetActive(false);
			gobattleresultR[i].SetActive(false);
			gobattleloseL[i].SetActive(false);
			gobattleloseR[i].SetActive(false);
		}
		panelcheers.SetActive(false);
		
		gobattlebottomui.SetActive(false);

		// Empty ids at this point mean OnPlayerInitialize and OnOpeningInitialize will skip
		// creating the opening and result players.
		_type = vhs_DataEventPlayer.root.type;
		int _num = vhs_DataEventPlayer.root.num;
		_playlabel = "";
		_openingid = "";
		_resultid = "";
		_isBattle = false;
		_battlecounter = 0;
		_scale = 1.0f;

		// The player is created before the switch because the branches set replacement images and
		// mini characters on it, and these must be in place before Initialize runs.
		_player = new vhs_EventPlayer();
		switch( _type )
		{
		case TYPE.ARBEIT:
			vhs_Controller.root.screenController.SetBuildingLevel();
			_positiongo.transform.localPosition = new Vector3( 0, -200, 0);
			_positiongo.transform.localScale = new Vector3( 0.75f, 0.75f, 1.0f);

			_id = vhs_DataArbeit.root.eventid;
			// A success value of 0 maps to great, 1 to success, and any other value to failed. The
			// same value picks the result animation in the next switch.
			switch( vhs_DataArbeit.root.success )
			{
			case 0:	_playlabel = "_great";		break;
			case 1:	_playlabel = "_success";	break;
			default:_playlabel = "_failed";		break;
			}
			switch( vhs_DataArbeit.root.success )
			{
			case 0:	_resultid = "cc40018";		break;
			case 1:	_resultid = "cc40019";		break;
			default:_resultid = "cc40020";		break;
			}

			break;

		case TYPE.BATTLE:
			// Each of these null checks returns before _player.Initialize, so none of the
			// initialize callbacks run for this call.
			if( DATAPOOL.root.turnbattle_result == null ){
				Debug.Log("DATAPOOL.root.turnbattle_result == null");
				return;
			}
			if( DATAPOOL.root.turnbattle_result.battle_result == null ){
				Debug.Log("DATAPOOL.root.turnbattle_result.battle_result == null");
				return;
			}
			if( DATAPOOL.root.turnbattle_result.battle_result.result_detail == null ){
				Debug.Log("DATAPOOL.root.turnbattle_result.battle_result.result_detail == null");
				return;
			}
			// One round is played per result_detail entry.
			_battlemax = DATAPOOL.root.turnbattle_result.battle_result.result_detail.Length;
			Debug.Log("Battle Max:"+_battlemax);

			gobg.GetComponent<UITexture>().mainTexture = VGDownloader.DownloadManager.GetTextureLoader()("bg_1200011", "Background");
			gobg.SetActive(true);

			// Must run after _battlemax is set, because it sizes the per-round arrays and fades
			// out the unused backgrounds based on that value.
			InitializeBattle();

			// InitializeBattle allocated these four arrays, but here they are replaced by the
			// server arrays, so their lengths follow the server data. Only the param id, result
			// and parts arrays keep the allocated size.
			_bresultinitparamM = DATAPOOL.root.turnbattle_result.battle_result.param;
			_bresultinitparamR = DATAPOOL.root.turnbattle_result.battle_result.rival_param;
			_bresultparamM = DATAPOOL.root.turnbattle_result.battle_result.ability_boost;
			_bresultparamR = DATAPOOL.root.turnbattle_result.battle_result.rival_ability_boost;
			// In this branch the parts for every round come from result entry 0, and only job icon
			// slot 0 is set.
			for( int i = 0; i < _battlemax; i++ ){
				_bresultparamID[i] = DATAPOOL.root.turnbattle_result.battle_result.result_detail[i].param_id;
				_bresultresults[i] = DATAPOOL.root.turnbattle_result.battle_result.result_detail[i].result;
				_bresultPartsM[i] = GetParts(DATAPOOL.root.turnbattle_result.battle_result,0);
				_bresultPartsR[i] = GetRivalParts(DATAPOOL.root.turnbattle_result.battle_result,0);
			}
			gobattlejobiconR[0].GetComponent<UITexture>().mainTexture = VGDownloader.DownloadManager.GetTextureLoader()( GetJobIcon(DATAPOOL.root.turnbattle_result.battle_result,0), "");
			gobattlejobiconL[0].GetComponent<UITexture>().mainTexture = VGDownloader.DownloadManager.GetTextureLoader()( GetRivalJobIcon(DATAPOOL.root.turnbattle_result.battle_result,0), "");

			// Mini character 0 is the player's own side and 1 is the rival, matching the side
			// indices used everywhere else.
			_player.SetMiniCharacter(0,"",_bresultPartsM[0]);
			_player.SetMiniCharacter(1,"",_bresultPartsR[0]);

			// Reads ability_result at _battlecounter, which is 0 here, and fills the ability slots
			// for the first round.
			SetBattleHistory();

			_openingid = "cc40022";
			_id = BATTLE_LWF_NAME[ _bresultparamID[0] ];
			// A result of 0 is a lose, 1 a win and 2 a perfect. Any other value leaves the label
			// and the result id empty, so no result player is created.
			switch( DATAPOOL.root.turnbattle_result.battle_result.result )
			{
			case 0:	_playlabel = "_lose";		break;
			case 1:	_playlabel = "_win";		break;
			case 2:	_playlabel = "_perfect";	break;
			}
			switch( DATAPOOL.root.turnbattle_result.battle_result.result )
			{
			case 0:	_resultid = "cc40010";		break;
			case 1:	_resultid = "cc40009";		break;
			case 2:	_resultid = "cc40032";		break;
			}
			break;

		case TYPE.BATTLE_EVENT:

			if( DATAPOOL.root.eventbattle_result == null ){
				Debug.Log("DATAPOOL.root.eventbattle_result == null");
				return;
			}
			if( DATAPOOL.root.eventbattle_result.battle_result == null ){
				Debug.Log("DATAPOOL.root.eventbattle_result.battle_result == null");
				return;
			}
			if( DATAPOOL.root.eventbattle_result.battle_result.result_detail == null ){
				Debug.Log("DATAPOOL.root.eventbattle_result.battle_result.result_detail == null");
				return;
			}
			_battlemax = DATAPOOL.root.eventbattle_result.battle_result.result_detail.Length;

			// The background and BGM come from the event theme. _bgmlabel is played later by
			// OnFinishScreen.
			string bgid = DATAPOOL.root.themebattle_event_enum_result.eventTheme_found.bggra_id;
			gobg.GetComponent<UITexture>().mainTexture = VGDownloader.DownloadManager.GetTextureLoader()(bgid, "Background");
			gobg.SetActive(true);

			_bgmlabel = DATAPOOL.root.themebattle_event_enum_result.eventTheme_found.bgm;

			Debug.Log("Bg:"+bgid);
			Debug.Log("Bgm:"+_bgmlabel);

			InitializeBattle();

			// The own starting value is cheer_boost rather than param, so the cheer bonus is what
			// the counter first counts up to.
			_bresultinitparamM = DATAPOOL.root.eventbattle_result.battle_result.cheer_boost;
			_bresultinitparamR = DATAPOOL.root.eventbattle_result.battle_result.rival_param;
			_bresultparamM = DATAPOOL.root.eventbattle_result.battle_result.ability_boost;
			_bresultparamR = DATAPOOL.root.eventbattle_result.battle_result.rival_ability_boost;
			// In this branch the round results come from vhs_DataBattleOfficial rather than from
			// result_detail.
			_bresultresults = vhs_DataBattleOfficial.root.battleResultResults;
			for( int i = 0; i < _battlemax; i++ ){
				_bresultparamID[i] = DATAPOOL.root.eventbattle_result.battle_result.result_detail[i].param_id;
				gobattlejobiconR[i].GetComponent<UITexture>().mainTexture = VGDownloader.DownloadManager.GetTextureLoader()( GetJobIcon(DATAPOOL.root.eventbattle_result.battle_result,i),"");
				gobattlejobiconL[i].GetComponent<UITexture>().mainTexture = VGDownloader.DownloadManager.GetTextureLoader()( GetRivalJobIcon(DATAPOOL.root.eventbattle_result.battle_result,i),"");
				_bresultPartsM[i] = GetParts(DATAPOOL.root.eventbattle_result.battle_result,i);
				_bresultPartsR[i] = GetRivalParts(DATAPOOL.root.eventbattle_result.battle_result,i);
				// The own parts of the last round are stored on vhs_DataBattleOfficial.
				if( i == _battlemax - 1 ){
					vhs_DataBattleOfficial.root.resultminichara = _bresultPartsM[i];
				}
			}
			SetBattleHistory();

			panelcheers.SetActive(true);
			int cheer = 0;
			int cheerCount = DATAPOOL.root.eventbattle_result.battle_result.cheer_cnt;
			if( cheerCount >= CHEER_STEP_1 )
				cheer = 1;
			if( cheerCount >= CHEER_STEP_2 )
				cheer = 2;
			if( cheerCount >= CHEER_STEP_3 )
				cheer = 3;
			if( cheerCount >= CHEER_STEP_4 )
				cheer = 4;
			if( cheerCount >= CHEER_STEP_5 )
				cheer = 5;
			// Hides every cheer icon whose index is at least the cheer level. For example, level 3
			// keeps icons 0 to 2 and hides 3 and 4.
			for( int i = 0; i < MAX_CHEER_STEP; i++ ){
				if( cheer <= i ){
					panelcheers.transform.Find("Cheers_R_"+i).gameObject.SetActive(false);
				}
			}

			_player.SetMiniCharacter(0,"",_bresultPartsM[0]);
			_player.SetMiniCharacter(1,"",_bresultPartsR[0]);

			_openingid = "cc40023";
			_id = BATTLE_LWF_NAME[ _bresultparamID[0] ];
			switch( DATAPOOL.root.eventbattle_result.battle_result.result )
			{
			case 0:	_playlabel = "_lose";		break;
			case 1:	_playlabel = "_win";		break;
			case 2:	_playlabel = "_perfect";	break;
			}
			switch( DATAPOOL.root.eventbattle_result.battle_result.result )
			{
			case 0:	_resultid = "cc40040";		break;
			case 1:	_resultid = "cc40041";		break;
			case 2:	_resultid = "cc40042";		break;
			}

			break;
		case TYPE.MERGE_EQUIP:
			_positiongo.transform.localPosition = new Vector3( 0, 0, 0);
			_positiongo.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f);
			vhs_Controller.root.mapController.SetBg("composite", 0.0f);
			vhs_Controller.root.screenController.MainStatusEnabled( false );

			// The base icon and one icon per material are replaced. The animation id appends the
			// material count, so three materials gives "cc4011" + "3".
			_player.SetReplaceImage( "base_icon" ,"icon_item_"+vhs_DataMerge.root._equipbase._data.itemicon);
			int equipnum = vhs_DataMerge.root._equipmaterial.Count;
			for(int i = 0; i < equipnum; i++){
				_player.SetReplaceImage( "material_"+(i+1) ,"icon_item_"+vhs_DataMerge.root._equipmaterial[i]._data.itemicon);
			}
			Debug.Log("Material num:"+equipnum);
			_id = "cc4011"+equipnum;
			_playlabel = "_play";
			break;
		case TYPE.MERGE_JOB:
			_positiongo.transform.localPosition = new Vector3( 0, 0, 0);
			_positiongo.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f);
			vhs_Controller.root.mapController.SetBg("composite", 0.0f);
			vhs_Controller.root.screenController.MainStatusEnabled( false );

			_player.SetReplaceImage( "material_1" ,"icon_pc_"+vhs_DataMerge.root._musumematerial._data.jobicon);
			// Mini character 0 is built from the parameters of the base musume.
			_player.SetMiniCharacter(0,"",vhs_DataMiniChara.root.GetMiniCharaPartsFromMusume( vhs_DataMerge.root._musumebase._param ));

			_id = "cc40121";
			_playlabel = "_play";
			break;
		case TYPE.GACHA:
			_positiongo.transform.localPosition = new Vector3( 0, 0, 0);
			_positiongo.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f);
			vhs_Controller.root.screenController.MainStatusEnabled( false );

			_gachanum = vhs_GachaCheck.GetGachaCount();
			int gradeMax=0;
			// Rarity per slot. A null lottery entry or an unknown item skips the slot, leaving its
			// rarity 0 and its images unset.
			int[] rarirty = new int[_gachanum];
			for(int i = 0; i < _gachanum; i++){
				if( DATAPOOL.root.gacha_exec_result.lottery[i] == null )
					continue;

				int itemid = DATAPOOL.root.gacha_exec_result.lottery[i].id;
				staticdata.item data = vhs_DataPool.root.GetSDItemID(itemid);
				if( data == null )
					continue;

				rarirty[i] = 0;
				string iconname = "icon_rare00";
				string effect = "gacha_effect_1";
				// Only item_type 10 looks up a grade. With grade 3, for example, the icon becomes
				// "icon_rare03" through the D2 format and the effect becomes "gacha_effect_3".
				// Other item types keep the defaults.
				switch( data.item_type )
				{
				case 10:		//equip
					staticdata.equip eqdata = vhs_DataPool.root.GetEquipDataFromID(itemid);
					if( eqdata != null ){
						iconname = "icon_rare"+eqdata.grade.ToString("D2");
						effect = "gacha_effect_"+eqdata.grade.ToString();
						if( eqdata.grade > gradeMax )
							gradeMax = eqdata.grade;
						rarirty[i] = eqdata.grade;
					}
					break;
				default:
					break;
				}
				_player.SetReplaceImage( "icon_gacha_"+(i+1) ,iconname);
				_player.SetReplaceImage( "icon_gacha_item"+(i+1) ,"icon_item_"+data.itemicon);
				_player.SetReplaceImage( "icon_gacha_effect_"+(i+1) ,effect);
			}
			// Fills the icon slots past the drawn count with the blank rarity icon.
			for(int i = _gachanum; i < MAX_GACHAITEM_NUM; i++){
				_player.SetReplaceImage( "icon_gacha_"+(i+1) , "icon_rare00");
			}

			_player.SetGachaRarity( rarirty );
			// gradeMax must lie between 0 and 9 to index a row. The inner switch only picks the
			// sky and moon images, and then _id is reset to the row's base animation. For example,
			// a single ordinary draw with gradeMax 5 finds "cc40136", gets BG_nightsky2 and
			// moon_red, and plays "cc40131".
			if( vhs_GachaCheck.GetGachaEvent() == vhs_GachaCheck._TYPE_EVENT.USE_MONEY ){
				switch( _gachanum ){
				case 1:	_id = GACHA_LWF_NAME[2][gradeMax];
					switch( _id ){
					case "cc40133":
						_player.SetReplaceImage( "BG_nightsky" ,"BG_nightsky0");
						_player.SetReplaceImage( "gacha_moon" ,"moon_normal");
						break;
					case "cc40139":
						_player.SetReplaceImage( "BG_nightsky" ,"BG_nightsky1");
						_player.SetReplaceImage( "gacha_moon" ,"moon_yellow");
						break;
					case "cc40140":
						_player.SetReplaceImage( "BG_nightsky" ,"BG_nightsky2");
						_player.SetReplaceImage( "gacha_moon" ,"moon_red");
						break;
					}
					_id = "cc40133";
					break;
				default: _id = GACHA_LWF_NAME[3][gradeMax];
					switch( _id ){
					case "cc40134":
						_player.SetReplaceImage( "BG_nightsky" ,"BG_nightsky0");
						_player.SetReplaceImage( "gacha_moon" ,"moon_normal");
						break;
					case "cc40141":
						_player.SetReplaceImage( "BG_nightsky" ,"BG_nightsky1");
						_player.SetReplaceImage( "gacha_moon" ,"moon_yellow");
						break;
					case "cc40142":
						_player.SetReplaceImage( "BG_nightsky" ,"BG_nightsky2");
						_player.SetReplaceImage( "gacha_moon" ,"moon_red");
						break;
					}
					_id = "cc40134";
					break;
				}
			}else{
				switch( _gachanum ){
				case 1:	_id = GACHA_LWF_NAME[0][gradeMax];
					switch( _id ){
					case "cc40131":
						_player.SetReplaceImage( "BG_nightsky" ,"BG_nightsky0");
						_player.SetReplaceImage( "gacha_moon" ,"moon_normal");
						break;
					case "cc40135":
						_player.SetReplaceImage( "BG_nightsky" ,"BG_nightsky1");
						_player.SetReplaceImage( "gacha_moon" ,"moon_yellow");
						break;
					case "cc40136":
						_player.SetReplaceImage( "BG_nightsky" ,"BG_nightsky2");
						_player.SetReplaceImage( "gacha_moon" ,"moon_red");
						break;
					}
					_id = "cc40131";
					break;
				default: _id = GACHA_LWF_NAME[1][gradeMax];
					switch( _id ){
					case "cc40132":
						_player.SetReplaceImage( "BG_nightsky" ,"BG_nightsky0");
						_player.SetReplaceImage( "gacha_moon" ,"moon_normal");
						break;
					case "cc40137":
						_player.SetReplaceImage( "BG_nightsky" ,"BG_nightsky1");
						_player.SetReplaceImage( "gacha_moon" ,"moon_yellow");
						break;
					case "cc40138":
						_player.SetReplaceImage( "BG_nightsky" ,"BG_nightsky2");
						_player.SetReplaceImage( "gacha_moon" ,"moon_red");
						break;
					}
					_id = "cc40132";
					break;
				}
			}
			// The gacha does not start playing from OnOpeningFinish. It waits in SKIP_TAP until
			// the first skip press calls PlayGacha("_intro").
			_playlabel = "_intro";
			_player.SetGachaNumber( _gachanum );
			break;
		}

		_skipstatus = SKIP_NONE;
		_isClose = false;
		_player.SetAvatarScale( _scale );
		// The chain OnPlayerInitialize, then OnOpeningInitialize, then OnResultInitialize runs
		// step by step, so base.CreateScreen happens only after every needed player has loaded.
		_player.Initialize(_positiongo,_id,OnPlayerInitialize);
	}

	private void OnPlayerInitialize(string result=""){
		if( _openingid != "" ){
			_opening = new vhs_EventPlayer();
			_opening.Initialize(_effectgo,_openingid,OnOpeningInitialize);
		}else{
			OnOpeningInitialize();
		}
	}

	private void OnOpeningInitialize(string result=""){
		if( _resultid != "" ){
			_result = new vhs_EventPlayer();
			_result.Initialize(_effectgo,_resultid,OnResultInitialize);
		}else{
			OnResultInitialize();
		}
	}

	/// <summary>
	/// In debug mode the base screen is skipped and playback starts immediately.
	/// </summary>
	private void OnResultInitialize(string result=""){
		if( _isDebugMode ){
			OnFinishScreen();
		}else{
			base.CreateScreen();
		}
	}

	/// <summary>
	/// Starts playback once the players are ready, and is called directly in debug mode. It sets
	/// the initial states and then plays the opening or goes straight to the type's routine.
	/// </summary>
	public override void OnFinishScreen()
	{
		switch( _type )
		{
		case TYPE.ARBEIT:
		case TYPE.MERGE_JOB:
		case TYPE.MERGE_EQUIP:
		case TYPE.GACHA:
			break;
		case TYPE.BATTLE:
			vhs_Controller.root.soundController.PlayBGM(vhs_DataBGM.BGM_BATTLE);
			break;
		case TYPE.BATTLE_EVENT:
			vhs_Controller.root.soundController.PlayBGMFromLabel(_bgmlabel);
			break;
		}
		// These defaults give ARBEIT and the merge types a first skip press that pauses. GACHA
		// waits for a tap, and battles start at the title, where a skip jumps to the next round.
		_skipstatus = SKIP_TO_PAUSE;
		_status = STATSU_NONE;
		switch( _type )
		{
		case TYPE.ARBEIT:
		case TYPE.MERGE_JOB:
		case TYPE.MERGE_EQUIP:
			_status = STATSU_NONE;
			break;
		case TYPE.GACHA:
			_status = STATSU_NONE;
			_skipstatus = SKIP_TAP;
			break;
		case TYPE.BATTLE:
			_status = STATSU_TITLE;
			_skipstatus = SKIP_TO_NEXTBATTLE;
			break;
		case TYPE.BATTLE_EVENT:
			_status = STATSU_TITLE;
			_skipstatus = SKIP_TO_NEXTBATTLE;
			break;
		}

		if( _opening != null ){
			_opening.Play( OnOpeningFinish , "_play");
		}else{
			OnOpeningFinish();
		}
	}

	/// <summary>
	/// Runs after the opening's "_play" ends. GACHA does nothing here because its playback begins
	/// with the first skip tap.
	/// </summary>
	private void OnOpeningFinish(string result=""){
		switch( _type )
		{
		case TYPE.ARBEIT:						// 12	バイト演出再生
			PlayArbeit();
			break;
		case TYPE.BATTLE:						// 13	バトル演出再生
			PlayBattle();
			break;
		case TYPE.BATTLE_EVENT:					// 13	イベントバトル演出再生
			PlayBattle();
			break;
		case TYPE.MERGE_JOB:					// 14-2	ワザ継承
		case TYPE.MERGE_EQUIP:					// 14-1	精錬
			PlayMerge();
			break;
		case TYPE.GACHA:						// 04	ガチャ演出
			break;
		}
	}

	/// <summary>
	/// Starts from 49 empty part names and applies each non-zero type/image pair in order, so a
	/// later pair can overwrite parts set by an earlier one.
	/// </summary>
	private string[] GetRivalParts(int[] type, int[] image)
	{
		string[] _parts = new string[49];
		for(int i = 0; i < 49; i++){
			_parts[i] = "";
		}
		for (int i = 0; i < type.Length; i++) {
			if (type[i] == 0) {
				continue;
			}
			_parts = vhs_DataMiniChara.root.UpdateMiniCharaParts(type[i], image[i], _parts);
		}
		return _parts;
	}

	// 12	バイト演出再生

	private void PlayArbeit( string label="" )
	{
		// The label starts empty and becomes "_pause" or "_end" after skip presses, so for example
		// "_pause" + "_great" plays "_pause_great".
		_player.Play( OnPlayArbeit , label+_playlabel);
	}
	
	/// <summary>
	/// STOP arms the next skip press by moving PAUSE to END, and PLAY_EFFECT starts the result
	/// overlay. FINISH does nothing because completion comes from the result player.
	/// </summary>
	private void OnPlayArbeit(string result)
	{
		switch( result )
		{
		case "STOP":
			if( _skipstatus == SKIP_TO_PAUSE ){
				_skipstatus = SKIP_TO_END;
			}
			break;
		case "PLAY_EFFECT":
			PlayArbeitResult();
			break;
		case "FINISH":
			break;
		}
	}

	private void PlayArbeitResult( string label="" )
	{
		_result.Play( OnPlayArbeitResult , label+"_play");
	}
	
	/// <summary>
	/// Only the result player's FINISH ends an ARBEIT run.
	/// </summary>
	private void OnPlayArbeitResult(string result)
	{
		switch( result )
		{
		case "STOP":
			break;
		case "FINISH":
			OnFinish();
			break;
		}
	}

	// 14	精錬/ワザ継承演出再生

	private void PlayMerge( string label="" )
	{
		_player.Play( OnPlayMerge , label+_playlabel);
	}
	
	/// <summary>
	/// When the animation stops in the pause or end state, the screen flashes white, skipping is
	/// disabled, and the "_end" variant plays, for example "_end_play". Its FINISH then closes the
	/// screen.
	/// </summary>
	private void OnPlayMerge(string result)
	{
		switch( result )
		{
		case "STOP":
			switch( _skipstatus )
			{
			case SKIP_TO_PAUSE:
			case SKIP_TO_END:
				vhs_Controller.root.screenEffect.SetWhiteMask();
				_skipstatus = SKIP_NONE;
				PlayMerge("_end");
				break;
			}
			break;
		case "FINISH":
			OnFinish();
			break;
		}
	}

	// 04	ガチャ演出開始

	private void PlayGacha( string label="" )
	{
		Debug.Log("PlayGacha( "+label+" )");
		_player.Play( OnPlayGacha , label);
	}
	
	/// <summary>
	/// SKIP_AVAILABLE enables pausing, and a SKIP_TO_PAUSE event plays the pause label for the last
	/// item index. STOP moves PAUSE to END, and FINISH closes the screen.
	/// </summary>
	private void OnPlayGacha( string result )
	{
		Debug.Log("OnPlayGacha:"+result);
		switch( result )
		{
		case "SKIP_AVAILABLE":
			_skipstatus = SKIP_TO_PAUSE;
			break;
		case "SKIP_TO_PAUSE":
			// With 10 draws this plays "_pause_play_9". Unlike the button path, this path always
			// adds the index, so a single draw gives "_pause_play_0".
			PlayGacha("_pause_play_"+(_gachanum-1));
			break;
		case "STOP":
			switch( _skipstatus )
			{
			case SKIP_INTRO:
				break;
			case SKIP_TO_PAUSE:
				_skipstatus = SKIP_TO_END;
				break;
			case SKIP_TO_END:
			case SKIP_NONE:
				break;
			}
			break;
		case "FINISH":
			OnFinish();
			break;
		}
	}

	/// <summary>
	/// Sets up the shared battle UI, maps the L/R arrays to side rows, and allocates the per-round
	/// arrays sized by _battlemax.
	/// </summary>
	private void InitializeBattle(){
		vhs_Controller.root.screenController.MainStatusEnabled(false);
		_positiongo.transform.localPosition = new Vector3( 0, BATTLE_POS_Y, 0);
		_positiongo.transform.localScale = new Vector3( 0.75f, 0.75f, 1.0f);

		gobattlebottomui.SetActive(true);
		_battleuitop.SetActive(true);
		_battleuibottom.SetActive(true);
		// Backgrounds past the number of rounds fade to alpha 0 over 0.3 seconds.
		for(int i = 0; i < gobattlebg.Length; i++){
			if( i >= _battlemax ){
				TweenAlpha.Begin( gobattlebg[i], 0.0f, 0.3f);
			}
		}
		// An emblem is shown only for 3 or 5 rounds. Any other count shows neither emblem.
		switch( _battlemax ){
		case 3:
			gobattleemblem[0].SetActive(true);
			break;
		case 5:
			gobattleemblem[1].SetActive(true);
			break;
		}
		goblackbg.SetActive(true);

		gobattleabilityicons = new GameObject[2][];
		gobattleabilityicons[0] = gobattleabilityiconR;
		gobattleabilityicons[1] = gobattleabilityiconL;
		gobattleabilitynames = new GameObject[2][];
		gobattleabilitynames[0] = gobattleabilitynameR;
		gobattleabilitynames[1] = gobattleabilitynameL;
		gobattleabilitybgs = new GameObject[2][];
		gobattleabilitybgs[0] = gobattleabilitybgR;
		gobattleabilitybgs[1] = gobattleabilitybgL;
		gobattleabilitymasks = new GameObject[2][];
		gobattleabilitymasks[0] = gobattleabilitymaskR;
		gobattleabilitymasks[1] = gobattleabilitymaskL;

		// Only the outer arrays are allocated here, and CreateCounter fills each round when it is
		// reached.
		_battleparam = new GameObject[_battlemax][];
		_battlecountup = new vhs_CountUpNumber[_battlemax][];

		_battlepopup = new GameObject[2];
		_battlepopup[0] = NGUITools.AddChild(paramParent,popupprefab);
		_battlepopup[0].SetActive(false);
		_battlepopup[1] = NGUITools.AddChild(paramParent,popupprefab);
		_battlepopup[1].SetActive(false);

		cancelability = new GameObject[2][];
		cancelability[0] = new GameObject[4];
		cancelability[1] = new GameObject[4];

		abilityball = new GameObject[2][][];
		abilityball[0] = new GameObject[4][];
		abilityball[1] = new GameObject[4][];
		// Cancel markers are created once and hidden. The ball slots stay empty until FlashAbility
		// fills them.
		for(int i = 0; i < 4; i++){
			cancelability[0][i] = NGUITools.AddChild(paramParent,cancelprefab);
			cancelability[0][i].SetActive(false);
			cancelability[1][i] = NGUITools.AddChild(paramParent,cancelprefab);
			cancelability[1][i].SetActive(false);

			abilityball[0][i] = new GameObject[2];
			abilityball[1][i] = new GameObject[2];
		}

		_isBattle = true;
		_bresultparamID = new int[_battlemax];
		_bresultinitparamM = new int[_battlemax];
		_bresultinitparamR = new int[_battlemax];
		_bresultparamM = new int[_battlemax];
		_bresultparamR = new int[_battlemax];
		_bresultPartsM = new string[_battlemax][];
		_bresultPartsR = new string[_battlemax][];
		_bresultresults = new int[_battlemax];
		// Must come last, because it reads the side rows, the cancel markers and the ball slots
		// set up above.
		InitializeAbility();
	}

	/// <summary>
	/// Finds the job of the user's musume through its unique id from the round entry. When no job
	/// data is found, a fixed fallback icon id is used.
	/// </summary>
	private string GetJobIcon( themebattle_t battledata, int index ){
		string musumeuniqid = battledata.result_detail[index].user_musume_unique;
		int jobid = battledata.job[musumeuniqid];
		staticdata.job data = vhs_DataPool.root.GetJobFromID(jobid);
		if( data != null ){
			return "icon_pc_"+data.jobicon;
		}else{
			return "icon_pc_"+3000001;
		}
	}

	/// <summary>
	/// Same lookup as GetJobIcon, but for the rival's musume and the rival_job table. The keys are
	/// logged before the lookup.
	/// </summary>
	private string GetRivalJobIcon( themebattle_t battledata, int index ){
		string musumeuniqid = battledata.result_detail[index].rival_musume_unique;
		Debug.Log("musume_unique = "+musumeuniqid);
		foreach( var entry in battledata.rival_job){
			Debug.Log("rival_job["+entry.Key+"]");
		}
		int jobid = battledata.rival_job[musumeuniqid];
		staticdata.job data = vhs_DataPool.root.GetJobFromID(jobid);
		if( data != null ){
			return "icon_pc_"+data.jobicon;
		}else{
			return "icon_pc_"+3000001;
		}
	}

	/// <summary>
	/// A musume that is not an NPC gets parts from the equip entry whose musume_unique matches; if
	/// none matches, equipids stays null. An NPC gets the default parts of its job.
	/// </summary>
	private string[] GetParts( themebattle_t battledata, int index ){
		string musumeuniqid = battledata.result_detail[index].user_musume_unique;
		int jobid = battledata.job[musumeuniqid];
		int[] equipids = null;
		if( battledata.result_detail[index].user_npc == 0 ){
			if( battledata.equip != null ){
				for(int i = 0; i < battledata.equip.Length; i++){
					if( battledata.equip[i].musume_unique == musumeuniqid ){
						equipids = battledata.equip[i].equip;
						break;
					}
				}
			}

			return vhs_DataMiniChara.root.GetMiniCharaPartsFromEquipIDs( jobid, equipids );
		}else{
			return vhs_DataMiniChara.root.GetMiniCharaDefaultPartsFromJob( jobid );
		}
	}

	/// <summary>
	/// Mirrors GetParts for the rival, using rival_npc, rival_job and rival_equip.
	/// </summary>
	private string[] GetRivalParts( themebattle_t battledata, int index ){
		string musumeuniqid = battledata.result_detail[index].rival_musume_unique;
		int jobid = battledata.rival_job[musumeuniqid];
		int[] equipids = null;

		if( battledata.result_detail[index].rival_npc == 0 ){
			if( battledata.rival_equip != null ){
				for(int i = 0; i < battledata.rival_equip.Length; i++){
					if( battledata.rival_equip[i].musume_unique == musumeuniqid ){
						equipids = battledata.rival_equip[i].equip;
						break;
					}
				}
			}
			return vhs_DataMiniChara.root.GetMiniCharaPartsFromEquipIDs( jobid, equipids );
		}else{
			return vhs_DataMiniChara.root.GetMiniCharaDefaultPartsFromJob( jobid );
		}
	}

	/// <summary>
	/// Rebuilds the effect history of the current round from ability_result at _battlecounter. On
	/// any null it returns with _battlehistory null, which leaves the ability slots untouched and
	/// makes PlayAbility skip its effects.
	/// </summary>
	private void SetBattleHistory(){
		_battlehistory = null;
		_battleAbility = null;
		ability_result_t[] _abilitydata = null;
		switch( _type ){
		case TYPE.BATTLE:
			_abilitydata = DATAPOOL.root.turnbattle_result.ability_result;
			break;
		case TYPE.BATTLE_EVENT:
			_abilitydata = DATAPOOL.root.eventbattle_result.ability_result;
			break;
		}
		if( _abilitydata == null ){
			Debug.Log("SetBattleHistory( result == null )");
			return;
		}
		if( _abilitydata[_battlecounter] == null ){
			Debug.Log("SetBattleHistory( result[ "+_battlecounter+" ] == null )");
			return;
		}
		if( _abilitydata[_battlecounter].effect == null ){
			Debug.Log("SetBattleHistory( result[ "+_battlecounter+" ].effect == null )");
			return;
		}
		int EFFECT_NUM = _abilitydata[_battlecounter].effect.Length;
		_battlehistory = new battleHistory[EFFECT_NUM];
		_battleAbility = new staticdata.battleability[2][];
		int BATTLE_NUM = 0;
		int[] lastparams = new int[2];
		// BATTLE_NUM advances with i on every pass, so each effect maps to the history entry with
		// the same index.
		for(int i = 0; i < EFFECT_NUM; i++){
			_battlehistory[BATTLE_NUM] = new battleHistory();
			_battlehistory[BATTLE_NUM].user = _abilitydata[_battlecounter].effect[i].user;
			_battlehistory[BATTLE_NUM].abilityid = _abilitydata[_battlecounter].effect[i].ability_id;
			_battlehistory[BATTLE_NUM].abilityindex = _abilitydata[_battlecounter].effect[i].ability_position;
			_battlehistory[BATTLE_NUM].ability = null;
			_battlehistory[BATTLE_NUM].addparams = new int[2];
			_battlehistory[BATTLE_NUM].addparams[0] = 0;
			_battlehistory[BATTLE_NUM].addparams[1] = 0;
			if( _battlehistory[BATTLE_NUM].abilityid != 0 ){
				_battlehistory[BATTLE_NUM].ability =
					vhs_DataPool.root.GetAbilityDataFromID( _battlehistory[i].abilityid );
			}
			_battlehistory[BATTLE_NUM].currentabilities = new int[2][];
			_battlehistory[BATTLE_NUM].currentabilities[0] = new int[4];
			_battlehistory[BATTLE_NUM].currentabilities[1] = new int[4];
			for( int j = 0; j < 4; j++ ){
				_battlehistory[BATTLE_NUM].currentabilities[0][j] = _abilitydata[_battlecounter].effect[i].user_result_status[j];
				_battlehistory[BATTLE_NUM].currentabilities[1][j] = _abilitydata[_battlecounter].effect[i].rival_result_status[j];
			}

			// Ability types 2, 3 and 6 aim at the other side. For example, user 0 with type 3 gets
			// target 1, and every other case targets the user itself.
			_battlehistory[BATTLE_NUM].targetuser = _battlehistory[BATTLE_NUM].user;
			if( _battlehistory[BATTLE_NUM].ability != null ){
				switch( _battlehistory[BATTLE_NUM].ability.ability_type ){
				case 2:
				case 3:
				case 6:
					_battlehistory[BATTLE_NUM].targetuser = 1-_battlehistory[BATTLE_NUM].user;
					break;
				}
			}

			_battlehistory[BATTLE_NUM].currentparams = new int[2];
			_battlehistory[BATTLE_NUM].currentparams[0] = _abilitydata[_battlecounter].effect[i].user_current_param;
			_battlehistory[BATTLE_NUM].currentparams[1] = _abilitydata[_battlecounter].effect[i].rival_current_param;

			// Negative values are clamped to 0 before the deltas are taken, so a counter never
			// shows a change below zero.
			if( _battlehistory[BATTLE_NUM].currentparams[0] < 0 ){
				_battlehistory[BATTLE_NUM].currentparams[0] = 0;
			}
			if( _battlehistory[BATTLE_NUM].currentparams[1] < 0 ){
				_battlehistory[BATTLE_NUM].currentparams[1] = 0;
			}

			// lastparams starts at 0, so the first delta equals the first value. For example,
			// values of 0, 120 and 90 give deltas of 120 and then -30.
			_battlehistory[BATTLE_NUM].addparams[0] = _battlehistory[BATTLE_NUM].currentparams[0] - lastparams[0];
			_battlehistory[BATTLE_NUM].addparams[1] = _battlehistory[BATTLE_NUM].currentparams[1] - lastparams[1];
			lastparams[0] = _battlehistory[BATTLE_NUM].currentparams[0];
			lastparams[1] = _battlehistory[BATTLE_NUM].currentparams[1];

			Debug.Log("------BattleHistory:"+i);
			Debug.Log("user:"+_battlehistory[BATTLE_NUM].user);
			Debug.Log("targetuser:"+_battlehistory[BATTLE_NUM].targetuser);
			Debug.Log("abilityid:"+_battlehistory[BATTLE_NUM].abilityid);
			Debug.Log("currentparams[0]:"+_battlehistory[BATTLE_NUM].currentparams[0]);
			Debug.Log("currentparams[1]:"+_battlehistory[BATTLE_NUM].currentparams[1]);
			Debug.Log("currentabilities[0][0]:"+_battlehistory[BATTLE_NUM].currentabilities[0][0]);
			Debug.Log("currentabilities[0][1]:"+_battlehistory[BATTLE_NUM].currentabilities[0][1]);
			Debug.Log("currentabilities[0][2]:"+_battlehistory[BATTLE_NUM].currentabilities[0][2]);
			Debug.Log("currentabilities[0][3]:"+_battlehistory[BATTLE_NUM].currentabilities[0][3]);
			Debug.Log("currentabilities[1][0]:"+_battlehistory[BATTLE_NUM].currentabilities[1][0]);
			Debug.Log("currentabilities[1][1]:"+_battlehistory[BATTLE_NUM].currentabilities[1][1]);
			Debug.Log("currentabilities[1][2]:"+_battlehistory[BATTLE_NUM].currentabilities[1][2]);
			Debug.Log("currentabilities[1][3]:"+_battlehistory[BATTLE_NUM].currentabilities[1][3]);
			BATTLE_NUM ++;
		}
		// Fills the slots from the snapshot of the first effect. abilitynum packs the visible
		// slots per side, so if slots 0 and 2 are filled, slot 0 takes row 0 and slot 2 takes row
		// 1. An empty slot clears its label so UpdateAbilityView skips it.
		int[] abilitynum = new int[2] { 0, 0 };
		for(int i = 0; i < MAX_BATTLE_ABILITY_NUM; i++){
			staticdata.battleability ability;
			if( _battlehistory[0].currentabilities[0][i] != 0 ){
				ability = vhs_DataPool.root.GetAbilityDataFromID( _battlehistory[0].currentabilities[0][i] );
				if( ability != null ){
					gobattleabilitynames[0][i].GetComponent<UILabel>().text = ability.abilityname;
					gobattleabilitybgs[0][i].SetActive(true);
					gobattleabilityicons[0][i].SetActive(true);
					gobattleabilityicons[0][i].GetComponent<UITexture>().mainTexture =
						VGDownloader.DownloadManager.GetTextureLoader()("icon_ability_"+ability.abilityicon,"");
					UpdateAbilityPosition(0, i, abilitynum[0]);
					abilitynum[0] ++;
				}
			}else{
				gobattleabilitynames[0][i].GetComponent<UILabel>().text = "";
				gobattleabilitybgs[0][i].SetActive(false);
				gobattleabilityicons[0][i].SetActive(false);
			}
			if( _battlehistory[0].currentabilities[1][i] != 0 ){
				ability = vhs_DataPool.root.GetAbilityDataFromID( _battlehistory[0].currentabilities[1][i] );
				if( ability != null ){
					gobattleabilitynames[1][i].GetComponent<UILabel>().text = ability.abilityname;
					gobattleabilitybgs[1][i].SetActive(true);
					gobattleabilityicons[1][i].SetActive(true);
					gobattleabilityicons[1][i].GetComponent<UITexture>().mainTexture =
						VGDownloader.DownloadManager.GetTextureLoader()("icon_ability_"+ability.abilityicon,"");
					UpdateAbilityPosition(1, i, abilitynum[1]);
					abilitynum[1] ++;
				}
			}else{
				gobattleabilitynames[1][i].GetComponent<UILabel>().text = "";
				gobattleabilitybgs[1][i].SetActive(false);
				gobattleabilityicons[1][i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// i is the side, j the slot and posy the display row. Each item keeps its z, the mask also
	/// keeps its x, and all of them are hidden until UpdateAbilityView shows them.
	/// </summary>
	private void UpdateAbilityPosition(int i, int j, int posy){
		float zz = gobattleabilitynames[i][j].transform.localPosition.z;
		gobattleabilitynames[i][j].transform.localPosition = new Vector3(POSX_ABILITY_NAME[i],POSY_ABILITY_NAME[posy],zz);
		gobattleabilitynames[i][j].SetActive(false);
		zz = gobattleabilitybgs[i][j].transform.localPosition.z;
		gobattleabilitybgs[i][j].transform.localPosition = new Vector3(POSX_ABILITY_BG[i],POSY_ABILITY_ICON[posy],zz);
		gobattleabilitybgs[i][j].SetActive(false);
		zz = gobattleabilityicons[i][j].transform.localPosition.z;
		gobattleabilityicons[i][j].transform.localPosition = new Vector3(POSX_ABILITY_ICON[i],POSY_ABILITY_ICON[posy],zz);
		gobattleabilityicons[i][j].SetActive(false);
		float xx = gobattleabilitymasks[i][j].transform.localPosition.x;
		zz = gobattleabilitymasks[i][j].transform.localPosition.z;
		gobattleabilitymasks[i][j].transform.localPosition = new Vector3(xx,POSY_ABILITY_ICON[posy],zz);
		gobattleabilitymasks[i][j].SetActive(false);
	}

	/// <summary>
	/// Shows the slots one at a time, 0.05 seconds apart. Each labelled item jumps 360 units
	/// outward, toward +x for side 0 and -x for side 1, and slides back to its place over 0.2
	/// seconds.
	/// </summary>
	private IEnumerator UpdateAbilityView(){
		for(int i = 0; i < MAX_BATTLE_ABILITY_NUM; i++){
			for(int idx = 0; idx < 2; idx++){
				if( gobattleabilitynames[idx][i].GetComponent<UILabel>().text != "" ){
					gobattleabilitynames[idx][i].SetActive(true);
					Vector3 pos = gobattleabilitynames[idx][i].transform.localPosition;
					float posx = (idx == 0)? pos.x + 360f : pos.x - 360f;
	                TweenPosition.Begin(gobattleabilitynames[idx][i], 0f , new Vector3(posx,pos.y,pos.z));
	                TweenPosition.Begin(gobattleabilitynames[idx][i], .2f, new Vector3(pos.x,pos.y,pos.z));
					gobattleabilitybgs[idx][i].SetActive(true);
					pos = gobattleabilitybgs[idx][i].transform.localPosition;
					posx = (idx == 0)? pos.x + 360f : pos.x - 360f;
	                TweenPosition.Begin(gobattleabilitybgs[idx][i], 0f , new Vector3(posx,pos.y,pos.z));
	                TweenPosition.Begin(gobattleabilitybgs[idx][i], .2f, new Vector3(pos.x,pos.y,pos.z));
					gobattleabilityicons[idx][i].SetActive(true);
					pos = gobattleabilityicons[idx][i].transform.localPosition;
					posx = (idx == 0)? pos.x + 360f : pos.x - 360f;
	                TweenPosition.Begin(gobattleabilityicons[idx][i], 0f , new Vector3(posx,pos.y,pos.z));
	                TweenPosition.Begin(gobattleabilityicons[idx][i], .2f, new Vector3(pos.x,pos.y,pos.z));
				}
			}
			yield return new WaitForSeconds(0.05f);
		}
	}

	/// <summary>
	/// Dispatches on _status. The label argument matters only for the result, total, pause and
	/// finish states.
	/// </summary>
	private void PlayBattle( string label="" ){
		Debug.Log("PlayBattle( "+label+" )");
		switch( _status ){
		case STATSU_TITLE:
			UpdateBattleTitle();
			_player.Play( OnPlayBattle , "_title");
			break;
		case STATSU_COUNTER:
			// The counter state slides in the ability slots, creates both counters for this round,
			// counts them up to the starting values, and plays "_counter".
			StartCoroutine(UpdateAbilityView());
			CreateCounter(_battlecounter);
			CounterUp(_battlecounter);
			_player.Play( OnPlayBattle , "_counter");
			break;
		case STATSU_RESULT:
			_player.Play( OnPlayBattle , label);
			break;
		case STATSU_TOTAL_RESULT:
			_player.Play( OnPlayBattle , label);
			break;
		case STATSU_PAUSE:
			_player.Play( OnPlayBattle , label);
			break;
		case STATSU_FINISH:
			_player.Play( OnPlayBattle , label);
			break;
		}
	}

	/// <summary>
	/// Advances the battle each time a label finishes, in the order TITLE, COUNTER, PlayAbility,
	/// SCALEUP, RESULT, MOVE_COUNTER and then the next round. A PLAY_EFFECT event starts the result
	/// overlay in any state.
	/// </summary>
	private void OnPlayBattle(string result)
	{
		if( result == "PLAY_EFFECT" ){
			PlayArbeitResult("");
			return;
		}
		switch( _status ){
		case STATSU_TITLE:
			gotitle.SetActive(false);
			_status = STATSU_COUNTER;
			PlayBattle();
			break;
		case STATSU_COUNTER:
			StartCoroutine("PlayAbility");
			break;
		case STATSU_ABILITY_L:
			break;
		case STATSU_ABILITY_R:
			break;
		case STATSU_SCALEUP:
			_status = STATSU_RESULT;
			// A non-zero result enlarges the own counter and plays "_win". Otherwise the rival
			// counter is enlarged and "_lose" plays.
			if( _bresultresults[_battlecounter] != 0 ){
				_battlecountup[_battlecounter][0].ScaleUp();
				PlayBattle("_win");
			}else{
				_battlecountup[_battlecounter][1].ScaleUp();
				PlayBattle("_lose");
			}
			break;
		case STATSU_RESULT:
			// The status is set to MOVE_COUNTER before BattleWait starts, so its OnPlayBattle("")
			// call 0.3 seconds later lands in that case.
			CounterMove(_battlecounter,0.1f);
			_status = STATSU_MOVE_COUNTER;
			StartCoroutine("BattleWait");
			break;
		case STATSU_MOVE_COUNTER:
			SetBattleResult(_battlecounter);
			CheckNextBattle();
			break;
		// After the total result the screen waits in PAUSE, and the next skip press plays the end.
		case STATSU_TOTAL_RESULT:
			_status = STATSU_PAUSE;
			_skipstatus = SKIP_TO_END;
			break;
		case STATSU_PAUSE:
			break;
		case STATSU_FINISH:
			break;
		}
	}

	/// <summary>
	/// Returns true when another round is loading and false when the total result starts. In both
	/// cases it clears the title, the popups and the ability slots first.
	/// </summary>
	private bool CheckNextBattle(){
		_battlecounter ++;
		gotitle.SetActive(false);
		_battlepopup[0].SetActive(false);
		_battlepopup[1].SetActive(false);
		InitializeAbility();
		if( _battlecounter >= _battlemax ){
			_status = STATSU_TOTAL_RESULT;
			_skipstatus = SKIP_TO_PAUSE;
			// For example, "_result" + "_win" plays "_result_win".
			PlayBattle("_result"+_playlabel);
			return false;
		}
		// LOADING makes ButtonClicked ignore skip presses until OnSetNextBattle runs.
		_status = STATUS_LOADING;
		StartCoroutine(SetNextBattle());
		return true;
	}

	/// <summary>
	/// Hides the panel and releases the old player, then unloads assets across separate frames
	/// before building the player for the new round. SetBattleHistory runs after the counter has
	/// been incremented, so it reads the new round's abilities.
	/// </summary>
	private IEnumerator SetNextBattle(){
		_positiongo.SetActive(false);
		yield return null;
		_player.Release();
		_player = null;
		yield return null;
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		yield return null;

		_positiongo.SetActive(true);
		SetBattleHistory();
		_player = new vhs_EventPlayer();
		_player.SetAvatarScale( _scale );
		_player.SetMiniCharacter(0,"",_bresultPartsM[_battlecounter]);
		_player.SetMiniCharacter(1,"",_bresultPartsR[_battlecounter]);
		_player.Initialize(_positiongo,BATTLE_LWF_NAME[ _bresultparamID[_battlecounter] ],OnSetNextBattle);
	}
	private void OnSetNextBattle(string result){
		_status = STATSU_TITLE;
		PlayBattle();
	}

	/// <summary>
	/// Started by name so that ButtonClicked can stop it by name.
	/// </summary>
	private IEnumerator BattleWait(){
		yield return new WaitForSeconds(0.3f);
		OnPlayBattle("");
	}

	private void UpdateBattleTitle(){
		gotitle.SetActive(true);
		_sptitle.spriteName = TITLE_LABEL+PARAM_LABEL[ _bresultparamID[_battlecounter] ];
	}

	/// <summary>
	/// Counter positions come from the current _player, so this must run after that player has
	/// initialized.
	/// </summary>
	private void CreateCounter(int index){
		_battleparam[index] = new GameObject[2];
		_battleparam[index][0] = NGUITools.AddChild(paramParent,paramprefab);
		_battleparam[index][0].transform.localPosition = _player.GetBattleParamPosition(0);
		_battleparam[index][1] = NGUITools.AddChild(paramParent,paramprefab);
		_battleparam[index][1].transform.localPosition = _player.GetBattleParamPosition(1);

		_battlecountup[index] = new vhs_CountUpNumber[2];
		_battlecountup[index][0] = _battleparam[index][0].GetComponent<vhs_CountUpNumber>();
		_battlecountup[index][0].Initialize(MYICON_LABEL+PARAM_LABEL[ _bresultparamID[index] ],true);
		_battlecountup[index][1] = _battleparam[index][1].GetComponent<vhs_CountUpNumber>();
		_battlecountup[index][1].Initialize(RIVALICON_LABEL+PARAM_LABEL[ _bresultparamID[index] ],false);
	}

	private void CounterUp(int index){
		_battlecountup[index][0].CountUp( _bresultinitparamM[index] );
		_battlecountup[index][1].CountUp( _bresultinitparamR[index] );
	}

	private void CounterStop(int index){
		_battlecountup[index][0].CountStop();
		_battlecountup[index][1].CountStop();
	}

	/// <summary>
	/// Moves the own counter to x=188 and the rival counter to x=-188, 2 units above the round's
	/// background. zz holds that y, and a moveframe of 0 places the counters instantly.
	/// </summary>
	private void CounterMove(int index, float moveframe=0.1f){
		int bgno = INDEX2USEBG[ _battlemax ][ index ];
		float zz = gobattlebg[bgno].transform.localPosition.y;
		_battlecountup[index][0].Remove( 188, zz+2f, moveframe );
		_battlecountup[index][1].Remove( -188, zz+2f, moveframe );
	}

	/// <summary>
	/// The guards return quietly when the index falls outside the rounds or the background map. A
	/// counter is created here if a skip came before one existed, and then the final values are
	/// shown.
	/// </summary>
	private void SetBattleResult(int index){
		if( _battlemax <= index ){
			return;
		}
		if( INDEX2USEBG.Length <= _battlemax ){
			return;
		}
		if( INDEX2USEBG[ _battlemax ].Length <= index ){
			return;
		}
		int bgno = INDEX2USEBG[ _battlemax ][ index ];

		gobattleresultR[bgno].SetActive(true);
		gobattleresultL[bgno].SetActive(true);
		if( _bresultresults[index] != 0 ){
			gobattleresultR[bgno].GetComponent<UISprite>().spriteName = "fes_win";
			gobattleresultL[bgno].GetComponent<UISprite>().spriteName = "fes_lose";
			gobattleloseL[bgno].SetActive(true);
		}else{
			gobattleresultR[bgno].GetComponent<UISprite>().spriteName = "fes_lose";
			gobattleresultL[bgno].GetComponent<UISprite>().spriteName = "fes_win";
			gobattleloseR[bgno].SetActive(true);
		}
		if( _battleparam[index] == null ){
			CreateCounter(index);
		}
		_battlecountup[index][0].SetNumber( _bresultparamM[index] );
		_battlecountup[index][1].SetNumber( _bresultparamR[index] );
		CounterMove(index,0);
	}

	/// <summary>
	/// Clears the labels, restores full alpha and white backgrounds, hides all slot objects, and
	/// destroys any leftover balls so the next round starts clean.
	/// </summary>
	private void InitializeAbility(){
		for(int i = 0; i < 4; i++){
			gobattleabilitynames[0][i].GetComponent<UILabel>().text = "";
			gobattleabilitynames[1][i].GetComponent<UILabel>().text = "";
			TweenAlpha.Begin( gobattleabilitynames[0][i],0,1);
			TweenAlpha.Begin( gobattleabilitynames[1][i],0,1);
			TweenColor.Begin( gobattleabilitybgs[0][i],0,new Color32(255, 255, 255, 255));
			TweenColor.Begin( gobattleabilitybgs[1][i],0,new Color32(255, 255, 255, 255));
			TweenAlpha.Begin( gobattleabilityicons[0][i],0,1);
			TweenAlpha.Begin( gobattleabilityicons[1][i],0,1);
			gobattleabilityicons[0][i].SetActive(false);
			gobattleabilityicons[1][i].SetActive(false);

			cancelability[0][i].SetActive(false);
			cancelability[1][i].SetActive(false);

			gobattleabilitymasks[0][i].SetActive(false);
			gobattleabilitymasks[1][i].SetActive(false);
			gobattleabilitybgs[0][i].SetActive(false);
			gobattleabilitybgs[1][i].SetActive(false);

			if( abilityball[0][i][0] != null ){
				Destroy(abilityball[0][i][0]);
				abilityball[0][i][0] = null;
			}
			if( abilityball[0][i][1] != null ){
				Destroy(abilityball[0][i][1]);
				abilityball[0][i][1] = null;
			}
			if( abilityball[1][i][0] != null ){
				Destroy(abilityball[1][i][0]);
				abilityball[1][i][0] = null;
			}
			if( abilityball[1][i][1] != null ){
				Destroy(abilityball[1][i][1]);
				abilityball[1][i][1] = null;
			}

		}
	}

	/// <summary>
	/// Replays each effect of the round. The local snapshot starts at -1, meaning nothing shown
	/// yet. Per effect it flashes the balls, waits 0.6 seconds, updates the cancel marks and shows
	/// the popups.
	/// </summary>
	private IEnumerator PlayAbility(){
		CounterStop(_battlecounter);
		yield return new WaitForSeconds(0.1f);

		int[][] currentabilities = new int[2][];
		currentabilities[0] = new int[4];
		currentabilities[1] = new int[4];
		for(int j = 0; j < 4; j++){
			currentabilities[0][j] = -1;
			currentabilities[1][j] = -1;
		}

		if( _battlehistory != null ){
			for(int i = 0; i < _battlehistory.Length; i++){
				if( _battlehistory[i] == null ){
					continue;
				}
				if( _battlehistory[i].user == -1 ){
					continue;
				}
				int user = _battlehistory[i].user;
				int targetuser = _battlehistory[i].targetuser;
				int otheruser = 1-targetuser;
				staticdata.battleability ability = _battlehistory[i].ability;
				int abilityindex = _battlehistory[i].abilityindex;

				FlashAbility(user, targetuser, abilityindex, 0);
				// A second ball is flown to the other side only when that side's value also
				// changes, 0.3 seconds after the first.
				if( _battlehistory[i].addparams[otheruser] != 0 ){
					yield return new WaitForSeconds(0.3f);
					FlashAbility(user, otheruser, abilityindex, 1);
				}

				currentabilities[user][abilityindex] = _battlehistory[i].abilityid;
				yield return new WaitForSeconds(0.6f);
				for(int j = 0; j < 2; j++){
					for(int k = 0; k < 4; k++){
						// A slot that this effect cleared while it still showed an ability gets a
						// cancel marker that shrinks from 2x to 1x, and its icon, name and
						// background are dimmed.
						if( _battlehistory[i].currentabilities[j][k] == 0 &&
							currentabilities[j][k] != -1 && currentabilities[j][k] != 0){
							gobattleabilitymasks[j][k].SetActive(false);
							cancelability[j][k].SetActive(true);
							cancelability[j][k].transform.localPosition = gobattleabilityicons[j][k].transform.localPosition;
							cancelability[j][k].transform.localScale = new Vector3( 2, 2, 1 );
							TweenAlpha.Begin(cancelability[j][k], 0, 0f);
							TweenAlpha.Begin(cancelability[j][k], .2f, 1.0f);
							TweenScale.Begin(cancelability[j][k],.2f,new Vector3( 1, 1, 1 )).method = UITweener.Method.EaseOut;

							TweenAlpha.Begin(gobattleabilityicons[j][k], .2f, 0.3f);
							TweenAlpha.Begin(gobattleabilitynames[j][k], .2f, 0.3f);
							TweenColor.Begin( gobattleabilitybgs[j][k],.2f,new Color32(89, 89, 89, 255));
							currentabilities[j][k] = 0;
						}
						else if( _battlehistory[i].currentabilities[j][k] != 0 &&
							currentabilities[j][k] == 0){
							gobattleabilitymasks[j][k].SetActive(true);
							cancelability[j][k].SetActive(true);
							cancelability[j][k].transform.localPosition = gobattleabilityicons[j][k].transform.localPosition;
							cancelability[j][k].transform.localScale = new Vector3( 1, 1, 1 );
							TweenAlpha.Begin(cancelability[j][k], 0, 1.0f);
							TweenAlpha.Begin(cancelability[j][k], .2f, 0f);
							TweenScale.Begin(cancelability[j][k],.2f,new Vector3( 2, 2, 1 )).method = UITweener.Method.EaseOut;

							TweenAlpha.Begin(gobattleabilityicons[j][k], .2f, 1.0f);
							TweenAlpha.Begin(gobattleabilitynames[j][k], .2f, 1.0f);
							TweenColor.Begin( gobattleabilitybgs[j][k],.2f,new Color32(255, 255, 255, 255));
							currentabilities[j][k] = _battlehistory[i].currentabilities[j][k];
						}
					}
				}
				// PopupNumber ignores 0, which is why the fade-out below is also skipped for a
				// zero change.
				PopupNumber( _battlehistory[i].addparams[targetuser], targetuser, 0 );
				yield return new WaitForSeconds(0.3f);
				if( _battlehistory[i].addparams[targetuser] != 0 ){
					TweenAlpha.Begin(_battlepopup[0],.25f,0.0f);
				}
				if( _battlehistory[i].addparams[otheruser] != 0 ){
					PopupNumber( _battlehistory[i].addparams[otheruser], otheruser, 1 );
					yield return new WaitForSeconds(0.3f);
					TweenAlpha.Begin(_battlepopup[1],.25f,0.0f);
				}
			}
		}
		// After all effects, SCALEUP is set and OnPlayBattle runs 0.1 seconds later. The sound
		// effect plays another 0.25 seconds after that.
		CounterStop(_battlecounter);
		_status = STATSU_SCALEUP;
		yield return new WaitForSeconds(0.1f);
		OnPlayBattle("");
		yield return new WaitForSeconds(0.25f);
		vhs_Controller.root.soundController.PlaySE(vhs_SoundController.SE_ID.SE_UP);
	}

	/// <summary>
	/// u is the side using the ability, t the side the ball flies to, idx the slot, and n the ball
	/// index. The ball starts 150 units off the mask, squashes from 300 to 86 wide over 0.3
	/// seconds, and then flies to t's counter. It stretches, fades out and destroys itself,
	/// clearing its slot.
	/// </summary>
	private void FlashAbility( int u, int t, int idx, int n=0){
		TweenPosition twp;
		TweenScale tws;
		Vector3 _vector = gobattleabilitymasks[u][idx].transform.localPosition;
		float xx = (u == 0)? _vector.x-150 : _vector.x+150;
		gobattleabilitymasks[u][idx].SetActive(true);
		abilityball[u][idx][n] = NGUITools.AddChild(_battleuitop,abilityballprefab);
		abilityball[u][idx][n].transform.localPosition = new Vector3( xx, _vector.y, _vector.z );
		GameObject image = abilityball[u][idx][n].transform.Find("Image").gameObject;
		// The up-effect sprite is used only when the ball targets the side that used the ability.
		if( u == t ){
			image.GetComponent<UISprite>().spriteName = "ability_up_effect";
		}
		TweenAlpha.Begin( abilityball[u][idx][n],0,0f);
		TweenAlpha.Begin( abilityball[u][idx][n],.3f,1f);
		TweenScale.Begin( image,0,new Vector3( 300, 86, 1 ));
		tws = TweenScale.Begin( image,.3f,new Vector3( 86, 86, 1 ));
		tws.method = UITweener.Method.EaseIn;
		tws.onFinished = delegate {
			vhs_Controller.root.soundController.PlaySE(vhs_SoundController.SE_ID.SE_ABILITY_UP);
			Vector3 pos = _player.GetBattleParamPosition(t);
			twp = TweenPosition.Begin( abilityball[u][idx][n], 0.3f, new Vector3(pos.x,pos.y-8,pos.z) );
			twp.method = UITweener.Method.EaseIn;
			twp.onFinished = delegate {
				TweenScale.Begin( abilityball[u][idx][n],0.1f,new Vector3( 2.1f, 2.3f, 1 ));
				TweenScale.Begin( image,0.1f,new Vector3( 146, 86, 1 )).onFinished = delegate {
					TweenAlpha.Begin( abilityball[u][idx][n],0.2f,0f).onFinished = delegate {
						Destroy( abilityball[u][idx][n] );
						abilityball[u][idx][n] = null;
					};
				};
			};
		};
	}

	/// <summary>
	/// A positive value shows "+", so 30 becomes "[2ceded]+30" with an up sound, and -15 becomes
	/// "[ff3950]-15" with a down sound; the bracketed part is an NGUI color tag. The popup rises
	/// from 40 to 60 units above the counter over 1 second, and the current round's counter on side
	/// t changes by the same amount.
	/// </summary>
	private void PopupNumber( int value, int t, int n=0 ){
		int vv = value;
		string ss = "";
		if( vv > 0 ){
			vhs_Controller.root.soundController.PlaySE(vhs_SoundController.SE_ID.SE_UP);
			ss = "[2ceded]+"+ vv.ToString();
		}
		if( vv < 0 ){
			vhs_Controller.root.soundController.PlaySE(vhs_SoundController.SE_ID.SE_DOWN);
			ss = "[ff3950]"+ vv.ToString();
		}
		if( vv != 0 ){
			_battlepopup[n].SetActive(true);
			_battlepopup[n].transform.Find("Label").GetComponent<UILabel>().text = ss;
			_battlepopup[n].transform.localPosition = _player.GetBattleParamPosition(t);

			Vector3 pos = _battlepopup[n].transform.localPosition;
			TweenPosition.Begin(_battlepopup[n], 0.0f, new Vector3(pos.x,pos.y+40,1));
			TweenPosition.Begin(_battlepopup[n], 1.0f, new Vector3(pos.x,pos.y+60,1)).method = UITweener.Method.EaseOut;
			TweenAlpha.Begin(_battlepopup[n],0.0f,1.0f);

			_battlecountup[ _battlecounter ][t].UpdateCounter( vv );
		}
	}

	/// <summary>
	/// Destroys the counter objects and components of every round. It returns at once when no
	/// battle ran, because _battleparam is then null.
	/// </summary>
	private void ReleaseCounter(){
		if( _battleparam == null ){
			return;
		}
		for(int i = 0; i < _battleparam.Length; i++){
			if( _battleparam[i] != null ){
				if( _battleparam[i][0] != null ){
					Destroy(_battleparam[i][0]);
					_battleparam[i][0] = null;
				}
				if( _battleparam[i][1] != null ){
					Destroy(_battleparam[i][1]);
					_battleparam[i][1] = null;
				}
			}
			_battleparam[i] = null;
			if( _battlecountup[i] != null ){
				if( _battlecountup[i][0] != null ){
					Destroy(_battlecountup[i][0]);
					_battlecountup[i][0] = null;
				}
				if( _battlecountup[i][1] != null ){
					Destroy(_battlecountup[i][1]);
					_battlecountup[i][1] = null;
				}
			}
			_battlecountup[i] = null;
		}
	}

	private bool _isDebugMode;
	/// <summary>
	/// The battle state, one of the STATSU_/STATUS_ values.
	/// </summary>
	private int _status = STATSU_NONE;
	private int _gachanum;

	// play演出に完了（タイムアウト||タップでとばす）に呼ばれます

	private void OnFinish( string result="" ){
		if( _opening != null ){
			_opening.Release();
			_opening = null;
		}
		if( _player != null ){
			_player.Release();
			_player = null;
		}
		if( _result != null ){
			_result.Release();
			_result = null;
		}
		ReleaseCounter();
		switch( _type )
		{
		case TYPE.MERGE_JOB:
		case TYPE.MERGE_EQUIP:
		case TYPE.GACHA:
			break;
		default:
			vhs_Controller.root.mapController.SetBgActvie(false);
			break;
		}

		_isClose = true;

		if( _isDebugMode && vhs_DataEventPlayer.root._debugListener != null ){
			StartCoroutine( SetDebugResult() );
		}else{
			StartCoroutine( SetEventResult() );
		}
	}

	private IEnumerator SetDebugResult(){
		yield return null;
		vhs_DataEventPlayer.root._debugListener( "complete" );
	}

	/// <summary>
	/// Waits a frame, unloads unused assets and runs garbage collection, then opens the dialog or
	/// screen for the type and deactivates this screen.
	/// </summary>
	private IEnumerator SetEventResult(){
		yield return null;
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		yield return null;
		switch( _type )
		{
		case TYPE.ARBEIT:						// 12	バイト演出再生
			vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_ARBEIT_RESULT, null );
			break;
		case TYPE.RECREATION:					// 13	レクリエーション演出再生
			vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_RECREATION_RESULT, null );
			break;
		case TYPE.BATTLE:						// 13	バトル演出再生
			vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_BATTLE_RESULT, null );
			break;
		case TYPE.BATTLE_EVENT:					// 13	バトル演出再生
			vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_BATTLE_OFFICIAL_SCORE_RESULT, null );
			break;
		case TYPE.MERGE_JOB:					// 14-2	ワザ継承
			vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_MERGE_JOB_RESULT, null );
			break;
		case TYPE.MERGE_EQUIP:					// 14-1	精錬
			vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_MERGE_EQUIP_RESULT, null );
			break;
		case TYPE.GACHA:						// 04	ガチャ演出
			vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_GACHA_RESULT );
			break;
		}
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Handles only "Button_Skip", and what a press does depends on the type and on _skipstatus.
	/// </summary>
	public void ButtonClicked(string btnname)
	{
		switch(btnname)
		{
		case "Button_Skip":
			switch( _type ){
			case TYPE.BATTLE:
			case TYPE.BATTLE_EVENT:
				if( _status == STATUS_LOADING )
					break;

				switch( _skipstatus ){
				case SKIP_TO_NEXTBATTLE:
					//チュートリアルなら飛ばせない
					if( _type == TYPE.BATTLE && vhs_Controller.root.tutorialController.GetPhase() <= 25 ){
						break;
					}
					if( _type == TYPE.BATTLE_EVENT && vhs_Controller.root.tutorialController.GetPhase() < 9999 ){
						break;
					}
					_status = STATUS_LOADING;
					if( _opening != null ){
						_opening.Release();
						_opening = null;
					}
					// StopCoroutine by name stops only coroutines that were started by name, which
					// is why PlayAbility and BattleWait are started with strings. The final result
					// of the round is then written directly before moving on.
					StopCoroutine("PlayAbility");
					StopCoroutine("BattleWait");
					SetBattleResult(_battlecounter);
					CheckNextBattle();
					break;
				case SKIP_TO_PAUSE:
					//チュートリアルなら飛ばせない
					if( _type == TYPE.BATTLE && vhs_Controller.root.tutorialController.GetPhase() <= 25 ){
						break;
					}
					if( _type == TYPE.BATTLE_EVENT && vhs_Controller.root.tutorialController.GetPhase() < 9999 ){
						break;
					}
					_skipstatus = SKIP_TO_END;
					_status = STATSU_PAUSE;
					// The main and result players both receive pause labels, for example
					// "_pause_result_win" and "_pause_play".
					PlayBattle("_pause_result"+_playlabel);
					PlayArbeitResult("_pause");
					break;
				case SKIP_TO_END:
					_skipstatus = SKIP_NONE;
					_status = STATSU_FINISH;
					PlayBattle("_end_result"+_playlabel);
					PlayArbeitResult("_end");
					break;
				}
				break;
			// In ARBEIT the first press pauses both players and the second plays their end labels.
			case TYPE.ARBEIT:
				switch( _skipstatus ){
				case SKIP_TO_PAUSE:
					_skipstatus = SKIP_TO_END;
					PlayArbeit("_pause");
					PlayArbeitResult("_pause");
					break;
				case SKIP_TO_END:
					_skipstatus = SKIP_NONE;
					PlayArbeit("_end");
					PlayArbeitResult("_end");
					break;
				}
				break;
			case TYPE.MERGE_JOB:
			case TYPE.MERGE_EQUIP:
				switch( _skipstatus ){
				case SKIP_TO_PAUSE:
					_skipstatus = SKIP_TO_END;
					PlayMerge("_pause");
					break;
				}
				break;
			// The first tap starts the intro, and later presses pause and then end. A single draw
			// uses labels without an index, while 10 draws use, for example, "_pause_play_9".
			case TYPE.GACHA:
				switch( _skipstatus )
				{
				case SKIP_TAP:
					_skipstatus = SKIP_INTRO;
					PlayGacha( "_intro" );
					break;
				case SKIP_INTRO:
					break;
				case SKIP_TO_PAUSE:
					_skipstatus = SKIP_TO_END;
					if( _gachanum > 1 ){
						PlayGacha( "_pause_play_"+(_gachanum-1) );
					}else{
						PlayGacha( "_pause_play" );
					}
					break;
				case SKIP_TO_END:
					_skipstatus = SKIP_NONE;
					if( _gachanum > 1 ){
						PlayGacha( "_end_play_"+(_gachanum-1) );
					}else{
						PlayGacha( "_end_play" );
					}
					break;
				case SKIP_NONE:
					break;
				}
				break;
			}
			break;
		}
	}
}
