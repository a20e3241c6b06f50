/*
 * Builds the player's friend list screen from a server response, one row per friend, and handles
 * opening a friend's detail view and removing a friend. CreateScreen only starts the request;
 * OnNetworkResult_List creates the rows, fills them through UpdateFriends and SetLastPlayTime,
 * then finishes with base.CreateScreen. Row and delete-button names carry the row index, which
 * ButtonClicked parses back to index _friend_list. Removal goes from the confirm dialog (OnDelete)
 * to the server delete and then the completion dialog (CompleteDelete), with _selectindex and
 * _friendname carrying the chosen friend between these callbacks.
 */
using System;
using UnityEngine;

/// <summary>
/// フレンド編成画面クラス
/// </summary>
public class vhs_ScreenFriendList : vhs_ScreenBase {

	private const string	 _FRIEND_LABEL	= "Friend_";
  private const string	 _DELETE_LABEL	= "Delete_";
  private const string	 _FRIEND_PASS	= "Camera/Anchor/Panel_Menu";
	/// <summary>
	/// Vertical spacing of rows: row i sits at y = i * -170, so row 2 is at -340, below row 0.
	/// </summary>
	private const float		 _BUTTON_BETWEEN = -170.0f;
  private const int     _FRIEND_NUM = 0;
  /// <summary>
  /// With this many rows or fewer the list is not made scrollable.
  /// </summary>
  private const int     _DRAGGABLE_NUM = 3;
  /// <summary>
  /// Thresholds in seconds used by SetLastPlayTime: 60, 3600 and 86400.
  /// </summary>
  private const long    _TIME_MINUTES = 60;
  private const long    _TIME_HOUR = 60 * 60;
  private const long    _TIME_DAY = 60 * 60 * 24;

	private GameObject	    parent;
  private int             view_friends;
  private int             _selectindex;
  private string          _friendname;

	public  GameObject		   _prefabButton;
	private GameObject[]     _button;
  private friend_userdata_t[] _friend_list;

  //--------------------
  // Publicメンバ関数
  //--------------------
  /// <summary>
  /// 生成
  /// </summary>
  public override void CreateScreen()
  {
    // Rows are built later in OnNetworkResult_List, so nothing is listed until the request
    // answers.
    vhs_Controller.root.networkController.GetFriendList( OnNetworkResult_List );
  }

  private void UpdateFriends()
  {
    // Runs only after OnNetworkResult_List has set up _button and _friend_list with view_friends
    // entries; both arrays are indexed by the same i.
    for ( int i = 0; i < view_friends; i++ ) {
      UILabel name = _button[ i ].transform.Find( "Label/Name" ).GetComponent<UILabel>();
      name.text = _friend_list[i].name;

      vhs_Number number = _button[ i ].transform.Find( "Numbers/Lv" ).GetComponent<vhs_Number>();
      number.UpdateNumber( _friend_list[i].level.ToString(), vhs_Number.NumberColor.YELLOW );

      SetLastPlayTime( _friend_list[i].stamp, _button[ i ] );

      // The icon asset name is "icon_pc_" followed by the job's jobicon value, so jobicon 3 gives
      // "icon_pc_3"; if no bundle holds that asset the texture is set to null.
      string jobicon = "icon_pc_" + vhs_DataPool.root.GetJobFromID( _friend_list[i].job_id ).jobicon.ToString();
      UITexture icon = _button[ i ].transform.Find( "Texture" ).GetComponent<UITexture>();
      icon.mainTexture = GetImageFromAssetBundle( jobicon );
    }

    vhs_Number max  = transform.Find( "Camera/Anchor/Panel_Numbers/Numbers_Max" ).GetComponent<vhs_Number>();
    vhs_Number num  = transform.Find( "Camera/Anchor/Panel_Numbers/Numbers_Num" ).GetComponent<vhs_Number>();
    // The shown maximum is ext_friend plus 10, so ext_friend 5 shows 15; the count shown is the
    // number of rows built.
    int mm = DATAPOOL.root.userdata.ext_friend + 10;
    max.UpdateNumber( mm.ToString(), vhs_Number.NumberColor.WHITE );
    num.UpdateNumber( view_friends.ToString(), vhs_Number.NumberColor.WHITE );
  }

