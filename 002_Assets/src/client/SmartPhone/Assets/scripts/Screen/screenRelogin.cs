/*
 * Re-logs in after a lost session. It scales the background to the display and re-authenticates
 * through the existing connection object when there is one. A button appears once the connection
 * reports a result. Update polls the connection's loginSequence while in STATES_LOGIN: 90 also
 * marks the platform login as done, 99 just continues, and 80 opens an error dialog whose close
 * retries ReAuth. The button checks for maintenance, then resets the login flags and cached common
 * state so the downloading screen repeats login and static data.
 */
using UnityEngine;

public class vhs_ScreenRelogin : vhs_ScreenBase
{
	const int STATES_NONE  = -1;
	const int STATES_LOGIN = 0;
	const int STATES_LOADING = 10;
	const int STATES_COMPLETE = 90;
	const int STATES_FINISH = 99;
	const int STATUS_ERROR = 80;

	public GameObject _button;
	public GameObject _statuslabel;
	public GameObject _top;

	VGMobageConnection _connection;
	int _status = STATES_NONE;
	string _errormessage = "";

	public override void CreateScreen()
	{
		_status = STATES_LOGIN;
		SetStatusLabel("");

		float pagewidth   = 640.0f;
		float pageheight = 0;
		// 幅に合わせてスケール
		float scale = ((float)Screen.width / 640.0f);
		pageheight = Screen.height / scale;
		// 横幅が足りないのなら縦を基準に計算
		if( pageheight < 960.0f ) {
			scale = ((float)Screen.height / 960.0f);
			pagewidth = Screen.width / scale;
			pageheight = 960.0f;
		}

		float scalex = 0.0f;
		float scaley = 0.0f;
		// 幅に合わせてスケール
		float scalew = (float)Screen.width / 720.0f;
		float scaleh = (float)Screen.height / 1200.0f;
		bool isBaseWidth = scalew > scaleh ? true : false;
		// (縦)Aspectサイズに収まりきるスケール => (横)溢れる
		if (isBaseWidth) {
			scalex = pagewidth;
			scaley = 1200.0f * pagewidth / 720.0f;
		}
		else {	// (横)Wideサイズに収まりきるスケール => (縦)余白
			scalex = 720.0f * pageheight / 1200.0f;
			scaley = pageheight;
		}
		this._top.transform.localScale = new Vector3(scalex, scaley, 1.0f);

		base.CreateScreen();
	}

	public override void OnFinishScreen()
	{
		GameObject loginproc = GameObject.Find("/VHSMobageConnection");
		if (loginproc == null) {
			// Without a connection object there is nothing to re-authenticate, so the screen goes
			// straight to showing the button.
			_status = STATES_LOADING;
			return;
		}
		else {							// ログインコネクションが生成されていたら再ログイン
			this.ReAuth();
		}
	}

	private void ReAuth()
	{
		GameObject loginproc = GameObject.Find("/VHSMobageConnection");
		if (loginproc == null) {
			return;
		}
		else {							// ログインコネクションが生成されていたら再ログイン
			this._connection = loginproc.GetComponent<VGMobageConnection>();
			// Returning to STATES_LOGIN makes Update poll the connection again. With no user,
			// ReAuth is not called, and polling continues on the current sequence value.
			this._status = STATES_LOGIN;
			string user = this._connection.GetUser();
			if (string.IsNullOrEmpty(user)) {
				return;
			}
		}
		this._connection.ReAuth(null);
	}

	public void SetStatusLabel(string message)
	{
		if (_statuslabel == null) return;
		_statuslabel.GetComponent<UILabel>().text = message;
	}

	void Update ()
	{
		switch( _status ) {
		case STATES_NONE:
			return;
		case STATES_LOGIN:
			switch (_connection.loginSequence) {
			case 90:
				vhs_DataCommon.root.isLoginMobage = true;
				_status = STATES_LOADING;
				break;
			case 99:
				_status = STATES_LOADING;
				break;
			case 80:	// エラー！
				_status = STATUS_ERROR;
				_errormessage = _connection.errormessage;
				break;
			}
			break;
		case STATUS_ERROR:
			// The state drops to STATES_NONE first, so the dialog opens only once.
			_status = STATES_NONE;
			vhs_DataDialogCommon.ReplaceTable[] replacetable = {new vhs_DataDialogCommon.ReplaceTable("$ERRORMSG$", _errormessage)};
			vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.NETWORK_ERROR, replacetable);
			vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON, OnNetworkError);
			break;
		case STATES_LOADING:
			// The button is enabled once, and STATES_COMPLETE then leaves Update idle.
			_button.SetActive(true);
			_status = STATES_COMPLETE;
			break;
		case STATES_COMPLETE:
			break;
		}
	}

	void OnNetworkError(string buttonname)
	{
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);
		ReAuth();
	}

	public void ButtonClicked(string btnname)
	{
		// The button name is ignored. Any press starts the maintenance check.
		vhs_Controller.root.networkController.CheckMaintenance(OnCheckMaintenance);
	}

	public void OnCheckMaintenance(string result)
	{
		// No retry handler is passed, so after an error the button has to be pressed again.
		if( CheckNetworkError( result, null ) ) {
			return;
		}
		// These resets make the downloading screen redo login and static data, and they clear
		// cached per-session display state.
		vhs_DataLogin.login = true;
		vhs_DataLogin.updateStaticdata = true;
		vhs_DataLogin.reauth = false;
		vhs_DataCommon.root.updateMission = true;
		vhs_DataCommon.root.updateFriend = true;
		vhs_DataCommon.root.updateLoginBonus = false;
		vhs_DataCommon.root.lastloginBonus = -1;
		vhs_DataCommon.root.lastSendMessage = -1;
		vhs_DataCommon.root.popupInformation = false;
		vhs_DataCommon.root.lastdate = -1;
		vhs_DataCommon.root.lastbattlestatus = -1;
		vhs_DataCommon.root.stressCheck = false;
		vhs_DataCommon.root.stressCheckRate = 0;
		vhs_DataCommon.root.stressDown = false;
		vhs_DataCommon.root.lastschoollevel = -1;
		vhs_DataCommon.root.viewOpenBazaar = false;
		DATAPOOL.root.dataver = null;
		vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_DOWNLOADING);
	}
}
