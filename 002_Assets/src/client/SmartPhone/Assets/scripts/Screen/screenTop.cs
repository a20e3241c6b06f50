/*
 * Drives the title screen: it sizes the logo to the display, fades it out behind a mask, and
 * starts the title BGM. It then fetches an app-info JSON that can override server paths and starts
 * the connection's login. Update polls the connection's loginSequence and moves _status from login
 * to loading to complete, or to error. OnClick either retries login from the error state or, once
 * the "Main" scene has preloaded, fades out and lets that scene activate.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class vhs_ScreenTop : MonoBehaviour
{
	const float WAIT_LOGO  = 1.0f;
	const float WAIT_WIPE  = 0.6f;
	const int STATES_NONE  = -1;
	const int STATES_LOGIN = 0;
	const int STATES_LOADING = 10;
	const int STATES_COMPLETE = 90;
	const int STATES_FINISH = 99;
	const int STATUS_ERROR = 80;

	public GameObject _button;
	public GameObject _statuslabel;
	public GameObject _progressbar;
	public GameObject _mask;
	public GameObject _logo;
	public GameObject _top;
	public GameObject _errorpanel;
	public GameObject _errorlabel;
	public GameObject _maintenancepanel;
	public GameObject _maintenancelabel;
	public GameObject _labeldebug;

	AsyncOperation _async;
	VGMobageConnection _connection;
	/// <summary>
	/// Holds the screen's state machine value, one of the STATES_ or STATUS_ constants; Update and
	/// OnClick branch on it, and STATES_NONE keeps Update idle until login starts.
	/// </summary>
	int _status = STATES_NONE;
	string _errormessage = "";
	string ERROR_APPLI_INFO = "ERROR:90001";

	// 現在展開されているアプリ用のメンテナンスパスを作成する
	private string GetApplicationInfoPath()
	{
		// Dots in the version become underscores, so a version of "1.2.3" yields "1_2_3_AOS.json".
		string path = vhs_Define.APPLICATION_VERSION.Replace(".", "_") + "_";
		path += "AOS.json";
		return path;
	}

	void Start()
	{
		// FPS上限30に設定
		QualitySettings.vSyncCount  = 0;
		Application.targetFrameRate = 30;

		// マルチタッチ不可
		Input.multiTouchEnabled = false;

		_button.SetActive(false);
		_errorpanel.SetActive(false);
		_maintenancepanel.SetActive(false);
		_labeldebug.GetComponent<UILabel>().text = "";
		_labeldebug.SetActive(false);

		// 画面解像度に合わせてLogoも調整
		float pagewidth   = 640.0f;
		float pageheight = 0;
		// 幅に合わせてスケール
		float scale = ((float)Screen.width / 640.0f);
		// Example: a 720x1280 screen gives scale 1.125 and pageheight of about 1137.8, which is
		// not below 960, so the width-based values stay.
		pageheight = Screen.height / scale;
		// 横幅が足りないのなら縦を基準に計算
		if( pageheight < 960.0f ) {
			scale = ((float)Screen.height / 960.0f);
			// Example: a 1536x2048 screen first gives pageheight of about 853, so scale becomes
			// about 2.133, pagewidth becomes 720 and pageheight is fixed at 960.
			pagewidth = Screen.width / scale;
			pageheight = 960.0f;
		}

		float scalex = 0.0f;
		float scaley = 0.0f;
		// 幅に合わせてスケール
		float scalew = (float)Screen.width / 720.0f;
		float scaleh = (float)Screen.height / 1200.0f;
		// The 1536x2048 screen has scalew of about 2.133 and scaleh of about 1.707, so the logo
		// becomes 720 by 1200; the 720x1280 screen takes the else branch and gets about 682.7 by
		// 1137.8.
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
		this._logo.transform.localScale = new Vector3(scalex, scaley, 1.0f);

		// ローカルプッシュをゼロに
		LocalNotificationManager.root.ClearLocalNotification();
		
		_connection = GameObject.Find("/VHSMobageConnection").GetComponent<VGMobageConnection>();

		StartCoroutine("PlayInitialize");
	}
	
	IEnumerator PlayInitialize()
	{
		yield return new WaitForSeconds(WAIT_LOGO);
		_mask.SetActive(true);
		TweenAlpha.Begin(_mask, 0.5f, 1.0f);
		yield return new WaitForSeconds(WAIT_WIPE);
		_logo.SetActive(false);
		TweenAlpha.Begin(_mask, 0.5f, 0.0f);
		yield return new WaitForSeconds(WAIT_WIPE);
		GameObject.Find("/SoundController").GetComponent<vhs_SoundController>().PlayBGMFromResources(vhs_DataBGM.BGM_TITLE);
		this.LoginSequence();
	}

	private void LoginSequence()
	{
		_status = STATES_LOGIN;

		StartCoroutine("LoadAppInfo");
	}

	private IEnumerator LoadAppInfo()
	{
		string filename = GetApplicationInfoPath();

		DateTime dtNow = DateTime.Now;
		// Day, hour, minute and second, two digits each, so 5th 14:03:09 gives "05140309"; the
		// query string changes every second.
		string temp = dtNow.Day.ToString("D2")
					+ dtNow.Hour.ToString("D2")
					+ dtNow.Minute.ToString("D2")
					+ dtNow.Second.ToString("D2");

		string jsonpath = vhs_Define.APP_INFO_PATH + filename + "?time=" + temp;
		Debug.Log("filename:" + jsonpath);

		WWW www = new WWW(jsonpath);
		yield return www;

        string errormsg = www.error;

        if (string.IsNullOrEmpty(errormsg))
        {
			JsonData json = JsonMapper.ToObject(www.text);
			if (json != null)
			{
				string url = (string) json["url"];
				string aurl = (string)json["aurl"];
				string webviewurl = (string)json["webviewurl"];
				int appreview = (int)json["appreview"];
				// Each server path is replaced only when the JSON gives a non-empty value;
				// otherwise the default from vhs_Define stays.
				vhs_Define.GAMESERVER_PATH = string.IsNullOrEmpty(url) ? vhs_Define.GAMESERVER_PATH : url;
				vhs_Define.ASSETBUNDLE_PATH = string.IsNullOrEmpty(aurl) ? vhs_Define.ASSETBUNDLE_PATH : aurl;
				vhs_Define.WEBVIEW_TWIG_ROOT_PATH = string.IsNullOrEmpty(webviewurl) ? vhs_Define.WEBVIEW_TWIG_ROOT_PATH : webviewurl;
				vhs_DataCommon.root.isAppReview = appreview == 1 ? true : false;
				Debug.Log(vhs_Define.GAMESERVER_PATH);
				Debug.Log(vhs_Define.ASSETBUNDLE_PATH);
				Debug.Log(vhs_Define.WEBVIEW_TWIG_ROOT_PATH);
			}
            // Login starts only when the download succeeded; Update then watches
            // _connection.loginSequence for the outcome.
            _connection.LOGINSEQUENCE_0();
        }
        else
        {
			Debug.Log("errormsg:" + errormsg);

			_errormessage = this.ERROR_APPLI_INFO;
			_status = STATUS_ERROR;
        }
    }

	void Update()
	{
		switch( _status ) {
		case STATES_NONE:
			return;
		case STATES_LOGIN:
			// A value of 90 marks the platform login as done, 99 goes on to loading without
			// setting that flag, and 80 copies the connection's error text; any other value keeps
			// polling.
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
			// The activeSelf check makes the panel open and the label be set once per error, not
			// every frame.
			if (_errorpanel.activeSelf == false) {
				_errorpanel.SetActive(true);
				_errorlabel.GetComponent<UILabel>().text = vhs_DataDialogCommon.CAUTION_NETWORK_ERROR + "\n\n" + _errormessage;
			}
			break;
		case STATES_LOADING:
			// The state moves to COMPLETE first, so the load begins only once. The scene is held
			// unactivated while it loads, until OnClick allows it.
			_status = STATES_COMPLETE;
			_async = Application.LoadLevelAsync("Main");
			_async.allowSceneActivation = false;
			_button.SetActive(true);
			break;
		case STATES_COMPLETE:
			break;
		}
	}

	IEnumerator LoginRetry()
	{
		yield return new WaitForSeconds(WAIT_LOGO);
		LoginSequence();
	}

	void OnClick()
	{
		switch( _status ) {
		case STATUS_ERROR:
			_status = STATES_LOGIN;
			// Without this reset, Update would read the old 80 again and fall straight back into
			// the error state.
			_connection.loginSequence = 0;	// 前回のエラーを残さない
			_errorpanel.SetActive(false);
	        StartCoroutine(LoginRetry());
			break;
		case STATES_COMPLETE:
			_status = STATES_FINISH;
			_statuslabel.SetActive(false);
			GameObject.Find("/SoundController").GetComponent<vhs_SoundController>().PlayVoiceFromResources("hanyou_L_024");
			_mask.SetActive(true);
			TweenAlpha tween = TweenAlpha.Begin(_mask, 0.3f, 1.0f);
			// Activation waits until the mask is fully opaque, so the scene switch happens behind
			// the fade.
			tween.onFinished = (UITweener t)=>{
				_async.allowSceneActivation = true;
			};
			break;
		}
	}
}
