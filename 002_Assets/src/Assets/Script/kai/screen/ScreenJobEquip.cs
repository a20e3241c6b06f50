/*
 * Lets the player choose equipment for one slot of the character in
 * vhs_DataCharacter.root._musume. Picking an item the character already wears unequips it. Picking
 * one worn by another character asks for confirmation and then removes it from that character.
 * Picking a free item opens the change dialog. Removals send the full six-entry costume list
 * through networkController.UpdateEquip, and the callbacks either return to the job detail screen
 * or refresh the list.
 */
using UnityEngine;

public class vhs_ScreenJobEquip : vhs_BaseEquip
{
	private string _BUTTON_LABEL = "Item_";
	private string _musume_unique = string.Empty;

	public override void CreateScreen()
	{
		//Place Mark
		if(vhs_DataCharacter.root._musumejob.jobnumber == 0)
		{
			vhs_Controller.root.mainStatus.SetBoard("place_equip");
		}
		else
		{
			vhs_Controller.root.mainStatus.SetBoard("place_graduate");
		}
		vhs_Controller.root.screenController.PlaceBoardEnabled(true);

		_usemask = true;
		_VIEW_NUM = 19;
		_equiptype = vhs_DataCharacter.root._selectequiptype;

		Initialize();

		// Long press is enabled after Initialize, which sets up _icon and _buttonnum.
		for(int i = 0; i < _buttonnum; i++)
		{
			_icon[i].SetLongPress(true);
		}

		//Item
		UpdateItems();

		base.CreateScreen ();

	}

	public void ButtonClicked(string btnname)
	{
		int index;
		switch(btnname)
		{
		case "Button_Back":
			vhs_Controller.root.screenController.SetScreen(vhs_DataCharacter.root._jobdetailScreen);
			break;
			
		case "Button_Delete":
			DeleteEquip();
			break;

		case "Button_Sort":
			base.ButtonClicked(btnname);
			break;

		case "Button_Navigate":
			// no action
			break;

		default:
			// The index is the number after "Item_" in the button name; for example, "Item_7"
			// gives 7.
			index = int.Parse(btnname.Substring(_BUTTON_LABEL.Length));

			//Other
			if (_equipdata[index]._param.musume_unique != string.Empty && _equipdata[index]._param.musume_unique != null)
			{
				if (_equipdata[index]._param.musume_unique == vhs_DataCharacter.root._musume.musume_unique)
				{
					ButtonClicked("Button_Delete");
				}
				else
				{
					_musume_unique = _equipdata[index]._param.musume_unique;

					musume_t musume = vhs_DataPool.root.GetMusumeFromMusumeUniqueID(_musume_unique);
					// Both entries fill "$MUSUME_NAME$" with the other character's name for the
					// confirmation text.
					vhs_DataDialogCommon.ReplaceTable[] replace = new vhs_DataDialogCommon.ReplaceTable[2]{
						new vhs_DataDialogCommon.ReplaceTable("$MUSUME_NAME$",musume.name),
						new vhs_DataDialogCommon.ReplaceTable("$MUSUME_NAME$",musume.name)};
					vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.MUSUME_EQUIP_OUT, replace);
					vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON, OnMusumeEquipOut);
				}
				break;
			}

			//New Equipment
			vhs_DataCharacter.root._changeparam = _equipdata[index]._param;
			vhs_DataCharacter.root._changedata = _equipdata[index]._data;
			vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_CHANGE_EQUIP, null);
			break;
		}
	}


	/// <summary>
	/// Clears the selected slot of the current character. The slot number is mapped through
	/// _SLOT2INDEX to an index into the six costume entries. If that entry is already empty, no
	/// request is sent and the job detail screen is reopened.
	/// </summary>
	private void DeleteEquip()
	{
		string id = vhs_DataCharacter.root._musume.musume_unique;
		avatar_costume_t[] avatar_costume = vhs_DataEquip.root.GetMusumeEquipParams (id);

		int slot = vhs_DataCharacter.root._selectequipslot;
		int eqindex = vhs_DefineJobDetail._SLOT2INDEX[slot];

		string[] costume_unique = new string[6];

		for (int i = 0; i < 6; i++) {
			costume_unique [i] = avatar_costume [i].costume_unique;
		}

		if(costume_unique[eqindex] == null || costume_unique[eqindex] == string.Empty)
		{
			vhs_Controller.root.screenController.SetScreen(vhs_DataCharacter.root._jobdetailScreen);
			return;
		}

		costume_unique[eqindex] = string.Empty;

		vhs_Controller.root.networkController.UpdateEquip(id, costume_unique, OnDleteEquip);
	}

	void OnDleteEquip(string result)
	{
		// When CheckNetworkError reports an error, the screen stays as it is; otherwise the job
		// detail screen is reopened.
		if (CheckNetworkError (result, null)) {
			return;
		}

		vhs_Controller.root.screenController.SetScreen(vhs_DataCharacter.root._jobdetailScreen);
	}

	/// <summary>
	/// On Ok, clears the same slot index on the other character and returns without releasing the
	/// dialog; OnUpdateEquip releases it after the request succeeds. Cancel releases the dialog at
	/// once.
	/// </summary>
	void OnMusumeEquipOut(string buttonname)
	{
		switch(buttonname)
		{
		case "Button_Ok":
			avatar_costume_t[] avatar_costume = vhs_DataEquip.root.GetMusumeEquipParams (_musume_unique);
			int slot = vhs_DataCharacter.root._selectequipslot;
			int eqindex = vhs_DefineJobDetail._SLOT2INDEX[slot];

			string[] costume_unique = new string[6];
			for (int i = 0; i < 6; i++) {
				costume_unique [i] = avatar_costume [i].costume_unique;
			}

			costume_unique[eqindex] = string.Empty;

			vhs_Controller.root.networkController.UpdateEquip(_musume_unique, costume_unique, OnUpdateEquip);
			return;
		case "Button_Cancel":
			break;
		}
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);
	}
	void OnUpdateEquip(string result)
	{
		if (CheckNetworkError (result, null)) {
			return;
		}

		// The item list is rebuilt after a successful update and before the confirmation dialog is
		// released.
		UpdateItems ();

		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);
	}
}
