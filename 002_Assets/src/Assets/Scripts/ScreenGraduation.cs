/*
 * Drives the graduation sequence as a numbered state machine over _status. CreateScreen resets the
 * view and count-up arrays, then chains network callbacks (final job, selectable characters,
 * event-player load) that end in OnPostLoad, and OnFinishScreen starts at STATUS_ADVENTURE_1.
 * UpdateStep acts on the current state, and most states finish through a callback into OnNextStep,
 * which adds one to _status, so the constant values set the order; some states wait for
 * ButtonClicked instead. From the new-game dialog on, OnSelectDialog and OnFinishGraduation set
 * _status directly, show each new student, then report graduation and change screen.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class vhs_ScreenGraduation : vhs_ScreenBase
{
	/// <summary>
	/// OnNextStep steps these values with _status++, so renumbering a constant changes which step
	/// follows which; states with no action in UpdateStep, such as STATUS_FINISH_STATUS or
	/// STATUS_STOP_JOBMAP, wait for ButtonClicked to advance.
	/// </summary>
	private const int STATUS_NONE = 0;
	// 過去話冒頭
	private const int STATUS_ADVENTURE_1 = 1;
	private const int STATUS_PLAY_STATUS = 2;
	// カウントアップ
	private const int STATUS_COUNTUP_STATUS = 3;
	private const int STATUS_FINISH_STATUS = 4;
	private const int STATUS_PLAY_PRINCESS_STOP = 5;
	// 過去話派生後半
	private const int STATUS_ADVENTURE_2 = 6;
	private const int STATUS_PLAY_PRINCESS = 97;
	private const int STATUS_PLAY_DECIDE_STOP = 98;
	private const int STATUS_ADVENTURE_3 = 99;
	// 最終章を再生
	private const int STATUS_PLAY_DECIDE_PLAY = 7;
	// 最終章を停止
	private const int STATUS_STOP_DECIDE_PLAY = 8;
	// 確定値起動
	private const int STATUS_PLAY_DECIDE_FONT = 9;
	// 確定値カウントアップ
	private const int STATUS_COUNTUP_DECIDE_FONT = 10;
	// 確定値を停止
	private const int STATUS_STOP_DECIDE_FONT = 11;
	// 最終章スキット
	private const int STATUS_PLAY_SCENARIO = 12;
	// 最終章停止
	private const int STATUS_STOP_SCENARIO = 13;
	// 最終章スキット終了
	private const int STATUS_FINISH_SCENARIO = 14;
	private const int STATUS_ADVENTURE_4 = 15;
	// 卒業（演出）
	private const int STATUS_PLAY_GRADUATION_BG = 16;
	// 卒業（演出）
	private const int STATUS_PLAY_GRADUATION_SEASON = 17;
	// 卒業（演出）
	private const int STATUS_PLAY_GRADUATION_NAME = 18;
	// 卒業（演出）
	private const int STATUS_PLAY_GRADUATION_PAUSE = 19;
	private const int STATUS_PLAY_BLACKOUT = 20;
	// 暗転
	private const int STATUS_STOP_BLACKOUT = 21;
	private const int STATUS_PLAY_JOBMAP = 22;
	// 卒業（演出）
	private const int STATUS_STOP_JOBMAP = 23;
	private const int STATUS_ADVENTURE_5 = 24; // 姫卒業講評
	private const int STATUS_NEW_GAME_DIALOG = 25;
	private const int STATUS_NEW_STUDENT_DIALOG = 26;
	private const int STATUS_EVENT_NEW_STUDENT = 27;
	private const int STATUS_NEW_GAME_START = 28;
	private const int STATUS_PLAY_NEW_TURN = 29;

	/// <summary>
	/// Nine values are shown and counted: indices 0 to 4 come from the base parameters and 5 to 8
	/// from the four extra getters in CreateScreen; _paramnums must hold at least this many objects
	/// because CountUp and OnCountUp index up to it.
	/// </summary>
	private const int MAX_VIEW_PARAM_NUM = 9;

	public GameObject _bggo;
	public GameObject _labelgo;
	public GameObject _labelname;
	public GameObject _labelgraduation;
	public GameObject _labelbg;
	public GameObject _parambg;
	public GameObject _params;
	public GameObject[] _paramnums;
	public GameObject _charactergo;
	public GameObject _mapPrefab;

	public GameObject _buttonskip;
	public GameObject _buttonnext;

	public GameObject _positiongo;

	/// <summary>
	/// Built in OnLoadAdventure; UpdateStep plays its named tracks such as "_status" and
	/// "_scenario", and DeletePlayer releases it.
	/// </summary>
	private vhs_EventPlayer _player = null;

	private vhs_Number[] _numbers = null;

	private GameObject _jobmap = null;

	private vhs_TypewriterEffect _typewriter = null;

	private bool _isClose = false;

	private int _status = STATUS_NONE;
	/// <summary>
	/// Index of the value now counting; CountUp starts at it and the tween callback in OnCountUp
	/// advances it.
	/// </summary>
	private int _countidx = 0;
	private int[] _paramvalue = null;
	/// <summary>
	/// Start values for each count: zero for the first count-up, then copied from the old targets
	/// by SetJobParam for the second.
	/// </summary>
	private int[] _valueS = null;
	/// <summary>
	/// Target values; SetJobParam adds the job bonuses to them, so afterwards they hold the final
	/// numbers.
	/// </summary>
	private int[] _valueT = null;
	private vhs_Counter _counter = null;

	/// <summary>
	/// Stays null unless the server returns a non-empty list, in which case OnSelectDialog skips
	/// the new-student steps; _newstudentsindex points at the next student to show.
	/// </summary>
	private int[] _newstudents = null;
	private int _newstudentsindex = 0;

	/// <summary>
	/// Set by a button press during a count-up; the value now counting still finishes, then the
	/// next CountUp call fills every remaining value at once.
	/// </summary>
	private bool _skipcounter = false;

	private staticdata.character _characterdata;
	private staticdata.job _jobdata;
	private staticdata.jobendtext _endingdata;

	public override void CreateScreen(){

		_status = STATUS_NONE;
		_numbers = new vhs_Number[_paramnums.Length];
		for (int i = 0; i < _paramnums.Length; i++) {
			_numbers [i] = _paramnums [i].GetComponent<vhs_Number> ();
		}

		_labelgo.SetActive(false);
		_labelbg.SetActive(false);
		_parambg.SetActive(false);
		_params.SetActive(false);

		_charactergo.SetActive(false);
		_buttonnext.SetActive (false);

		string musume_unique = vhs_DataPool.root.GetMusume ().musume_unique;

		// param must have at least five entries; the four extra values come from separate getters
		// below.
		int[] param = vhs_DataPool.root.GetMusumeBaseParams(musume_unique);
		_valueS = new int[MAX_VIEW_PARAM_NUM];
		_valueT = new int[MAX_VIEW_PARAM_NUM];
		// Every start is zero, so the first count-up shows each value rising from 0 to its stored
		// number.
		for (int i = 0; i < 5; i++) {
			_valueS [i] = 0;
			_valueT [i] = param [i];
		}
		_valueS [5] = 0;
        _valueT[5] = vhs_DataPool.root.GetMusumeLight();
        _valueS[6] = 0;
        _valueT[6] = vhs_DataPool.root.GetMusumeDark();
        _valueS[7] = 0;
        _valueT[7] = vhs_DataPool.root.GetMusumeOtenba();
        _valueS[8] = 0;
        _valueT[8] = vhs_DataPool.root.GetMusumeOshitoyaka();


		// The mask stays on through the whole callback chain and is cleared in OnPostLoad.
		vhs_Controller.root.networkController.SetNetworkMask (true);
		vhs_Controller.root.networkController.FinalMusumeJob (OnFinalMusumeJob);
	}

	private void OnFinalMusumeJob( string result ) {
		// On a network error the base setup still runs with RetryScreen passed as the retry
		// handler, and nothing further is prepared.
		if (CheckNetworkError (result, RetryScreen)) {
			base.CreateScreen ();
			return;
		}

		int jobid = 0;
		// A missing job result and an ID of 0 both count as no job; base setup then runs without
		// labels, player or new students.
		if (DATAPOOL.root.musume_jobdiag != null && DATAPOOL.root.musume_jobdiag.ID != 0) {
			jobid = DATAPOOL.root.musume_jobdiag.ID;
		}
		if( jobid == 0 ) {
			Debug.Log( "vhs_ScreenGraduation.OnFinalMusumeJob( jobid == null )" );
			base.CreateScreen();
			return;
		}

		_jobdata = DATAPOOL.root.musume_jobdiag;
		// Character data is looked up by the base ID and the ending by the job's ending text ID;
		// either one missing stops setup the same way.
		_characterdata = vhs_DataPool.root.GetCharacterDataFromID (vhs_DataPool.root.GetMusumeBaseID ());
		if (_characterdata == null) {
			Debug.Log( "vhs_ScreenGraduation.OnFinalMusumeJob( Character Data == null )" );
			base.CreateScreen();
			return;
		}
		_endingdata = vhs_DataPool.root.GetJobEndingFromID (_jobdata.jobend_textid);
		if (_endingdata == null) {
			Debug.Log( "vhs_ScreenGraduation.OnFinalMusumeJob( Ending Data == null )" );
			base.CreateScreen();
			return;
		}

		// Records the job and character ID on the job tree classes before the map prefab is
		// instantiated in STATUS_PLAY_JOBMAP.
		vhs_MapJobTree.SetGraduationJob(_jobdata.ID);
		vhs_ScreenJobTree.SetCharaID (vhs_DataPool.root.GetMusumeBaseID ());


		// _labelgo is shown only in STATUS_PLAY_SCENARIO; the name and season labels are typed out
		// later in the graduation states.
		string jobdesc = _endingdata.jobend_text;
		jobdesc = vhs_DataAdventure.root.ReplaceText( jobdesc );
		_labelgo.GetComponent< UILabel >().text = jobdesc;

		_labelname.GetComponent< UILabel >().text = vhs_TextFunction.GetGraduationName( vhs_DataPool.root.GetMusumeName() );
		_labelgraduation.GetComponent< UILabel >().text = vhs_TextFunction.GetGraduationSeason( DATAPOOL.root.userdata.rank );

		vhs_Controller.root.networkController.GetSelectableCharacter( OnGetSelectableCharacter );
	}

	private void OnGetSelectableCharacter( string result ) {
		if (CheckNetworkError (result, RetryScreen)) {
			base.CreateScreen ();
			return;
		}

		if (DATAPOOL.root.userdata.new_selection != null && DATAPOOL.root.userdata.new_selection.character != null && DATAPOOL.root.userdata.new_selection.character.Length > 0) {
			_newstudents = DATAPOOL.root.userdata.new_selection.character;
			_newstudentsindex = 0;
		}

		OnLoadAdventure ();

	}

	/// <summary>
	/// Swaps three placeholder image names for the character's stand graphic, the ending graphic
	/// prefixed "st_", and the job title, e.g. job_type 3 gives "cc_end_job_3", then loads
	/// adventure cc40046 under _positiongo.
	/// </summary>
	private void OnLoadAdventure( string result = "" ) {
		_player = new vhs_EventPlayer();
		string stand = _characterdata.stand_graid[0];
		string jobend = "st_" + _endingdata.jobend_gra;
		string jobtitle = "cc_end_job_" + _jobdata.job_type.ToString();
		string adventureid = "cc40046";
		_player.SetReplaceImage("s_text_job_girl", stand);
		_player.SetReplaceImage("s_text_job_job", jobend);
		_player.SetReplaceImage("text_job_name", jobtitle);
		Debug.Log ("joblabelimage:" + jobtitle);
		_player.Initialize(_positiongo, adventureid, OnPostLoad );
	}

	/// <summary>
	/// Runs once the player has loaded: hides its container until STATUS_PLAY_STATUS shows it,
	/// clears the network mask and finishes base setup.
	/// </summary>
	private void OnPostLoad( string result ) {
		_positiongo.SetActive(false);
		vhs_Controller.root.networkController.SetNetworkMask (false);
		base.CreateScreen();
	}

	public override void OnFinishScreen()
	{
		_status = STATUS_ADVENTURE_1;
		UpdateStep ();
	}

	/// <summary>
	/// Shared completion callback: most dialogs, player tracks, tweens and counters that end a
	/// state call this to move to the numerically next state.
	/// </summary>
	private void OnNextStep( string result = "" ) {
		_status ++;
		UpdateStep ();
	}

	private void UpdateStep( string result = "" ) {
		switch (_status) {
		case STATUS_ADVENTURE_1:
			PlayAdventure( STATUS_ADVENTURE_1 );
			break;
		case STATUS_PLAY_STATUS:
			// Fades the background out, shows the parameter panel and plays the "_status" track,
			// whose end starts the count-up.
			TweenAlpha.Begin (_bggo, 0.2f, 0.0f);
			_parambg.SetActive(true);
			_params.SetActive(true);
			_player.Play(OnNextStep, "_status");
			_positiongo.SetActive(true);
			break;
		case STATUS_COUNTUP_STATUS:
			// First count-up: each of the nine values rises from its start to its target, one at a
			// time.
			_countidx = 0;
			_skipcounter = false;
			CountUp();
			break;
		case STATUS_FINISH_STATUS:
			break;
		case STATUS_PLAY_PRINCESS_STOP:
			_parambg.SetActive(false);
			_params.SetActive(false);
			_player.Play(OnNextStep, "_princess_stop");
			break;
		case STATUS_ADVENTURE_2:
			PlayAdventure( STATUS_ADVENTURE_2 );
			break;

		case STATUS_PLAY_PRINCESS:
			_player.Play(OnNextStep, "_princess_play");
			break;

		case STATUS_PLAY_DECIDE_STOP:
			_player.Play(OnNextStep, "_decide_stop");
			break;

		case STATUS_ADVENTURE_3:
			PlayAdventure( STATUS_ADVENTURE_3 );
			break;

		case STATUS_PLAY_DECIDE_PLAY:
			_player.Play(OnNextStep, "_decide_play");
			break;
		
		case STATUS_STOP_DECIDE_PLAY:
			break;
		
		case STATUS_PLAY_DECIDE_FONT:
			// Resets alpha to 0 instantly, then fades it to 1 over 0.5, so the panel fades in each
			// time this state runs.
			_parambg.SetActive(true);
			TweenAlpha.Begin( _parambg, 0.0f, 0.0f );
			TweenAlpha.Begin( _parambg, 0.5f, 1.0f );
			_player.Play(OnNextStep, "_decide_font");
			break;

		case STATUS_COUNTUP_DECIDE_FONT:
			// Second count-up: SetJobParam moves the old targets into the starts and adds the job
			// bonuses to the targets, so the values the job raises count up and are drawn blue.
			_params.SetActive(true);
			SetJobParam();
			_countidx = 0;
			_skipcounter = false;
			CountUp();
			break;
		
		case STATUS_STOP_DECIDE_FONT:
			break;
		
		case STATUS_PLAY_SCENARIO:
			vhs_Controller.root.soundController.PlayBGM(vhs_DataBGM.BGM_ENDING);
			_parambg.SetActive(false);
			_params.SetActive(false);
			_labelgo.SetActive(true);
			// Places the ending text 800 units below and scrolls it to 0 over 10; ButtonClicked in
			// STATUS_STOP_SCENARIO reads the y position to tell whether the scroll has ended.
			TweenPosition.Begin( _labelgo, 0.0f, new Vector3(0.0f, -800.0f, 0.0f ) );
			TweenPosition.Begin( _labelgo, 10.0f, new Vector3(0.0f, 0.0f, 0.0f ) );
			_player.Play(OnNextStep, "_scenario");
			break;

		case STATUS_FINISH_SCENARIO:
			// Fades the ending text out over 1.0 and advances only when that tween finishes.
			TweenAlpha ta = TweenAlpha.Begin( _labelgo, 1.0f, 0.0f );
			ta.onFinished = delegate( UITweener t ) {
				OnNextStep();
			};
			break;

		case STATUS_ADVENTURE_4:
			_labelgo.SetActive(false);
			PlayAdventure ( STATUS_ADVENTURE_4 );
			break;

		case STATUS_PLAY_GRADUATION_BG:
			_player.Play(OnNextStep, "_graduation");
			break;

		case STATUS_PLAY_GRADUATION_SEASON:
			_labelgraduation.SetActive(true);
			// Adds a new typewriter each time; its listener advances once the text is typed at 10
			// characters per second after a 1.0 delay.
			_typewriter = _labelgraduation.AddComponent< vhs_TypewriterEffect >();
			_typewriter.startDelay = 1.0f;
			_typewriter.charsPerSecond = 10;
			_typewriter.SetMessage( _labelgraduation.GetComponent< UILabel >().text );
			_typewriter.SetListener( OnNextStep );
			break;

		case STATUS_PLAY_GRADUATION_NAME:
			_labelname.SetActive(true);
			_typewriter = _labelname.AddComponent< vhs_TypewriterEffect >();
			_typewriter.startDelay = 1.0f;
			_typewriter.charsPerSecond = 10;
			_typewriter.SetMessage( _labelname.GetComponent< UILabel >().text );
			_typewriter.SetListener( OnNextStep );
			break;

		case STATUS_PLAY_BLACKOUT:
			// Clears the skip flag and fades the black backdrop from 0 to 1 over 1.0 while both
			// labels fade out; the backdrop tween's end advances to the player release.
			_skipcounter = false;
			_labelbg.SetActive(true);
			TweenAlpha.Begin( _labelbg, 0.0f, 0.0f );
			TweenAlpha.Begin( _labelgraduation, 1.0f, 0.0f );
			TweenAlpha.Begin( _labelname, 1.0f, 0.0f );
			TweenAlpha blackoutBegin = TweenAlpha.Begin( _labelbg, 1.0f, 1.0f );
			blackoutBegin.onFinished = delegate(UITweener t)
			{
				OnNextStep();
			};
			break;

		case STATUS_STOP_BLACKOUT:
			// The coroutine spreads the release, unload and hiding over frames before advancing.
			StartCoroutine( DeletePlayer() );
			break;

		case STATUS_PLAY_JOBMAP:
			// 卒業演出後常駐マップ
			_jobmap = (GameObject)GameObject.Instantiate( _mapPrefab );
			_jobmap.name = "JOB_MAP";
			
			GameObject panelMask = GameObject.Find( "/JOB_MAP/Camera/Anchor/Panel_Mask" ).gameObject;
			panelMask.SetActive( false );

			// Fading the backdrop out reveals the map; the next state waits for a button.
			TweenAlpha jobblackout = TweenAlpha.Begin( _labelbg, 1.0f, 0.0f );
			jobblackout.onFinished = delegate(UITweener t)
			{
				OnNextStep();
			};
			break;

		case STATUS_ADVENTURE_5:
			PlayAdventure( STATUS_ADVENTURE_5 );
			break;

		case STATUS_NEW_GAME_DIALOG:
			vhs_Controller.root.soundController.PlayBGM(vhs_DataBGM.BGM_TOWN);
			_buttonnext.SetActive (false);
			_buttonskip.SetActive(true);
			// The job map lives only from STATUS_PLAY_JOBMAP until this dialog.
			GameObject.Destroy( _jobmap );
			_jobmap = null;
			// The shown amount is capped at 5000: with 12000 the $MONEY$ text becomes
			// AddComma(5000).
			int money = vhs_DataPool.root.GetMoney();
			if( money > 5000 ) {
				money = 5000;
			}
			vhs_DataDialogCommon.ReplaceTable[] replace = new vhs_DataDialogCommon.ReplaceTable[] {
				new vhs_DataDialogCommon.ReplaceTable("$MONEY$", vhs_TextFunction.AddComma(money))
			};
			vhs_DataDialogCommon.SetCommonParam( vhs_DataDialogCommon.COMMON_ID.GRADUATION_NEW_GAME, replace );
			vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON, OnSelectDialog );
			break;

        case STATUS_NEW_STUDENT_DIALOG:
			vhs_DataDialogCommon.SetCommonParam( vhs_DataDialogCommon.COMMON_ID.GRADUATION_NEW_STUDENT, null );
			vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON, OnSelectDialog );
			break;

		case STATUS_EVENT_NEW_STUDENT:
			_bggo.SetActive(false);
			_labelgo.SetActive(false);
			_labelname.SetActive(false);
			_labelgraduation.SetActive(false);
			_labelbg.SetActive(false);
			_parambg.SetActive(false);
			_params.SetActive(false);
			_charactergo.SetActive(true);
			_buttonnext.SetActive (false);
			// _newstudents is set here because both paths into this state check it; the index is
			// advanced before the dialog opens, so OnFinishGraduation sees the next student.
			int id = _newstudents[_newstudentsindex];
			staticdata.character character = vhs_DataPool.root.GetCharacterDataFromID( id );
			// A student with no character data is skipped, and OnFinishGraduation either shows the
			// next one or finishes.
			if( character == null ) {
				_newstudentsindex++;
				OnFinishGraduation();
				break;
			}
			vhs_DataCommon.root.makingmusumeid = id;
			_newstudentsindex++;
			_charactergo.GetComponent< UITexture >().mainTexture = VGDownloader.DownloadManager.GetTextureLoader().DynamicInvoke(character.stand_graid[0], string.Empty) as Texture;
			_charactergo.GetComponent< UITexture >().MakePixelPerfect();
			// The portrait starts fully black; OnChangeStudentColor fades it to white when the
			// event player calls its listener.
			TweenColor.Begin( _charactergo, 0.0f, new Color32( 0, 0, 0, 255 ) );
			vhs_EventController.root.SetEventPlayerListener( OnChangeStudentColor );
			vhs_DataEventPlayer.root._eventtype = vhs_DialogEventPlayer.DEPTYPE.NEWSTUDENT;
			// Closing the event dialog calls OnFinishGraduation, which loops back here while
			// students remain.
			vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_EVENT_PLAYER, OnFinishGraduation );
			break;

		default:
			break;
		}
	}

	/// <summary>
	/// Both buttons act the same and only in states that wait for input; during a count-up they set
	/// the skip flag instead of advancing, and in unlisted states they do nothing.
	/// </summary>
	public void ButtonClicked( string btnname ) {
		switch (btnname) {
		case "Button_Skip":
		case "Button_Next":
			switch (_status) {
			case STATUS_COUNTUP_STATUS:
				_skipcounter = true;
				break;
			case STATUS_FINISH_STATUS:
				OnNextStep();
				break;
			case STATUS_STOP_DECIDE_PLAY:
				OnNextStep();
				break;
			case STATUS_COUNTUP_DECIDE_FONT:
				_skipcounter = true;
				break;
			case STATUS_STOP_DECIDE_FONT:
				OnNextStep();
				break;
			case STATUS_STOP_SCENARIO:
				// A press while the text still scrolls (y below 0) snaps it to 0; a later press
				// advances.
				if( _labelgo.transform.localPosition.y < 0.0f ) {
					TweenPosition.Begin( _labelgo, 0.0f, new Vector3(0.0f, 0.0f, 0.0f ) );
				} else {
					OnNextStep();
				}
				break;
			case STATUS_PLAY_GRADUATION_PAUSE:
				OnNextStep();
				break;
			case STATUS_STOP_JOBMAP :
				OnNextStep ();
				break ;
			}
			break;
		default:
			break;
		}
	}

	private void OnChangeStudentColor(string result) {
		TweenColor.Begin( _charactergo, 0.5f, new Color32( 255, 255, 255, 255 ) );
	}

	/// <summary>
	/// In tutorial phase 9, adventures 1, 2 and 5 use tutorial scripts 1022, 1023 and 1024 from the
	/// data pool without a network call; adventures 3 and 4 fall through to the normal path.
	/// </summary>
	private void PlayAdventure( int status ) {
		if (CheckTutorial ()) {
			switch (status) {
			case STATUS_ADVENTURE_1:
				vhs_DataAdventure.root.SetAdventureData (vhs_DataPool.root.GetTutorialAdventure (1022));
				vhs_Controller.root.dialogController.SetDialog (vhs_DialogController.DIALOG_ID.DIALOG_ADVENTURE, OnNextStep);
				return;
			case STATUS_ADVENTURE_2:
				vhs_DataAdventure.root.SetAdventureData (vhs_DataPool.root.GetTutorialAdventure (1023));
				vhs_Controller.root.dialogController.SetDialog (vhs_DialogController.DIALOG_ID.DIALOG_ADVENTURE, OnNextStep);
				return;
			case STATUS_ADVENTURE_5:
				vhs_DataAdventure.root.SetAdventureData (vhs_DataPool.root.GetTutorialAdventure (1024));
				vhs_Controller.root.dialogController.SetDialog (vhs_DialogController.DIALOG_ID.DIALOG_ADVENTURE, OnNextStep);
				return;
			}
		}
		// IDs 8001 and 8002 serve the first two adventures, the job's before and after talk serve
		// 3 and 4, and 5 loads hints instead; both requests end in OnDownloadAdventure.
		int eventid = 0;
		switch (status) {
		case STATUS_ADVENTURE_1:
			eventid = 8001;
			break;
		case STATUS_ADVENTURE_2:
			eventid = 8002;
			break;
		case STATUS_ADVENTURE_3:
			eventid = _jobdata.talkbefore;
			break;
		case STATUS_ADVENTURE_4:
			eventid = _jobdata.talkafter;
			break;
		case STATUS_ADVENTURE_5:
			vhs_Controller.root.networkController.GetHint (OnDownloadAdventure);
			return;
		}
		vhs_Controller.root.networkController.GetAdventure( eventid, OnDownloadAdventure );
	}

	/// <summary>
	/// Shows whatever adventure the data pool now holds; closing it advances the state.
	/// </summary>
	private void OnDownloadAdventure( string result ) {
		vhs_DataAdventure.root.SetAdventureData( vhs_DataPool.root.GetAdventure() );
		vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_ADVENTURE, OnNextStep );
	}

	/// <summary>
	/// Handles one value per call: either fills all remaining values at their targets and advances,
	/// or starts a counter from _valueS to _valueT at _countidx over 0.3 and pops that number to
	/// 1.6 scale.
	/// </summary>
	private void CountUp() {
		bool tentative = _status == STATUS_COUNTUP_DECIDE_FONT ? true : false;
		if (_skipcounter) {
			for (int i = _countidx; i < MAX_VIEW_PARAM_NUM; i++) {
				vhs_Number.NumberColor color = vhs_Number.NumberColor.WHITE;
				// Blue marks a value the job raised, and only in the second count-up.
				if( tentative == true && _valueS[i] < _valueT[i] ) {
					color = vhs_Number.NumberColor.BLUE;
				}
				_numbers[i].UpdateNumber (_valueT [i].ToString (), color);
			}
			OnNextStep ();
		} else {
			// A new counter component is added per value; OnCountUp destroys it once the target is
			// reached.
			_counter = this.gameObject.AddComponent<vhs_Counter> ();
			_counter.SetCounter ((float)_valueS [_countidx], (float)_valueT [_countidx], 0.3f, OnCountUp);
			TweenScale.Begin (_paramnums [_countidx], 0.0f, new Vector3 (1.6f, 1.6f, 1.0f));
		}
	}

	/// <summary>
	/// Receives each counter value; the step ends only when the value equals the target exactly,
	/// then plays sound effect 8, removes the counter and shrinks the number back over 0.1 before
	/// going to the next index or the next state.
	/// </summary>
	private void OnCountUp( double value ) {
		bool tentative = _status == STATUS_COUNTUP_DECIDE_FONT ? true : false;
		vhs_Number.NumberColor color = vhs_Number.NumberColor.WHITE;
		if (tentative == true && _valueS [_countidx] < value) {
			color = vhs_Number.NumberColor.BLUE;
		}

		// Truncated for display, so 57.8 shows as 57.
		int iValue = (int)value;
		_numbers[_countidx].UpdateNumber( iValue.ToString(), color );
		if (value == _valueT [_countidx]) {
			vhs_Controller.root.soundController.PlaySE( 8 );
			if( _counter != null ) {
				Destroy( _counter );
				_counter = null;
			}
			TweenScale ts = TweenScale.Begin( _paramnums[_countidx], 0.1f, new Vector3(1.0f, 1.0f, 1.0f ) );
			ts.method = UITweener.Method.EaseOut;
			ts.onFinished = delegate( UITweener t ) {
				_countidx ++;
				if( _countidx < MAX_VIEW_PARAM_NUM ) {
					CountUp();
				} else {
					OnNextStep();
				}
			};
		}
	}

	private void SetJobParam() {
		_valueS [0] = _valueT [0];
		_valueS [1] = _valueT [1];
		_valueS [2] = _valueT [2];
		_valueS [3] = _valueT [3];
		_valueS [4] = _valueT [4];
		_valueS [5] = _valueT [5];
        _valueS[6] = _valueT[6];
        _valueS[7] = _valueT[7];
        _valueS[8] = _valueT[8];
		// Each add entry names a value by a 1-based index and an amount, and param 0 is skipped:
		// param 3 with num 20 raises _valueT[2] by 20, entries for the same param add up, and
		// param must lie in 1 to 9.
		int adnum = _jobdata.add.Length;
		for (int i = 0; i < adnum; i ++) {
			if(_jobdata.add[i].param == 0) {
				continue;
			}
			int j = _jobdata.add[i].param - 1;
			_valueT[j] = _valueT[j] + _jobdata.add[i].num;
		}
	}

	/// <summary>
	/// Releases the player, waits a frame, unloads unused assets and collects garbage, hides the
	/// sequence UI, swaps the skip button for next, waits another frame and advances to the job
	/// map.
	/// </summary>
	private IEnumerator DeletePlayer() {
		if (_player != null) {
			_player.Release ();
			_player = null;
			yield return null;
		}
		Resources.UnloadUnusedAssets();
		System.GC.Collect();

		_bggo.SetActive(false);
		_params.SetActive(false);
		_parambg.SetActive(false);
		_positiongo.SetActive(false);
		_buttonnext.SetActive (true);
        _buttonskip.SetActive(false);
        _labelname.SetActive(false);
		_labelgraduation.SetActive(false);
		yield return null;
		OnNextStep();
	}

	/// <summary>
	/// Called by both common dialogs and by PlayNewTurn; it branches on _status and sets _status
	/// itself instead of using OnNextStep.
	/// </summary>
	public void OnSelectDialog( string btnname ) {
		switch (_status) {
		case STATUS_NEW_GAME_DIALOG:
			vhs_Controller.root.dialogController.ReleaseDialog (vhs_DialogController.DIALOG_ID.DIALOG_COMMON);
			// _status changes before PlayNewTurn so that its callback into this method takes the
			// next branch.
			_status = STATUS_PLAY_NEW_TURN;
			vhs_EventController.root.PlayNewTurn (OnSelectDialog);
			break;
		case STATUS_PLAY_NEW_TURN:
			// With new students the new-student dialog follows; without them graduation finishes
			// at once.
			if (_newstudents != null) {
				_status = STATUS_NEW_STUDENT_DIALOG;
				UpdateStep ();
				return;
			}
			vhs_Controller.root.dialogController.ReleaseDialog (vhs_DialogController.DIALOG_ID.DIALOG_COMMON);
			
			//新学生がいない場合は卒業できてるかどうか判定
			OnFinishGraduation ();
			break;
		case STATUS_NEW_STUDENT_DIALOG:
			vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON );
			_status = STATUS_EVENT_NEW_STUDENT;
			UpdateStep ();
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Loops the new-student event while _newstudentsindex is below the list length; after the last
	/// student, or with none, it sends MusumeGraduation.
	/// </summary>
	public void OnFinishGraduation( string result = "" ) {
		if (_newstudents != null && _newstudents.Length > _newstudentsindex) {
			_status = STATUS_EVENT_NEW_STUDENT;
			UpdateStep();
			return;
		}
		vhs_Controller.root.networkController.MusumeGraduation( OnMusumeGraduation );
	}

	/// <summary>
	/// Flags mission, collection and selection data for refresh, then continues the tutorial in
	/// phase 9, opens character select at rank 3 or above, or otherwise sets selectcharacter and
	/// opens the downloading screen.
	/// </summary>
	public void OnMusumeGraduation( string result ) {
		vhs_DataCommon.root.updateMission = true;
		vhs_DataCommon.root.updateCollection = true;
		vhs_DataCommon.root.updateSelectCharacter = true;

		if( vhs_Controller.root.tutorialController.GetPhase() == 9 ) {
			vhs_Controller.root.tutorialController.NextTutorial(string.Empty);
		} else if (DATAPOOL.root.userdata.rank >= 3) {
			vhs_Controller.root.screenController.SetScreen (vhs_ScreenController.SCREEN_ID.SCREEN_CHARA_SELECT);
		} else {
			vhs_DataLogin.selectcharacter = true;
			vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_DOWNLOADING);
		}
	}

	/// <summary>
	/// Phase 9 is the only phase this screen treats as tutorial.
	/// </summary>
	private bool CheckTutorial() {
		if (vhs_Controller.root.tutorialController.GetPhase () == 9) {
			return true;
		}
		return false;
	}
}
