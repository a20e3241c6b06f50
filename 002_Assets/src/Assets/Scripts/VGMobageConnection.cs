/*
 * Drives the Mobage login and game-server authentication for a Unity scene object and wraps other
 * platform calls such as user lookup, payments, sharing and the balance and community buttons.
 * LOGINSEQUENCE_0 starts the platform and asks for the login status. A login callback then runs
 * LOGINSEQUENCE_1, which starts LOGINSEQUENCE_2; that sends a first request to the game server and
 * asks the platform to authorize the token, and on success LOGINSEQUENCE_3 sends the verifier to
 * the server and records the auth time. The shared loginSequence field moves 0, 1, 2, 3, 4, 5 and
 * then 90, or to 80 on an error, so other components can follow progress.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using MBGUnity.Social;


public class VGMobageConnection : MonoBehaviour {
	
	// ログイン処理のフラグ
	private const int LOGSEQ_INIT		= 0;
	private const int LOGSEQ_CHECK		= 1;
	private const int LOGSEQ_AUTH_1		= 2;
	private const int LOGSEQ_AUTH_2		= 3;
	private const int LOGSEQ_AUTH_3		= 4;
	private const int LOGSEQ_AUTH_4		= 5;
	private const int LOGSEQ_COMPLETE	= 90;
	private const int LOGSEQ_FINISH		= 99;
	private const int LOGSEQ_ERROR		= 80;
	
	
	/// <summary>
	/// Public so other components can read the current login step; it holds one of the LOGSEQ
	/// values above.
	/// </summary>
	public int		loginSequence;
	/// <summary>
	/// Platform user id from the last login callback, or null before login and after logout;
	/// onLoginComplete compares against it to decide whether to authenticate again.
	/// </summary>
	private	string	mLoginUserId;

	
	/// <summary>
	/// Set only by ReAuth and cleared by LOGINSEQUENCE_1, so only a re-authentication is told
	/// "complete" or "error".
	/// </summary>
	private  System.Action<string>	authlistener;
	
	/// <summary>
	/// Description of the last platform error; it is written alongside loginSequence being set to
	/// LOGSEQ_ERROR.
	/// </summary>
	public	 string		errormessage	= string.Empty;


	// use this for initialization
	void Awake () {
		
		// ログインしていなかったらログインイベントのコールバックを貼る
		if(string.IsNullOrEmpty(mLoginUserId)){
			// On a fresh component the private id is still null, so the callback is added here.
			MobageCallback.AddCallback(true);
		}
		
		loginSequence = LOGSEQ_INIT;
		
		
	}
	
	void	Start()
	{
		// Keeps this object through scene loads, so the login state and the callbacks passed to
		// the platform stay valid.
		DontDestroyOnLoad(gameObject);
	}
	
	public void LOGINSEQUENCE_0()
	{
		//ログイン処理
		loginSequence = LOGSEQ_CHECK;

		MobageSocialRemoteNotification.Instance.Receive += (sender, payload) =>
		{
			string message = "message" + payload.message;
			MonoBehaviour.print(message);
		};

     
		Debug.Log( "VGMobageConnection.LOGINSEQUENCE_0()" );
		
		MobagePlatform.Initialize(1, 
		                          1, 
		                          "sdk_app_id:YOUR_APP_ID", 
		                          "YOUR_CONSUMER_SECRET", 
		                          "YOUR_APP_ID");

		// The four methods become the platform's login callbacks: complete, login needed, cancel
		// and error.
		MobagePlatform.addLoginListener(onLoginComplete, onLoginRequired, LoginCancel, onLoginError );
		
		// The result comes back through the listeners registered just above, so they must be added
		// before this call.
		MobageManager.checkLoginStatus();
		
	}
	///	MobageSocial プラグイン.onLoginComplete
	public void onLoginComplete( string	userID ) {
		
		// Authentication runs when there is no user yet, when the user changed, or when still in
		// the check step. For example, the same id arriving again after the sequence reached 90 is
		// ignored.
		if(mLoginUserId == null || mLoginUserId != userID || loginSequence == LOGSEQ_CHECK){
			mLoginUserId = userID;
			loginSequence = LOGSEQ_CHECK;
			
			LOGINSEQUENCE_1( userID );
		}

	}
	
	///	MobageSocial プラグイン.onLoginRequired
	public void onLoginRequired() {
		
		// The login dialog's result comes back through onLoginComplete, LoginCancel or
		// onLoginError.
		MobagePlatform.showLoginDialog();
	}
	
	///	MobageSocial プラグイン.onCancel :: ログインユーザー選択ダイアログの、キャンセルボタン押下等
	public void LoginCancel() {
	}
	
	///	MobageSocial プラグイン.onlogiError :: ログイン失敗等
	public void		onLoginError( MobageError	error)
	{
		// No listener is notified here, unlike onAuthorizeError.
		loginSequence			= LOGSEQ_ERROR;
		errormessage			= error.description;
	}



	
	
	//--------------------------------------------------------------------------------------
	/*  ログインシーケンス１    通常起動からのログイン
	@param		userID		ユーザID
	@return						なし
*/
	//--------------------------------------------------------------------------------------
	public void LOGINSEQUENCE_1( string	userID )
	{
		// A normal startup login has no one waiting for the result, so any listener left by ReAuth
		// is dropped.
		authlistener			= null;

		loginSequence			= LOGSEQ_AUTH_1;		
		// The server URL is set before the coroutine makes its first server call; ReAuth does not
		// set it and uses whatever is already there.
		jsonrpc_client.jsonrpc_url = vhs_Define.GAMESERVER_PATH;
		StartCoroutine( LOGINSEQUENCE_2()	 );
	}
	
	//--------------------------------------------------------------------------------------
	/*  ログインシーケンス１    再認証処理からのログイン
	@param		listener	認証結果の通知先
	@return						なし
*/
	//--------------------------------------------------------------------------------------
	public void	ReAuth(System.Action<string>	listener = null)
	{
		Debug.Log("VGMobageConnection.ReAuth()");

		// A null listener is allowed; the result callbacks check for null before calling it.
		authlistener		= listener;
		loginSequence		= LOGSEQ_AUTH_1;		
		StartCoroutine( LOGINSEQUENCE_2() );
	}




	//--------------------------------------------------------------------------------------
	/*  ログインシーケンス２　auth1
	@param		なし
	@return						なし
*/
	//--------------------------------------------------------------------------------------
	protected	IEnumerator	LOGINSEQUENCE_2()
	{
		Debug.Log( "VGMobageConnection.LOGINSEQUENCE_2()" );
		
		loginSequence			= LOGSEQ_AUTH_2;		
		// Yielding 0 waits one frame before the server request.
		yield return 0;

		//ゲームサーバーへログイン要求送信
		protocol.session.mobage_first( );
		yield return 0;

		loginSequence			= LOGSEQ_AUTH_3;
		// The uid is read from the data pool after mobage_first has run; the result arrives in
		// onAuthorizeComplete or onAuthorizeError.
		MobageAuth.authorizeToken( DATAPOOL.root.uid, onAuthorizeComplete, onAuthorizeError );
	}
	
	public void onAuthorizeComplete( string 	verifier ) {

		//ここからauth2
		Debug.Log( "VGMobageConnection.onAuthorizeComplete()" );

		loginSequence		= LOGSEQ_AUTH_4;
		// The verifier from the platform is passed to the game server in the next step.
		StartCoroutine( LOGINSEQUENCE_3(verifier) );
	}
	
	public void onAuthorizeError( MobageError error ) {
		
		Debug.Log( "VGMobageConnection.onAuthorizeError( " + error.description + " )" );

		loginSequence		= LOGSEQ_ERROR;
		errormessage		= error.description;

		// The listener gets only one of two strings: "error" here or "complete" from
		// LOGINSEQUENCE_3.
		if( authlistener != null ) 	authlistener("error");			
	}


	//--------------------------------------------------------------------------------------
	/*  ログインシーケンス3　認証終了
	@param		verifier	認証結果
	@return						なし
*/
	//--------------------------------------------------------------------------------------
	protected	IEnumerator	LOGINSEQUENCE_3( string 	verifier )
	{
		Debug.Log( "VGMobageConnection.LOGINSEQUENCE_3()" );

		yield return 0;

		//ゲームサーバーへ認証結果を送信
		protocol.session.mobage_second( verifier );
		yield return 0;
		
		// The auth time is copied after the second server request has run.
		vhs_DataLogin.authtime	= vhs_DataPool.root.GetAuthTime();

		loginSequence			= LOGSEQ_COMPLETE;
		if( authlistener != null ) 	authlistener("complete");			
	}



	//--------------------------------------------------------------------------------------
	/*  プラグイン MobageSocial関連
	  
*/
	//--------------------------------------------------------------------------------------

	/// <summary>
	///  MobageSocial プラグイン.onLogoutComplete :: ログアウト処理に関するコールバック
	/// </summary>
	public void onLogoutComplete() {
		
		// Clearing the id makes the next onLoginComplete run authentication again.
		mLoginUserId = null;
	}
	
	
	/**
 * Mobageユーザ状態の取得
 **/
	public	string	GetUser()
	{
		return mLoginUserId;
	}



	/// <summary>
	/// ユーザ情報取得 成功
	/// </summary>
	/// <param name="user">ユーザ情報</param>
	public void onGetCurrentUserComplete(MobageUser user) {
		Debug.Log("user.nickname:"+user.nickname);
	}
	
	/// <summary>
	/// ユーザ情報取得 失敗
	/// </summary>
	/// <param name="error">エラー情報</param>
	public void onGetCurrentUserError(MobageError error) {
		Debug.Log(error.description);
	}
	
	/// <summary>
	/// 会社情報 バランスボタン 閉じる
	/// </summary>
	/// <param name="str">データ本体</param>
	public void BalanceDialogCompOnDismiss(string str) {
		Debug.Log(" BalanceDialogCompOnDismiss :: " + str);
	}
	/// <summary>
	/// MOBAGEの課金システムを呼び出すためのメソッド
	/// </summary>
	/// <param name="transaction">Transaction.</param>
	public void onBankDebitDialogComplete (MobageTransaction transaction)
	{
		Debug.Log("VHS; at C# BankDbtDlgOnSuccess :: " +  transaction.id);
		// The dialog's transaction id is passed on to open the debit, and its result arrives in
		// onBankDebitComplete or onBankDebitError.
		MobageBankDebit.openTransaction(transaction.id, onBankDebitComplete, onBankDebitError);

	}
	/// <summary>
	/// エラー
	/// </summary>
	/// <param name="error">Error.</param>
	public void onBankDebitDialogError (MobageError error)
	{
		Debug.Log("VHS; at C# BankDbtDlgOnError :: " + error.description);
	}
	/// <summary>
	/// キャンセル
	/// </summary>
	public void onBankDebitDialogCancel ()
	{
		Debug.Log("VHS; at C# BankDbtDlgOnCancel :: ");
	}
	/// <summary>
	/// MOBAGEの課金システムを呼び出した結果成功
	/// </summary>
	/// <param name="transaction">Transaction.</param>
	public void onBankDebitComplete (MobageTransaction transaction)
	{
		Debug.Log("VHS; at C# BankDbtOnSuccess :: " + transaction.ToString());
	}
	/// <summary>
	/// MOBAGEの課金システムを呼び出した結果失敗
	/// </summary>
	/// <param name="error">Error.</param>
	public void onBankDebitError (MobageError error)
	{
		Debug.Log("VHS; at C# BankDbtOnError :: " + error.description);
	}

	public void	onDialogComplete()
	{

	}
	public void	onLogoutCancel()
	{
	}

	//--------------------------------------------------------------------------------------
	/*  リアルでいうプロフィールの取得(自分)
	    MobagePeople.getCurrentUserメソッドを使用して、Mobageレルム内でユーザの情報を取得
	*/
	//--------------------------------------------------------------------------------------
	public void	 getCurrentUser()
	{
		//欲しい情報を、リスト化。
		List<string> 	param = new List<string>();
		
		// The names of the profile fields to fetch; the result is only logged by
		// onGetCurrentUserComplete.
		param.Add("id");
		param.Add("age");
		param.Add("displayName");
		param.Add("thumbnailUrl");
		param.Add("hasApp");
		param.Add("grade");

		//取得
		MobagePeople.getCurrentUser(param,
		                            onGetCurrentUserComplete,
		                            onGetCurrentUserError
		                            );
	}
	

	//--------------------------------------------------------------------------------------
	/*  LANDING
	    MobageBalanceButton.initWithFrame()メソッドを利用して、バランスボタンを表示
 	*/
	//--------------------------------------------------------------------------------------
	public void	showBalanceDialog()
	{

		// Acts as a toggle: it hides the button when it is shown, and otherwise shows it at x 0, y
		// 300, 150 wide and 50 high.
		if(MobageBalanceButton.BalanceButtonStatus)
		{
			MobageBalanceButton.DismissWithFrame();
		}else
		{
			MobageBalanceButton.initWithFrame( new Rect(0, 300, 150, 50 ) );
		}
	}

	


	//--------------------------------------------------------------------------------------
	/*  ドキュメントシェアダイアログを開く
	*/
	//--------------------------------------------------------------------------------------
	public void	openDocument( int	type )
	{
		MobageJPService.openDocument( type, onDialogComplete  );
	}

	//--------------------------------------------------------------------------------------
	/*  メッセージシェアダイアログを開く
	*/
	//--------------------------------------------------------------------------------------
	public void	shareMessage(string	message, string	title, string	pictureUrl )
	{
			MobageJPService.shareMessage(message, title, pictureUrl, onDialogComplete);
	}

	
	//--------------------------------------------------------------------------------------
	/*  ログアウト
	*/
	//--------------------------------------------------------------------------------------
	public void	Logout()
	{
		// Only a completed logout clears the stored user id; a cancel leaves it as it was.
		MobagePlatform.showLogoutDialog(onLogoutComplete, onLogoutCancel);
	}
	
	
	
	//--------------------------------------------------------------------------------------
	/*  コミュニティーボタンを表示
		  
	*/
	//--------------------------------------------------------------------------------------
	public	void	showCommunityButton()
	{
		MobageJPService.showCommunityButton( 1, string.Empty ); 
	}
	
	//--------------------------------------------------------------------------------------
	/*  コミュニティーボタン非表示
		  
	*/
	//--------------------------------------------------------------------------------------
	public	void	hideCommunityButton()
	{
		MobageJPService.hideCommunityButton();
	}

	//--------------------------------------------------------------------------------------
	/*  UIDの取得
	*/
	//--------------------------------------------------------------------------------------
	public	string	GetUID()
	{
		// Read from the data pool, not the platform user id held in mLoginUserId.
		return DATAPOOL.root.uid;
	}
}
