/*
 * Signs the user in, downloads the asset-bundle list chosen by tutorial phase and rank, then
 * downloads static game data before opening the next screen. Each step is a network call whose
 * callback starts the next one: Login, an optional SetUserName, GetJobMusume, DownloadAssetBundle,
 * FinishDownloadAssetBundle, StaticDataDownload and FinishDownloadStaticData. _status tells Update
 * what to poll. In STATUS_ASSETBUNDLE it watches the download manager's counts and errors, and in
 * STATUS_STATICDATA it mirrors the static-data step counter. The static flags in vhs_DataLogin
 * decide whether login and static data run, and each flag is cleared once its step succeeds.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class vhs_ScreenDownloading : vhs_ScreenBase
{
	/// <summary>
	/// Update acts only on STATUS_ASSETBUNDLE and STATUS_STATICDATA. The other values just record
	/// which callback is pending.
	/// </summary>
	const int STATUS_NONE        = -1;
	const int STATUS_CREATEUSER  = 0;
	const int STATUS_LOGIN       = 1;
	const int STATUS_SETUSERNAME = 2;
	const int STATUS_GETJOBMUSUME= 3;
	const int STATUS_ASSETBUNDLE = 4;
	const int STATUS_COMP_ASSETBUNDLE = 5;
	const int STATUS_STATICDATA  = 6;
	const int STATUS_FINISH      = 99;

	public GameObject _progressbar;
	public GameObject _labelgo;
	public GameObject _mask;
	public GameObject _top;
	public GameObject[] _cursors;
	public GameObject _tips;
	public GameObject _tipsbutton;

	/// <summary>
	/// Three download lists of growing scope. DownloadAssetBundle picks one of them.
	/// </summary>
	string ASSETBUNDLE_1ST = "list_01.json";
	string ASSETBUNDLE_2ND = "list_02.json";
	string ASSETBUNDLE_3RD = "list_03.json";

	UISlider _slider;
	UILabel _label;
	int _count;
	int _status = STATUS_NONE;
	EVVELIA.DownloadManager _manager;
	bool _downloadretry = false;

	string[] _tipslist;
	int _tipsidx;

	/// <summary>
	/// The screen FinishDownloadStaticData opens. A login result or the selectcharacter flag can
	/// change it.
	/// </summary>
	vhs_ScreenController.SCREEN_ID _nextscreen = vhs_ScreenController.SCREEN_ID.SCREEN_INITIALIZE;

	public override void CreateScreen()
	{
		// With no uid yet, a fixed debug identity is set and control goes to the debug login
		// screen instead of downloading.
		if ( DATAPOOL.root.uid == null ) {
			base.CreateScreen();

			DATAPOOL.root.uid = "vhs@1";
			DATAPOOL.root.sid = "debug_autosession";

			vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.DEBUG_SCREEN_LOGIN ) ;
			return;
		}
		// The "new" uid only fires user creation without a callback and then carries on. If the
		// login flag is set, Login immediately overwrites _status.
		if("new".Equals (DATAPOOL.root.uid)){
			_status = STATUS_CREATEUSER;
			vhs_Controller.root.networkController.CreateUserData();
		}
		if (vhs_DataLogin.login==true) {
			Login();
			return;
		}
		// The flag is consumed here so the character-select redirect happens once.
		if( vhs_DataLogin.selectcharacter==true ){
			_nextscreen = vhs_ScreenController.SCREEN_ID.SCREEN_CHARA_SELECT;
			vhs_DataLogin.selectcharacter = false;
		}
		DownloadAssetBundle();
	}
		
	void Login()
	{
		Debug.Log("vhs_ScreenDownloading.Login()");
		_status = STATUS_LOGIN;
		vhs_Controller.root.networkController.Login(OnLogin);
	}
	/// <summary>
	/// Login result codes choose the next step. "rc_not_playername" sets a name and logs in again.
	/// The musume codes pick between character select and initialize, then fall through with
	/// "rc_normal" to GetJobMusume. Any other code goes to the network-error check.
	/// </summary>
	void OnLogin(string result)
	{
		Debug.Log("vhs_ScreenDownloading.OnLogin( " + result + " )");
		switch( result ) {
		case "rc_not_playername":
			_status = STATUS_SETUSERNAME;
			vhs_Controller.root.networkController.SetUserName("JKVAMP",OnSetUserName);
			return;
		case "rc_not_musume":
		case "rc_not_musume_name":
			int tutphase = vhs_DataPool.root.GetTutorialPhase();
			if( vhs_DataPool.root.GetTutorialPhase() != vhs_TutorialController.PHASE_MUSUMENAME ) {
				_nextscreen = vhs_ScreenController.SCREEN_ID.SCREEN_CHARA_SELECT;
			}else{
				_nextscreen = vhs_ScreenController.SCREEN_ID.SCREEN_INITIALIZE;
			}
			break;
		case "rc_normal":
			break;
		default:
			// When an error is reported, the screen still opens, because DownloadAssetBundle would
			// normally call base.CreateScreen.
			if( CheckNetworkError( result, RetryScreen ) ) {
				base.CreateScreen();
				return;
			}
			return;
		}
		_status = STATUS_GETJOBMUSUME;
		vhs_Controller.root.networkController.GetJobMusume(OnGetJobMusume);
	}
	void OnSetUserName(string result)
	{
		Debug.Log("vhs_ScreenDownloading.OnSetUserName( " + result + " )");
		if( CheckNetworkError( result, RetryScreen ) ) {
			base.CreateScreen();
			return;
		}
		Login();
		
	}
	void OnGetJobMusume(string result)
	{
		Debug.Log("vhs_ScreenDownloading.OnGetJobMusume( " + result + " )");
		if( CheckNetworkError( result, RetryScreen ) ) {
			base.CreateScreen();
			return;
		}
		// Clearing the flag means later visits to this screen skip straight to downloading.
		vhs_DataLogin.login = false;
		DownloadAssetBundle();
	}
	/// <summary>
	/// Chooses the list: a tutorial phase below PHASE_MUSUMENAME gets list_01; otherwise rank 0 or
	/// 1 gets list_02 and rank 2 or more gets list_03. The method also resets the bar and label,
	/// then starts the download.
	/// </summary>
	void DownloadAssetBundle()
	{
		string path = ASSETBUNDLE_3RD;

		int tutphase = vhs_DataPool.root.GetTutorialPhase();
		if( tutphase < vhs_TutorialController.PHASE_MUSUMENAME ) {
			path = ASSETBUNDLE_1ST;
		}else{
			if (DATAPOOL.root.userdata.rank < 2) {
				path = ASSETBUNDLE_2ND;
			} else {
				path = ASSETBUNDLE_3RD;
			}
		}
		Debug.Log("DownloadAssetBundle:" + path);
		_slider = _progressbar.GetComponent<UISlider>();
		_slider.sliderValue = 0.0f;
		_label = _labelgo.GetComponent<UILabel>();
		_label.text = "";
		if (_manager == null) {
			_manager = VGDownloader.DownloadManager;
		}

		_manager.StartDownload(vhs_Define.ASSETBUNDLE_PATH, path);
		_status = STATUS_ASSETBUNDLE;
		// On a retry from the error dialog the screen already exists, so the tips list and index
		// are kept and the screen is not created again.
		if (_downloadretry) {
			_downloadretry = false;
			return;
		}
		if (path == ASSETBUNDLE_1ST) {
			_tipslist = vhs_TextFunction.TIPS_1ST;
		} else {
			_tipslist = vhs_TextFunction.TIPS_2ND;
		}
		_tipsidx = 0;
		// The screen opens only after the download has started, so Update sees STATUS_ASSETBUNDLE
		// from its first frame.
		base.CreateScreen();
	}
	public override void OnOpenScreen()
	{
		TweenAlpha.Begin(_mask, 0.5f, 0.0f);
		StartCoroutine("PlayCursor");
		vhs_Controller.root.screenController.FinishOpenScreen();
	}

	void Update()
	{
		switch( _status ) {
		case STATUS_ASSETBUNDLE:
			bool finish = UpdateProgressBar();
			if (finish) {
				// An error string means the download stopped. _status drops to STATUS_NONE so the
				// dialog opens only once. A full disk gets its own message; every other error
				// shows the network-error text.
				if (!string.IsNullOrEmpty(_manager.ErrorStr)) {
					_status = STATUS_NONE;
					if ("NO_FREESPACE".Equals(_manager.ErrorStr)) {
						vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.NO_FREESPACE, null);
						vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON,OnAssetBundleError);
					}
					else {
						vhs_DataDialogCommon.ReplaceTable[] replacetable = {new vhs_DataDialogCommon.ReplaceTable("$ERRORMSG$", vhs_DataDialogCommon.CAUTION_NETWORK_ERROR)};
						vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.NETWORK_ERROR, replacetable);
						vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON, OnAssetBundleError);
					}
					return;
				}
				// The state changes before the follow-up calls, so Update stops polling the
				// manager.
				_status = STATUS_COMP_ASSETBUNDLE;
				UpdateAssetBundleLabel();
				FinishDownloadAssetBundle();
			}
			break;
		case STATUS_STATICDATA:
			UpdateStaticDataLabel();
			break;
		}
	}

	/// <summary>
	/// Any button on the error dialog restarts the download of the same list.
	/// </summary>
	void OnAssetBundleError(string buttonname)
	{
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);
		_downloadretry = true;
		DownloadAssetBundle();
	}

	/// <summary>
	/// Returns true once the file count is reached or an error is set. It returns false while the
	/// slider is missing or no total is known yet.
	/// </summary>
	bool UpdateProgressBar()
	{
		if (_slider == null) return false;
		
		if (_manager.TotalNumber == 0) {
			return false;
		}
		float progress = _manager.ProgressOne;
		// A progress of zero or less is treated as full. The bar and label are activated only when
		// progress is strictly between 0 and 1.
		if (progress <= 0.0f) progress = 1.0f;
		if (progress >= 1.0f) progress = 1.0f;
		if (progress != 1.0f) {
			_progressbar.SetActive(true);
			_labelgo.SetActive(true);
		}
		_slider.sliderValue = progress;
		UpdateAssetBundleLabel();
		if (_manager.TotalNumber == _manager.CurrentNumber) return true;
		if (!string.IsNullOrEmpty(_manager.ErrorStr)) return true;
		return false;
	}

	/// <summary>
	/// Pads each side to two digits. For example, current 3 and total 12 give "03/12", and 100
	/// stays "100".
	/// </summary>
	void UpdateAssetBundleLabel()
	{
		int current = _manager.CurrentNumber;
		int max = _manager.TotalNumber;
		string zero = "";
		if (current < 10) zero = "0";
		string label = "" + zero + current + "/";
		zero = "";
		if (max < 10) zero = "0";
		label += zero + max;
		_label.text	= label;
	}

	void UpdateStaticDataLabel()
	{
		int current = vhs_Controller.root.networkController.GetInitializeDownloadStep();
		int max = vhs_Controller.root.networkController.GetInitializeDownloadMaxStep();
		string zero = "";
		if (current < 10) zero = "0";
		string label = "" + zero + current + "/";
		zero = "";
		if (max < 10) zero = "0";
		label += zero + max;
		_label.text	= label;
		// The bar is filled with the step fraction. For example, step 3 of 8 gives 0.375.
		_slider.sliderValue = (float)current / (float)max;
	}

	void FinishDownloadAssetBundle()
	{
		int tutphase = vhs_DataPool.root.GetTutorialPhase();
		// Before static data is fetched, the server tutorial phase is raised to at least
		// PHASE_TUTORIALSTART. StaticDataDownload then runs as that call's callback.
		if( tutphase < vhs_TutorialController.PHASE_TUTORIALSTART ) {
			vhs_Controller.root.networkController.UpdateTutorialPhase(vhs_TutorialController.PHASE_TUTORIALSTART,StaticDataDownload);
			return;
		}
		StaticDataDownload();
	}

	/// <summary>
	/// The default argument lets this method act both as a network callback and as a direct call.
	/// The result string is not inspected.
	/// </summary>
	void StaticDataDownload(string result="")
	{
		// When static data is not needed, the completion handler runs at once with a success code.
		if( vhs_DataLogin.updateStaticdata ) {
			_status = STATUS_STATICDATA;
			vhs_Controller.root.networkController.InitializeDownload(OnStaticDataDownload);
			return;
		}
		OnStaticDataDownload("rc_normal");
	}

	void OnStaticDataDownload(string result="rc_normal")
	{
		if( CheckNetworkError( result, RetryScreen ) ) {
			return;
		}
		int max = vhs_Controller.root.networkController.GetInitializeDownloadMaxStep();
		string zero = "";
		if (max < 10) zero = "0";
		// The same padding applies to both halves. For example, max 7 gives "07/07".
		string label = "" + zero + max + "/" + zero + max;
		_label.text	= label;
		_slider.sliderValue = 1.0f;
		// Cleared so that later passes skip static data until the relogin screen sets it again.
		vhs_DataLogin.updateStaticdata = false;
		int tutphase = vhs_DataPool.root.GetTutorialPhase();
		if( tutphase < vhs_TutorialController.PHASE_UPDATETUTORIAL ) {
			vhs_Controller.root.networkController.UpdateTutorialPhase(vhs_TutorialController.PHASE_UPDATETUTORIAL,FinishDownloadStaticData);
			return;
		}
		FinishDownloadStaticData();
	}
	
	void FinishDownloadStaticData(string result="")
	{
		vhs_Controller.root.screenController.SetScreen(_nextscreen);
	}
	
	/// <summary>
	/// Blinks two cursors in a 1.5-second cycle: the first alone, then both, then neither. The
	/// coroutine then restarts itself by name.
	/// </summary>
	IEnumerator PlayCursor()
	{
		_cursors[0].SetActive(true);
		_cursors[1].SetActive(false);
		yield return new WaitForSeconds(0.5f);
		_cursors[0].SetActive(true);
		_cursors[1].SetActive(true);
		yield return new WaitForSeconds(0.5f);
		_cursors[0].SetActive(false);
		_cursors[1].SetActive(false);
		yield return new WaitForSeconds(0.5f);
		StartCoroutine ("PlayCursor");
	}
	//***********************
	//onClick
	//***********************
	public void OnClick()
	{
		// Does nothing until DownloadAssetBundle has chosen a tips list. Each tap shows the next
		// tip and wraps back to the first.
		if (_tipslist == null) return;
		_tips.GetComponent<UILabel>().text	= _tipslist[_tipsidx];
		_tipsidx += 1;
		if (_tipsidx >= _tipslist.Length) {
			_tipsidx = 0;
		}
	}
}
