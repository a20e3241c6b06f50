/*
 * Handles the take-over code screen. Accept logs the typed code, loads the confirmation text into
 * the common dialog parameters and opens that dialog with OnUseItem as its listener. Ok then moves
 * to the code confirmation screen, and Back returns to the sub menu.
 */
using UnityEngine;

public class vhs_ScreenTakeOverCode : vhs_ScreenBase
{
//=============================================================================
// .NET
//-----------------------------------------------------------------------------

//=============================================================================
// CONST
//-----------------------------------------------------------------------------

	//==========================================================================
	// INSTANCE
	//--------------------------------------------------------------------------
	// Use this for initialization
	public override void CreateScreen()
	{
		base.CreateScreen();
	}

	private void ButtonClicked(string btnname )
	{
		switch(btnname)
		{
		case "Button_Back":
			vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_SUBMENU );
			break;
		case "Button_Accept":
			Debug.Log("ButtonClicked() btnname = " + btnname );
			// The code is read here only for the log; nothing is stored before the dialog opens.
			UILabel _label = transform.Find("Camera/Anchor/Panel_CodeInput/Input_Area/Label").gameObject.GetComponent<UILabel>();	// テキスト
			Debug.Log("INPUT CODE = " + _label.text );

			vhs_DataDialogCommon.SetCommonParam( vhs_DataDialogCommon.COMMON_ID.TAKEOVERCODE_SETTINGC_ONFIRM );
			vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON , OnUseItem );
			break;
		}
	}

	public void OnUseItem( string btnname )
	{
		// The dialog is released for any button before the switch, so a cancel just closes it.
		vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON );
		switch(btnname)
		{
		case "Button_Ok":
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_CODECONFIRM);
			break;
		}
	}
	
	/// <summary>
	/// Releases the common dialog and opens the item list, regardless of the pressed button.
	/// </summary>
	public void OnUpdateItem( string btnname )
	{
		vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON );
		vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_ITEMLIST);
	}
}
