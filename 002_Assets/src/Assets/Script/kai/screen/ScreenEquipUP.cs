/*
 * Builds the equipment list from every costume parameter in the data pool, pairing each one with
 * its static equipment record. Any item button opens the enhance dialog.
 */
using UnityEngine;
using System.Collections.Generic;

public class vhs_ScreenEquipUP : vhs_BaseEquip
{
	public override void CreateScreen()
	{
		//_equipdata
		_equipdata = new List<EquipData>();
		costume_t[] all_costume = vhs_DataPool.root.GetEquipParams ();
		// One button per costume entry; this is set before Initialize runs.
		_buttonnum = all_costume.Length;
		for (int i = 0; i < all_costume.Length; i++) {
			staticdata.equip item = vhs_DataPool.root.GetEquipFromID(all_costume[i].item_id);
			_equipdata.Add (new EquipData (all_costume [i], item));
		}

		Initialize();
		
		//Item
		UpdateItems();

		base.CreateScreen();
	}

	public void ButtonClicked(string btnname)
	{
		switch(btnname)
		{
		case "Button_Back":
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_EQUIPMENU);
			break;

		case "Button_Sort":
			base.ButtonClicked(btnname);
			break;

		default:
			vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_EQUIP_UP, null);
			break;
		}
	}
}
