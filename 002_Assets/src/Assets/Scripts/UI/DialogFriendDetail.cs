/*
 * Shows a friend's details and lets the player either delete that friend or send a friend request,
 * depending on which friend screen is current. Creation caches the two action buttons and the
 * friend's name from the shared data pool. A click opens the common dialog with a confirm message,
 * and confirming there shows a completion message. Closing the completion message releases both
 * the common dialog and this detail dialog, while Cancel closes only the common dialog.
 */
using System;
using UnityEngine;

/// <summary>
/// フレンド編成ダイアログボタンクラス
/// </summary>
public class vhs_DialogFriendDetail : vhs_DialogBase {

  /// <summary>
  /// These paths are relative to this dialog's transform. If Find returns null, the .gameObject
  /// access in CreateScreen throws.
  /// </summary>
  private const string	_BUTTON_DELETE_PASS	= "Anchor/Panel_Button/Button_Delete";
  private const string	_BUTTON_ENTRY_PASS	= "Anchor/Panel_Button/Button_Entry";

  private GameObject _button_delete;
  private GameObject _button_entry;

	/// <summary>
	/// This placeholder stays until CreateScreen copies the real name in. Every confirm and
	/// completion message substitutes it for $FRIEND_NAME$.
	/// </summary>
	private string	 friend_name = "xxx";

  //--------------------
  // Publicメンバ関数
  //--------------------
  /// <summary>
  /// 生成
  /// </summary>
  public override void CreateScreen( Action<string> listener = null )
  {
    _button_delete  = transform.Find( _BUTTON_DELETE_PASS ).gameObject;
    _button_entry   = transform.Find( _BUTTON_ENTRY_PASS ).gameObject;
    // The name is read once here, so later messages use the value that was current when the dialog
    // was created.
    friend_name     = DATAPOOL.root.friend_info_result.friend_userdata.name;

    base.CreateScreen( null );

    // The recommend and search screens both show only the request button. On any other screen,
    // neither button's active state is changed here.
    switch( vhs_Controller.root.screenController.GetCurrentScreen() ){
    case vhs_ScreenController.SCREEN_ID.SCREEN_FRIENDLIST:      // フレンド一覧
      _button_delete.SetActive( true );
      _button_entry.SetActive( false );
      break;
    case vhs_ScreenController.SCREEN_ID.SCREEN_FRIENDRECOMMEND:     // フレンドお勧め一覧
      _button_delete.SetActive( false );
      _button_entry.SetActive( true );
      break;
    case vhs_ScreenController.SCREEN_ID.SCREEN_FRIENDSEARCH:      // フレンド検索結果一覧
      _button_delete.SetActive( false );
      _button_entry.SetActive( true );
      break;
    }
  }

  private void OnCreateAvatar( string result = "" ){

  }

  private void Update()
  {

  }

  //--------------------
  // Privateメンバ関数
  //--------------------
  //--------------------
  // Callbackメンバ関数
  //--------------------
  public void ButtonClicked( string btnname )
  {
    // Button names not listed here are ignored.
    switch( btnname ){
    case "Button_Back":     // 戻るボタン
      vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_FRIEND_DETAIL );
      break;
    case "Button_Delete":   // 削除ボタン
      vhs_DataDialogCommon.ReplaceTable[] replace_delete =
      {
        new vhs_DataDialogCommon.ReplaceTable( "$FRIEND_NAME$", friend_name ),
      };
      vhs_DataDialogCommon.SetCommonParam( vhs_DataDialogCommon.COMMON_ID.FRIEND_CHECK_DELETE, replace_delete );
      // OnDelete is passed as the common dialog's callback, so the name of the button pressed
      // there arrives as its argument.
      vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON, OnDelete );
      break;
    case "Button_Entry":    // 申請ボタン
      vhs_DataDialogCommon.ReplaceTable[] replace_entry =
      {
        new vhs_DataDialogCommon.ReplaceTable( "$FRIEND_NAME$", friend_name ),
      };
      vhs_DataDialogCommon.SetCommonParam( vhs_DataDialogCommon.COMMON_ID.FRIEND_CHECK_ENTRY, replace_entry );
      vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON, OnEntry );
      break;
    }
  }

  public void OnDelete( string btnname )
  {
    // The common dialog is released before the switch, so Cancel simply closes it and leaves this
    // detail dialog open.
    vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON );
    switch( btnname ){
    case "Button_Ok":    // 削除ボタン
      vhs_DataDialogCommon.ReplaceTable[] replace_delete =
      {
        new vhs_DataDialogCommon.ReplaceTable( "$FRIEND_NAME$", friend_name ),
      };
      vhs_DataDialogCommon.SetCommonParam( vhs_DataDialogCommon.COMMON_ID.FRIEND_COMPLETE_DELETE, replace_delete );
      // Reopening the common dialog with the completion message chains to OnUpdate, which ends the
      // flow.
      vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON, OnUpdate );
      break;
    case "Button_Cancel":   // キャンセルボタン
      break;
    }
  }

  public void OnEntry( string btnname )
  {
    vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON );
    switch( btnname ){
    case "Button_Ok":    // 申請ボタン
      vhs_DataDialogCommon.ReplaceTable[] replace_entry =
      {
        new vhs_DataDialogCommon.ReplaceTable( "$FRIEND_NAME$", friend_name ),
      };
      vhs_DataDialogCommon.SetCommonParam( vhs_DataDialogCommon.COMMON_ID.FRIEND_COMPLETE_ENTRY, replace_entry );
      vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON, OnUpdate );
      break;
    case "Button_Cancel":   // キャンセルボタン
      break;
    }
  }

  public void OnUpdate( string btnname )
  {
    // Both dialogs are closed whatever button name arrives.
    vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON );
    vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_FRIEND_DETAIL );
  }
}
