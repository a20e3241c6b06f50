/*
 * Fills the help dialog from shared data and routes its button presses. CreateScreen reads the
 * current vhs_DataDialogCommon parameters for the message and the three button sprites, takes the
 * title from the common help title, hides any button whose sprite name is empty, and renames each
 * button through GetButtonName before handing the listener to the base. ButtonClicked then either
 * forwards the pressed name to that listener or, when none is set, releases the help dialog
 * itself.
 */
using System;
using UnityEngine;

public class vhs_DialogHelp : vhs_DialogBase
{
	//=============================================================================
	// .NET
	//-----------------------------------------------------------------------------
	
	//=============================================================================
	// CONST
	//-----------------------------------------------------------------------------
	private int		BUTTON_C				= 1;
	/// <summary>
	/// Indices into the _buttons array built in CreateScreen, which lists Button_R, Button_C and
	/// Button_L in that order.
	/// </summary>
	private int		BUTTON_L				= 2;
	private int 	BUTTON_R 				= 0;

	
	//==========================================================================
	// INSTANCE
	//--------------------------------------------------------------------------
	// Use this for initialization
	public override void CreateScreen( Action<string> listener = null )
	{
		//audio SE
		vhs_Controller.root.soundController.PlaySE( 3);

		GameObject[] _buttons = new GameObject[]{
			transform.Find("Anchor/Panel_Button/Button_R").gameObject,
			transform.Find("Anchor/Panel_Button/Button_C").gameObject,
			transform.Find("Anchor/Panel_Button/Button_L").gameObject };
		GameObject  _buttonR = transform.Find("Anchor/Panel_Button/Button_R/Label").gameObject;
		GameObject  _buttonC = transform.Find("Anchor/Panel_Button/Button_C/Label").gameObject;
		GameObject  _buttonL = transform.Find("Anchor/Panel_Button/Button_L/Label").gameObject;

		UILabel _label = transform.Find("Anchor/Panel_Window/Label").gameObject.GetComponent<UILabel>();
		//本文テキスト
		string screen = vhs_Controller.root.screenController.GetCurrentScreen().ToString();
		// Help pages opened from the child help menu get left-aligned body text; every other
		// screen keeps the label's prefab pivot.
		if( screen == "SCREEN_HELP_MENU_CHILD")
		{
			_label.pivot = UIWidget.Pivot.Left;
		}

		vhs_DataDialogCommon.DialogCommonParam _param = vhs_DataDialogCommon.GetParam();

		UILabel _labelTitle	= transform.Find("Anchor/Panel_Window/Label_Title").gameObject.GetComponent<UILabel>();

		_labelTitle.text = vhs_DataCommon.root.helpTitle;

		_buttonR.GetComponent<UISprite>().spriteName = _param._buttonR;
		// An empty sprite name hides the whole button, and GetButtonName then yields "Button_None"
		// for it.
		_buttons[BUTTON_R].SetActive( _param._buttonR != string.Empty );
		_buttons[BUTTON_R].name = GetButtonName( _param._buttonR );
		
		_buttonC.GetComponent<UISprite>().spriteName = _param._buttonC;
		_buttons[BUTTON_C].SetActive( _param._buttonC != string.Empty );
		_buttons[BUTTON_C].name = GetButtonName( _param._buttonC );
		
		_buttonL.GetComponent<UISprite>().spriteName = _param._buttonL;
		_buttons[BUTTON_L].SetActive( _param._buttonL != string.Empty );
		_buttons[BUTTON_L].name = GetButtonName( _param._buttonL );
		
		_label.text = _param._message;
		
		// Runs last, after every widget has been filled in from the parameters.
		base.CreateScreen( listener );
	}

	// ダイアログで使用する文字列からボタンの名前を取得する
	private string GetButtonName( string imagename )
	{
		// Maps a sprite name to the object name that clicks report, e.g. "button_M_OK" becomes
		// "Button_Ok"; unknown or empty names give "Button_None".
		switch( imagename )
		{
		case "button_enter":
			return "Button_Accept";
		case "button_back":
			return "Button_Back";
		case "button_M_cancel":
			return "Button_Cancel";
		case "button_M_OK":
			return "Button_Ok";
		default:
			return "Button_None";
		}
	}
	
	// =============================================
	// ダイアログを閉じる処理
	// =============================================
	public override void CloseScreen()
	{
		OnCloseScreen();
	}

	protected override void OnCloseScreen()
	{
		vhs_Controller.root.dialogController.OnCloseScreen(this.gameObject);
	}

	protected override void ButtonClicked( string buttonname )
	{
		switch( buttonname )
		{
		case "Button_Back":
			vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_HELP );
			break;
		}
		// With a listener, only Back closes the dialog here, and other buttons leave closing to
		// the listener; without one, any press releases the dialog.
		if( _listener != null )
		{
			_listener( buttonname );
		}
		else
		{
			vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_HELP );
		}
	}
}
