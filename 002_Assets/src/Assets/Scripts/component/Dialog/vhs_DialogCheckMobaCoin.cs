/*
 * Shows the coin shortage common dialog whenever a coin check is asked for, ignoring the amount
 * and always returning false; any button just releases that dialog.
 */
using UnityEngine;

public class vhs_DialogCheckMobaCoin
{
	public static readonly vhs_DialogCheckMobaCoin root = new vhs_DialogCheckMobaCoin();
	
	public bool CheckMobaCoin( int usecoin )
	{
		vhs_DataDialogCommon.SetCommonParam( vhs_DataDialogCommon.COMMON_ID.MOBACOIN_SHORTAGE, null );
		vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON, OnMobaCoinShortage );
		
		return false;
	}
		
	public void OnMobaCoinShortage( string buttonname )
	{
		switch(buttonname){
		case "Button_Ok":
			break;
		}
		
		vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON );
	}
}
