/*
 * Shows the user found by a friend search as one entry built from the assigned prefab.
 * CreateScreen copies the search results from DATAPOOL and asks for the player's friend list. The
 * friend-list callback then builds the entry, fills it in and finishes base setup. The entry
 * button opens a confirm dialog, then sends a friend request, then shows a completion dialog
 * before returning to the search screen. Any other non-Back button fetches friend details and
 * opens the matching status screen.
 */
using UnityEngine;

public class vhs_ScreenFriendSearchResult : vhs_ScreenBase
{
	/// <summary>
	/// Time thresholds in seconds, used by SetLastPlayTime to choose minutes, hours or days.
	/// </summary>
	private const long _TIME_MINUTES = 60;
	private const long _TIME_HOUR = 3600;								// 1時間
	private const long _TIME_DAY = 86400;								// 1日間
	private const string _FRIEND_LABEL	= "Friend_01";				// 1つ目をメモリー作ってて、コピペでスクロールフレーム周辺に散らばるのでこの名前
	private const string _ENTRY_LABEL	= "Button_Entry";			// Friend内のエントリーボタン名
	private const string _FRIEND_PASS	= "Camera/Anchor/Panel_Menu";	// スクロールアイテムの親はここ

	private GameObject parent;
	private GameObject _button;
	private int _user_friend_num;			// 現在のフレンド数
    private userdata_t _search_result_user;
    private musume_t _search_result_musume;
    private string _friendname;				// フレンドの名前

	// NGUIで設定されたアサインされているプレハブ
	public GameObject _prefabButton = null;

	public override void CreateScreen()
	{
        // The search result is cached here, so the later callbacks and dialogs all use the same
        // user and musume.
        _search_result_user	= DATAPOOL.root.friend_search_result.search_userdata;
        _search_result_musume = DATAPOOL.root.friend_search_result.search_musume;

		// base.CreateScreen is not called here. It runs inside OnNetworkResult, on both the error
		// path and the success path.
		vhs_Controller.root.networkController.GetFriendList( OnNetworkResult );
		
	}

