/*
 * Lists equipment items after clearing the selected character and job. Back returns to the
 * character top screen, and any other item button opens that item's detail.
 */
using UnityEngine;

public class vhs_ScreenEquipList : vhs_BaseEquip
{
	public override void CreateScreen()
	{
		vhs_DataCharacter.root._musume = null;
		vhs_DataCharacter.root._musumejob = null;

		Initialize();

		//Item
		UpdateItems();

		base.CreateScreen();
	}

	public override void ButtonClicked(string btnname)
	{
		int index;
		switch(btnname)
		{
		case "Button_Back":
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_CHARACTERTOP);
			break;

		case "Button_Sort":
			base.ButtonClicked(btnname);
			break;

		default:
			// The index is the number after the _ITEM_LABEL prefix in the button name, and it
			// selects the entry in _equipdata.
			index = int.Parse(btnname.Substring(_ITEM_LABEL.Length));
			vhs_OpenDetail.OpenItemDetail (_equipdata [index]._param.item_id, _equipdata [index]._param.costume_unique);
			break;
		}
	}
}
