/*
 * Shows a dialog with no content setup, ignores the listener passed in, and releases itself on any
 * button press.
 */
using UnityEngine;
using System;

public class vhs_DialogEquipUP : vhs_DialogBase
{
	public override void CreateScreen(Action<string> listener = null)
	{
		base.CreateScreen(null);
	}

	protected override void ButtonClicked(string btnname)
	{
		switch(btnname)
		{
		case "Button_Back":
			break;
		}
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_EQUIP_UP);
	}
}