	public void ButtonClicked( string btnname )
	{
        // This is a substring match, so any button whose name contains "Button_Entry" opens the
        // confirm dialog. The check comes before the switch.
        if( btnname.IndexOf(_ENTRY_LABEL) != -1)
		{
			_friendname = _search_result_user.name;
			vhs_DataDialogCommon.ReplaceTable[] param = new vhs_DataDialogCommon.ReplaceTable[] { new vhs_DataDialogCommon.ReplaceTable("$FRIEND_NAME$", _friendname) };
			vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.FRIEND_CHECK_ENTRY, param);
			vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON, OnEntry);
			return;
		}

		switch (btnname)
		{
			case "Button_Back":
				vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_FRIENDSEARCH);
				break;
			// Any button other than Back and the entry button requests details for the searched
			// user's uid.
			default:
				string uid = _search_result_user.uid;
				vhs_Controller.root.networkController.GetFriendDetail(uid, OnNetworkResult_Detail);
				break;
		}
	}
	
	private void OnNetworkResult( string result )
	{
		// Sets the screen to return to if CheckNetworkError reports a failure. base.CreateScreen
		// still runs on that path.
		_returnScreen	= vhs_ScreenController.SCREEN_ID.SCREEN_FRIENDSEARCH;

		if( CheckNetworkError( result, ReturnScreen ) )
		{
			base.CreateScreen();
			return;
		}

		// フレンドリストの取得
		friend_userdata_t[] friendlist = DATAPOOL.root.friend_enum_result.friend_userdata;

		// フレンドの人数確認
		_user_friend_num	= friendlist.Length;

		// フレンド一覧作成
		parent	= transform.Find(_FRIEND_PASS).gameObject;
            // Only one entry is created, for the searched user. The friend list is used here only
            // for its length.
            _button = NGUITools.AddChild(parent, _prefabButton);
            _button.name = _FRIEND_LABEL;							// メモリー作ってる都合、こうしてるが、新しい
	
            _button.transform.Find(_ENTRY_LABEL).gameObject.name = _ENTRY_LABEL;
            _button.transform.Find("Button_Delete").gameObject.SetActive(false); // 消去ボタンきえる
			

		// フレンドのページに移動していたらメモリー作る前にスクロールフレームがやる遅くなるので
		Destroy( parent.GetComponent<UIDraggablePanel> () );

		// フレンドのデータを埋めていく
		UpdateFriends();
		base.CreateScreen();
	}

	/// <summary>
	/// After a successful friend request, shows the completion dialog with the friend's name. Its
	/// buttons go to CompleteEntry.
	/// </summary>
	private void OnNetworkResult_Entry( string result )
	{
		if( CheckNetworkError( result ) ) { return; }
		vhs_DataDialogCommon.ReplaceTable[] param = new vhs_DataDialogCommon.ReplaceTable[] { new vhs_DataDialogCommon.ReplaceTable("$FRIEND_NAME$", _friendname) };
		vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.FRIEND_COMPLETE_ENTRY, param);
		vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON, CompleteEntry);
	}

	/// <summary>
	/// Copies the friend's musume and job into vhs_DataCharacter and sets the back screen to this
	/// result screen. The target is the musume status screen, unless the job's jobnumber is
	/// non-zero, in which case it becomes the job status screen.
	/// </summary>
	private void OnNetworkResult_Detail( string result )
	{
		if( CheckNetworkError( result ) ) { return; }

		vhs_DataCharacter.root._jobdetailScreen				= vhs_ScreenController.SCREEN_ID.SCREEN_STATUS_MUSUME;
		vhs_DataCharacter.root._jobdetailBack					= vhs_ScreenController.SCREEN_ID.SCREEN_FRIENDSEARCH_RESULT;
		vhs_DataCharacter.root._musume							= DATAPOOL.root.friend_info_result.friend_musume;
		vhs_DataCharacter.root._musumejob						= vhs_DataPool.root.GetJobFromID( DATAPOOL.root.friend_info_result.friend_musume.job_id );

		if( vhs_DataCharacter.root._musumejob.jobnumber != 0 )	// おすすめ職以外なら
		{
			vhs_DataCharacter.root._jobdetailScreen				= vhs_ScreenController.SCREEN_ID.SCREEN_STATUS_JOB_MUSUME;
		}
		vhs_DataCharacter.root._playername						= DATAPOOL.root.friend_info_result.friend_userdata.name;
		vhs_Controller.root.screenController.SetScreen( vhs_DataCharacter.root._jobdetailScreen );
	}

	public void OnEntry( string btnname )
	{
		switch( btnname )
		{
			case "Button_Ok":
				// The request uses the uid of the cached search result, not anything read from the
				// dialog.
				vhs_Controller.root.networkController.RequestFriend( _search_result_user.uid, OnNetworkResult_Entry );
				break;
			case "Button_Cancel":
				vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON );
				break;
		}
	}

	private void CompleteEntry( string btnname )
	{
		if( btnname == "Button_Ok" )							// 画面遷移の前にダイアログを閉じる
		{
			vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON );
			vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_FRIENDSEARCH );
		}
	}

	// ステータスを埋める
	private void UpdateFriends()
	{
		// 名前
		UILabel label			= _button.transform.Find("Label/Name").GetComponent<UILabel>();
		label.text				= _search_result_user.name;

		// レベル
		vhs_Number num_lv		= _button.transform.Find("Numbers/Lv").GetComponent<vhs_Number>();
		num_lv.UpdateNumber( _search_result_user.level.ToString(), vhs_Number.NumberColor.YELLOW );

		// 最終ログイン
		SetLastPlayTime( _search_result_user.stamp , _button );

		// 娘
		string jobname			= "icon_pc_" + vhs_DataPool.root.GetJobFromID(_search_result_musume.job_id).jobicon.ToString();
		UITexture icon			= _button.transform.Find( "Texture" ).GetComponent<UITexture> ();
		icon.mainTexture		= GetImageFromAssetBundle( jobname );

		
		vhs_Number max_num		= transform.Find( "Camera/Anchor/Panel_Numbers/Numbers_Max" ).GetComponent<vhs_Number>();
		vhs_Number num			= transform.Find( "Camera/Anchor/Panel_Numbers/Numbers_Num" ).GetComponent<vhs_Number>();
		// The capacity is a base of 10 plus the user's ext_friend. For example, ext_friend 5 shows
		// 15.
		int MaxFriend 			= 10 + DATAPOOL.root.userdata.ext_friend;
		max_num.UpdateNumber( MaxFriend.ToString() , vhs_Number.NumberColor.WHITE );
		// The count is the length of the player's own friend list, which was fetched in
		// OnNetworkResult.
		num.UpdateNumber( _user_friend_num.ToString() , vhs_Number.NumberColor.WHITE );
		
	}

	private void SetLastPlayTime( int stamp , GameObject obj )
	{
		// 計算
		long now				= vhs_DataPool.root.GetCurrentTime();		// 取得：現在のタイムスタンプ
		// The int stamp is widened to long before it is subtracted from the current time.
		long beforetime			= stamp;									// キャスト
		long deltatime			= now - beforetime;							// サーバに登録したログイン時のタイムスタンプから比較

		// 表示対象の数字とラベルをもってくる
		vhs_Number num			= obj.transform.Find( "Numbers/LastLogin" ).GetComponent<vhs_Number>();
		UILabel label			= obj.transform.Find( "Label/LoginTime" ).GetComponent<UILabel>();
		
		// 表示（プレイヤーから見てスタンプ登録時間がx分前か、時間前、日前か）
		// unity上で少数は出ないとのことで
		string time_str;
		// Integer division truncates. For example, a gap of 5400 seconds is not under 3600 but is
		// under 86400, so it shows 5400 / 3600 = 1 with 時間前. A gap of 59 seconds shows 0 with 分前.
		if( deltatime < _TIME_HOUR )
		{
			time_str	= (deltatime / _TIME_MINUTES).ToString();
			label.text	= "分前";
		}
		else if( deltatime < _TIME_DAY )
		{
			time_str	= (deltatime / _TIME_HOUR).ToString();
			label.text	= "時間前";
		}
		else
		{
			time_str	= (deltatime / _TIME_DAY).ToString();
			label.text	= "日前";
		}
		num.UpdateNumber( time_str , vhs_Number.NumberColor.BASECOLOR );

	}

    /// <summary>
    /// Returns null when no downloaded bundle contains the asset, so the icon is left without a
    /// texture.
    /// </summary>
    private Texture2D GetImageFromAssetBundle(string name)
    {
        AssetBundle assetBundle = VGDownloader.DownloadManager.FindContainsAsset(name);
        if (assetBundle != null)
        {           
            return (Texture2D)assetBundle.Load(name, typeof(Texture2D));
        }
        return null;
    }

}
