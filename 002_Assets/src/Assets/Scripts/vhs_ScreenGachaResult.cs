/*
 * Hosts the gacha result dialog. Opening the screen sets DIALOG_GACHA_RESULT before the base open
 * handling, and closing it releases that dialog; creation only defers to the base class.
 */
using UnityEngine;

public class vhs_ScreenGachaResult : vhs_ScreenBase
{

	//==================================================
	//	Method
	//==================================================
    //===========================================================
    //	vhs_ScreenBase
    //===========================================================
    public override void CreateScreen(){
        base.CreateScreen();
    }

    public override void OnOpenScreen(){
        vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_GACHA_RESULT );
        base.OnOpenScreen();

	}
    public override void OnCloseScreen()
    {
        vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_GACHA_RESULT );
    }
}
