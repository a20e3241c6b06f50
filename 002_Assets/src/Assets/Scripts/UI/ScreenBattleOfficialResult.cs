/*
 * Opens the official battle result dialog before the base screen setup runs; opening the screen
 * adds nothing beyond the base class.
 */
using UnityEngine;
using staticdata;

public class vhs_ScreenBattleOfficialResult : vhs_ScreenBase
{	
	
	public override void CreateScreen()
	{
		vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_BATTLE_OFFICIAL_RESULT,null);
		
		base.CreateScreen();
	}
	
	/// <summary>
	/// Raises the open screen event.
	/// </summary>
	public override void OnOpenScreen()
	{
		base.OnOpenScreen();
	}
}
