/*
 * Shows friend suggestions from the server, one row per suggested user, and lets the player send a
 * friend request or open a suggested user's detail view. A fresh visit chains two requests: first
 * the friend list, for the current count and the maximum, then the suggestions, with
 * OnNetworkResult_Recommend building and filling the rows. Opening a detail view saves the
 * suggestion list and the scroll state in static fields. CreateScreen restores from these without
 * any request when the previous screen is the detail screen. A friend request goes from the
 * confirm dialog (OnEntry) to the server call and then the completion dialog (CompleteEntry), with
 * _selectindex and _friendname carried between them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// フレンドおすすめ画面クラス
/// </summary>
public class vhs_ScreenFriendRecommend : vhs_ScreenBase {

	private const string	 _FRIEND_LABEL	= "Friend_";
	private const string	 _ENTRY_LABEL	  = "Entry_";
  private const string	 _FRIEND_PASS	= "Camera/Anchor/Panel_Menu";
	private const float		 _BUTTON_BETWEEN = -170.0f;
  /// <summary>
  /// Base that ext_friend is added to for the maximum shown, so ext_friend 5 gives 15.
  /// </summary>
  private const int     _FRIEND_VIEW_MAX = 10;
  private const int     _DRAGGABLE_NUM = 3;
  private const long    _TIME_MINUTES = 60;
  private const long    _TIME_HOUR = 60 * 60;
  private const long    _TIME_DAY = 60 * 60 * 24;

	public  GameObject		   _prefabButton;
	private GameObject	     _parent;
	private GameObject[]     _button;
  private friend_userdata_t[] _friend_list;
  private List<friend_userdata_t> _suggestion_friend;
  private int             _view_friends;
  private int             _selectindex;
  private string          _friendname;

  /// <summary>
  /// Static fields outlive this screen object, so they carry the suggestions, friend count, maximum
  /// and scroll state across a trip to the detail screen and back.
  /// </summary>
  private static List<friend_userdata_t> _suggestion_keep;
  private static int             _user_friend_num;
  private static int             _user_friend_max;
  private static Vector3         _scroll_pos;
  private static Vector4         _scroll_clip;

  //--------------------
  // Publicメンバ関数
  //--------------------
  /// <summary>
  /// 生成
  /// </summary>
  public override void CreateScreen()
  {
    // The return path is taken only when the last screen equals the status screen chosen in
    // OnNetworkResult_Detail; any other previous screen leads to a full reload.
    if ( vhs_Controller.root.screenController.GetLastScreen() == vhs_DataCharacter.root._jobdetailScreen ) {
      _suggestion_friend = new List<friend_userdata_t>();
      // Reuses the kept list itself, so the static field and _suggestion_friend now refer to the
      // same List object.
      _suggestion_friend = _suggestion_keep;
      _view_friends = _suggestion_friend.Count;

      _parent = transform.Find( _FRIEND_PASS ).gameObject;
      _button = new GameObject[ _view_friends ];

      for ( int i = 0; i < _view_friends; i++ ){
        _button[ i ] = NGUITools.AddChild( _parent, _prefabButton );
        _button[ i ].name = _FRIEND_LABEL + i.ToString( "D2" );
        _button[ i ].transform.Find( "Button_Entry" ).gameObject.name = _ENTRY_LABEL + i.ToString( "D2" );
        _button[ i ].transform.Find( "Button_Delete" ).gameObject.SetActive( false );
      }

      // The scroll offset and clip range are put back after the rows exist, so the list reopens
      // where the player left it.
      transform.Find( _FRIEND_PASS ).gameObject.transform.localPosition = _scroll_pos;
      transform.Find( _FRIEND_PASS ).GetComponent<UIPanel>().clipRange = _scroll_clip;

      if ( _view_friends <= _DRAGGABLE_NUM ) {
        Destroy( _parent.GetComponent<UIDraggablePanel>() );


      }

      // The friend count and maximum shown come from the static values of the earlier load,
      // because no request is made on this path.
      UpdateFriends();
      base.CreateScreen();
    } else {
      // Fresh visit: the friend list request comes first, and OnNetworkResult_List then starts the
      // suggestion request.
      vhs_Controller.root.networkController.GetFriendList( OnNetworkResult_List );
    }
  }


  //--------------------
  // Privateメンバ関数
  //--------------------
  //--------------------
  // Callbackメンバ関数
  //--------------------
  public void ButtonClicked( string btnname )
  {
    // Entry buttons are matched before the switch because a name such as "Entry_02" would
    // otherwise reach the default case and open the detail view.
    if( btnname.IndexOf( _ENTRY_LABEL ) != -1 ){
      _selectindex = int.Parse( btnname.Substring( _ENTRY_LABEL.Length ) );
      _friendname   = _suggestion_friend[_selectindex].name;
      vhs_DataDialogCommon.ReplaceTable[] _replace =
      {
        new vhs_DataDialogCommon.ReplaceTable( "$FRIEND_NAME$", _friendname ),
      };
      vhs_DataDialogCommon.SetCommonParam( vhs_DataDialogCommon.COMMON_ID.FRIEND_CHECK_ENTRY, _replace );
      vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON, OnEntry );
      return;
    }

    switch( btnname ){
    case "Button_Back":   // 戻るボタン
      vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_FRIENDMENU );
      break;
    default:              // プレイヤーボタン
      // Any other name is taken as a row name such as "Friend_02" and parsed to index 2; a
      // non-numeric suffix makes int.Parse throw.
      int select = int.Parse( btnname.Substring( _FRIEND_LABEL.Length ) );
      string uid = _suggestion_friend[ select ].uid;
      vhs_Controller.root.networkController.GetFriendDetail( uid, OnNetworkResult_Detail );

      // The list and scroll state are saved for the return path in CreateScreen; these lines run
      // right after the request is started, not in its callback.
      _suggestion_keep = new List<friend_userdata_t>();
      _suggestion_keep = _suggestion_friend;
      _scroll_pos   = transform.Find( _FRIEND_PASS ).gameObject.transform.localPosition;
      _scroll_clip  = transform.Find( _FRIEND_PASS ).GetComponent<UIPanel>().clipRange;
      break;
    }
  }

  public void OnEntry( string btnname )
  {
    switch( btnname ){
    case "Button_Ok":    // 申請ボタン
      // Sends the request for the user saved by ButtonClicked; OnNetworkResultEntry shows the
      // completion dialog when no error is reported.
      vhs_Controller.root.networkController.RequestFriend( _suggestion_friend[_selectindex].uid, OnNetworkResultEntry );
      break;
    case "Button_Cancel":   // キャンセルボタン
      vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON );
      break;
    }
  }

  private void CompleteEntry( string btnname )
  {
    switch( btnname ){
    case "Button_Ok":   // OKボタン
      vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON );
      // After a successful request the recommendation screen is requested again.
      vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_FRIENDRECOMMEND );
      break;
    }
  }

  private void UpdateFriends()
  {
    // フレンド情報更新
    for ( int i = 0; i < _view_friends; i++ ) {
      UILabel name = _button[ i ].transform.Find( "Label/Name" ).GetComponent<UILabel>();
      name.text = _suggestion_friend[i].name;

      vhs_Number number = _button[ i ].transform.Find( "Numbers/Lv" ).GetComponent<vhs_Number>();
      number.UpdateNumber( _suggestion_friend[i].level.ToString(), vhs_Number.NumberColor.YELLOW );

      SetLastPlayTime( _suggestion_friend[i].stamp, _button[ i ] );

      string jobicon = "icon_pc_" + vhs_DataPool.root.GetJobFromID( _suggestion_friend[i].job_id ).jobicon.ToString();
      UITexture icon = _button[ i ].transform.Find( "Texture" ).GetComponent<UITexture>();
      icon.mainTexture = GetImageFromAssetBundle( jobicon );

      // Rows are positioned here rather than when they are created, 170 units apart going down, so
      // row 3 is at y = -510.
      _button[ i ].transform.localPosition = new Vector3( 0.0f, i * _BUTTON_BETWEEN, 0.0f );
    }

    vhs_Number max = transform.Find( "Camera/Anchor/Panel_Numbers/Numbers_Max" ).GetComponent<vhs_Number>();
    vhs_Number num = transform.Find( "Camera/Anchor/Panel_Numbers/Numbers_Num" ).GetComponent<vhs_Number>();

    // Shows the player's own friend count and maximum, not the number of suggestions.
    max.UpdateNumber( _user_friend_max.ToString(), vhs_Number.NumberColor.WHITE );
    num.UpdateNumber( _user_friend_num.ToString(), vhs_Number.NumberColor.WHITE );
  }

  private void CreateButton()
  {
    _parent         = transform.Find( _FRIEND_PASS ).gameObject;
    _button = new GameObject[_view_friends];

    // フレンドボタン生成
    for ( int i = 0; i < _view_friends; i++ ) {
      _button[ i ] = NGUITools.AddChild( _parent, _prefabButton );
      _button[ i ].name = _FRIEND_LABEL + i.ToString( "D2" );
      _button[ i ].transform.Find( "Button_Entry" ).gameObject.name = _ENTRY_LABEL + i.ToString( "D2" );
      _button[ i ].transform.Find( "Button_Delete" ).gameObject.SetActive( false );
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
    UILabel	   label = obj.transform.Find( "Label/LoginTime" ).GetComponent<UILabel>();
    string number;
    // Uses the same thresholds as the friend list: under 3600 s shows whole minutes, under 86400 s
    // whole hours, and otherwise whole days, so 7200 s shows 2 hours.
    if ( elapsed < _TIME_HOUR ) {
      number = (elapsed / _TIME_MINUTES).ToString();
      label.text = "分前";
    } else if ( elapsed < _TIME_DAY ) {
      number = (elapsed / _TIME_HOUR).ToString();
      label.text = "時間前";
    } else {
      number = (elapsed / _TIME_DAY).ToString();
      label.text = "日前";
    }
    num.UpdateNumber( number, vhs_Number.NumberColor.BASECOLOR );
  }

  private void OnNetworkResult_List( string result )
  {
    // The friend menu is set as the return target before each check; on error the base screen is
    // created with no rows.
    _returnScreen = vhs_ScreenController.SCREEN_ID.SCREEN_FRIENDMENU;
    if ( CheckNetworkError( result, new Action<string>( ReturnScreen ) ) ) {
      base.CreateScreen();
      return;
    }

    _friend_list = DATAPOOL.root.friend_enum_result.friend_userdata;
    // Only the count is taken from the friend list; it and the maximum are stored statically for
    // the return path.
    _user_friend_num = _friend_list.Length;
    _user_friend_max = _FRIEND_VIEW_MAX + DATAPOOL.root.userdata.ext_friend;

    vhs_Controller.root.networkController.GetFriendRecommend( OnNetworkResult_Recommend );
  }

	private void OnNetworkResult_Recommend( string result ){
    _returnScreen = vhs_ScreenController.SCREEN_ID.SCREEN_FRIENDMENU;
    if ( CheckNetworkError( result, new Action<string>( ReturnScreen ) ) ) {
      base.CreateScreen();
      return;
    }

    _suggestion_friend = new List<friend_userdata_t>();

    // Copies the suggestion array into a List so it can be kept and reused later through
    // _suggestion_keep.
    for ( int i = 0; i < DATAPOOL.root.friend_suggestion_result.suggestion_userdata.Length; i++ ) {
      _suggestion_friend.Add( DATAPOOL.root.friend_suggestion_result.suggestion_userdata[ i ] );
    }

    _view_friends = _suggestion_friend.Count;

    _parent = transform.Find( _FRIEND_PASS ).gameObject;
    _button = new GameObject[ _view_friends ];

    for ( int i = 0; i < _view_friends; i++ ){
      _button[ i ] = NGUITools.AddChild( _parent, _prefabButton );
      _button[ i ].name = _FRIEND_LABEL + i.ToString( "D2" );
      _button[ i ].transform.Find( "Button_Entry" ).gameObject.name = _ENTRY_LABEL + i.ToString( "D2" );
      // The delete button of the shared row prefab is hidden, because only entry applies to
      // suggestions.
      _button[ i ].transform.Find( "Button_Delete" ).gameObject.SetActive( false );
    }

    // With three rows or fewer the drag component is removed, so the list cannot scroll.
    if( _view_friends <= _DRAGGABLE_NUM ){
      Destroy( _parent.GetComponent<UIDraggablePanel>() );
    }

    UpdateFriends();
    base.CreateScreen();
	}

  private void OnNetworkResultEntry( string result )
  {
    // _friendname, saved in ButtonClicked, names the user in the completion message.
    if ( CheckNetworkError( result ) ) return;

    vhs_DataDialogCommon.ReplaceTable[] replace =
    {
      new vhs_DataDialogCommon.ReplaceTable( "$FRIEND_NAME$", _friendname ),
    };
    vhs_DataDialogCommon.SetCommonParam( vhs_DataDialogCommon.COMMON_ID.FRIEND_COMPLETE_ENTRY, replace );
    vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON, CompleteEntry );
  }

  private void OnNetworkResult_Detail( string result )
  {
    if ( CheckNetworkError( result ) ) return;

    vhs_DataCharacter.root._jobdetailScreen     = vhs_ScreenController.SCREEN_ID.SCREEN_STATUS_MUSUME;
    // Uses the same status screen choice as the friend list, but the back target is this screen,
    // which then comes back through the restore path in CreateScreen.
    vhs_DataCharacter.root._jobdetailBack       = vhs_ScreenController.SCREEN_ID.SCREEN_FRIENDRECOMMEND;
    vhs_DataCharacter.root._musume              = DATAPOOL.root.friend_info_result.friend_musume;
    vhs_DataCharacter.root._musumejob           = vhs_DataPool.root.GetJobFromID( DATAPOOL.root.friend_info_result.friend_musume.job_id );
    if ( vhs_DataCharacter.root._musumejob.jobnumber != 0 ) { 
      vhs_DataCharacter.root._jobdetailScreen   = vhs_ScreenController.SCREEN_ID.SCREEN_STATUS_JOB_MUSUME;
    }
    vhs_DataCharacter.root._playername          = DATAPOOL.root.friend_info_result.friend_userdata.name;
    vhs_Controller.root.screenController.SetScreen( vhs_DataCharacter.root._jobdetailScreen );
  }

  private Texture2D GetImageFromAssetBundle( string name )
  {
    // Returns null when no downloaded bundle holds the asset or when it is not a Texture2D; the
    // icon is then left without a texture.
    AssetBundle func_asset_bundle = VGDownloader.DownloadManager.FindContainsAsset( name );
    if( func_asset_bundle != null ){
      return func_asset_bundle.Load( name, typeof( Texture2D ) ) as Texture2D;
    }
    return null;
  }

}