  //--------------------
  // Privateメンバ関数
  //--------------------
  //--------------------
  // Callbackメンバ関数
  //--------------------
  public void ButtonClicked( string btnname )
  {
    // Delete buttons are checked first because their names, such as "Delete_03", would otherwise
    // fall to the default case and open the detail view instead of the confirm dialog.
    if( btnname.IndexOf( _DELETE_LABEL ) != -1 ){
      // Parsing the text after the label turns "Delete_03" into 3; the index and name are kept for
      // OnDelete and OnNetworkResultDelete.
      _selectindex = int.Parse( btnname.Substring( _DELETE_LABEL.Length ) );
      _friendname   = _friend_list[_selectindex].name;
      vhs_DataDialogCommon.ReplaceTable[] _replace =
      {
        new vhs_DataDialogCommon.ReplaceTable( "$FRIEND_NAME$", _friendname ),
      };
      vhs_DataDialogCommon.SetCommonParam( vhs_DataDialogCommon.COMMON_ID.FRIEND_CHECK_DELETE, _replace );
      vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON, OnDelete );
      return;
    }

    switch( btnname ){
    case "Button_Back":   // 戻るボタン
      vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_FRIENDMENU );
      break;
    default:              // プレイヤーボタン
      // Every name other than Button_Back is taken as a row name such as "Friend_03"; a
      // non-numeric suffix makes int.Parse throw a FormatException.
      int select = int.Parse( btnname.Substring( _FRIEND_LABEL.Length ) );
      string uid = _friend_list[ select ].uid;
      vhs_Controller.root.networkController.GetFriendDetail( uid, OnNetworkResult_Detail );
      break;
    }
  }

  private void OnNetworkResult_Detail( string result )
  {
    if ( CheckNetworkError( result ) ) return;

    // Shared character data decides the status screen opened next. It is the plain status screen
    // by default and the job variant when the friend's job has a nonzero jobnumber, with the
    // friend list set as the screen to go back to.
    vhs_DataCharacter.root._jobdetailScreen     = vhs_ScreenController.SCREEN_ID.SCREEN_STATUS_MUSUME;
    vhs_DataCharacter.root._jobdetailBack       = vhs_ScreenController.SCREEN_ID.SCREEN_FRIENDLIST;
    vhs_DataCharacter.root._musume              = DATAPOOL.root.friend_info_result.friend_musume;
    vhs_DataCharacter.root._musumejob           = vhs_DataPool.root.GetJobFromID( DATAPOOL.root.friend_info_result.friend_musume.job_id );
    if ( vhs_DataCharacter.root._musumejob.jobnumber != 0 ) { 
      vhs_DataCharacter.root._jobdetailScreen   = vhs_ScreenController.SCREEN_ID.SCREEN_STATUS_JOB_MUSUME;
    }
    vhs_DataCharacter.root._playername          = DATAPOOL.root.friend_info_result.friend_userdata.name;
    vhs_Controller.root.screenController.SetScreen( vhs_DataCharacter.root._jobdetailScreen );
  }

  public void OnDelete( string btnname )
  {
    switch( btnname ){
    case "Button_Ok":    // 削除ボタン
      // Uses the index saved by ButtonClicked; the completion dialog follows from
      // OnNetworkResultDelete only when the request reports no error.
      vhs_Controller.root.networkController.DeleteFriend( _friend_list[_selectindex].uid, OnNetworkResultDelete );
      break;
    case "Button_Cancel":   // キャンセルボタン
      vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON );
      break;
    }
  }

  private void CompleteDelete( string btnname )
  {
    switch( btnname ){
    case "Button_Ok":   // OKボタン
      vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON );
      // Switches to the friend list screen again, whose CreateScreen requests the list anew.
      vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_FRIENDLIST );
      break;
    }
  }

  /// <summary>
  /// Callback of the prompt shown when the list is empty: Ok goes to the recommendation screen and
  /// Cancel goes back to the friend menu.
  /// </summary>
  public void GoRecommendScreen( string btnname )
  {
    vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON );
    switch( btnname ){
    case "Button_Ok":   // OKボタン
      vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON );
      vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_FRIENDRECOMMEND );
      break;
    case "Button_Cancel":   // キャンセルボタン
      vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON );
      vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_FRIENDMENU );
      break;
    }
  }

  private void SetLastPlayTime( int stamp, GameObject obj )
  {
    // 経過タイムの計算
    long now_time = vhs_DataPool.root.GetCurrentTime();
    long friend_time = (long)stamp;
    long elapsed = now_time - friend_time;

    // 文字変更
    vhs_Number num = obj.transform.Find( "Numbers/LastLogin" ).GetComponent<vhs_Number>();
    UILabel label = obj.transform.Find( "Label/LoginTime" ).GetComponent<UILabel>();
    string number;
    // Picks the largest unit still below its next threshold and truncates by integer division, so
    // 59 s shows 0 minutes, 5400 s shows 1 hour and 200000 s shows 2 days.
    if ( elapsed < _TIME_HOUR ) {
      number = ( elapsed / _TIME_MINUTES ).ToString();
      label.text = "分前";
    } else if ( elapsed < _TIME_DAY ) {
      number = ( elapsed / _TIME_HOUR ).ToString();
      label.text = "時間前";
    } else {
      number = ( elapsed / _TIME_DAY ).ToString();
      label.text = "日前";
    }
    num.UpdateNumber( number, vhs_Number.NumberColor.BASECOLOR );
  }


  private void OnNetworkResult_List( string result )
  {
    // Set before the error check so the friend menu is the return target when ReturnScreen is
    // handed along; on error the base screen is still created but no rows are built.
    _returnScreen = vhs_ScreenController.SCREEN_ID.SCREEN_FRIENDMENU;
    if ( CheckNetworkError( result, new Action<string>( ReturnScreen ) ) ) {
      base.CreateScreen();
      return;
    }

    _friend_list = DATAPOOL.root.friend_enum_result.friend_userdata;
    view_friends = _friend_list.Length;

		parent = transform.Find( _FRIEND_PASS ).gameObject;
		// One row per friend, with two-digit indexes in the names, for example Friend_00 and
		// Delete_00, which ButtonClicked parses back.
		_button = new GameObject[ view_friends ];

		for ( int i = 0; i < view_friends; i++ ){
			_button[ i ] = NGUITools.AddChild( parent, _prefabButton );
			_button[ i ].name = _FRIEND_LABEL + i.ToString( "D2" );
      _button[ i ].transform.Find( "Button_Delete" ).gameObject.name = _DELETE_LABEL + i.ToString( "D2" );
			_button[ i ].transform.localPosition = new Vector3( _FRIEND_NUM, i * _BUTTON_BETWEEN, 0.0f );
      // The entry button of the shared row prefab is hidden, because only deletion applies to
      // existing friends.
      _button[ i ].transform.Find( "Button_Entry" ).gameObject.SetActive( false );
		}

		if( view_friends <= _DRAGGABLE_NUM ){
			// With three rows or fewer the drag component is removed, so the list cannot scroll.
			Destroy( parent.GetComponent<UIDraggablePanel>() );
		} 

    // Rows are filled before base.CreateScreen finishes the screen.
    UpdateFriends();
    base.CreateScreen();

    // An empty list opens the prompt handled by GoRecommendScreen; that message needs no name
    // replacement, so null is passed.
    if ( view_friends == 0 ) {
      vhs_DataDialogCommon.SetCommonParam( vhs_DataDialogCommon.COMMON_ID.FRIEND_CHECK_RECOMMEND, null );
      vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON, GoRecommendScreen );
    }
	}

  private void OnNetworkResultDelete( string result )
  {
    // _friendname was saved in ButtonClicked and names the friend in the completion message.
    if ( CheckNetworkError( result ) ) return;

    vhs_DataDialogCommon.ReplaceTable[] replace =
    {
      new vhs_DataDialogCommon.ReplaceTable( "$FRIEND_NAME$", _friendname ),
    };
    vhs_DataDialogCommon.SetCommonParam( vhs_DataDialogCommon.COMMON_ID.FRIEND_COMPLETE_DELETE, replace );
    vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON, CompleteDelete );
  }

  private Texture2D GetImageFromAssetBundle( string name )
  {
    // Looks up whichever downloaded bundle holds the asset, and returns null when none does or
    // when the asset is not a Texture2D.
    AssetBundle func_asset_bundle = VGDownloader.DownloadManager.FindContainsAsset( name );
    if ( func_asset_bundle != null ) {
      return func_asset_bundle.Load( name, typeof( Texture2D ) ) as Texture2D;
    }
    return null;
  }
}
