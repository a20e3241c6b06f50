/*
 * Opens the equipment detail dialog each time this screen opens, before the base open handling
 * runs.
 */
using UnityEngine;

public class vhs_ScreenEquipDetail : vhs_ScreenBase
{
	public override void CreateScreen()
	{
		base.CreateScreen ();
	}
	
	public override void OnOpenScreen()
	{
		vhs_Controller.root.dialogController.SetDialog (vhs_DialogController.DIALOG_ID.DIALOG_EQUIP_DETAIL, null);
		base.OnOpenScreen ();
	}
}
