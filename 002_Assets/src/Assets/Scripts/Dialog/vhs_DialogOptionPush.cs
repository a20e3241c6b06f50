/*
 * Push-notification settings dialog with two on/off checkbox pairs, one for AP and one for Rev,
 * backed by slots 3 and 6 of the shared _option_check array. CreateScreen reads those slots into
 * the checkboxes. OK writes each on box back as 1 or 0, closes this dialog and opens the options
 * dialog again.
 */
using UnityEngine;
using System;

public class vhs_DialogOptionPush : vhs_DialogBase {
	UICheckbox apon, apoff, feson, fesoff, revon, revoff;
	
	public override void CreateScreen(System.Action<string> listener = null) {
		apon = this.transform.Find("Anchor/Button_Common/Ap/Button_Ap_On").GetComponent<UICheckbox>();
		apoff = this.transform.Find("Anchor/Button_Common/Ap/Button_Ap_Off").GetComponent<UICheckbox>();
		// Only a stored 1 counts as on; any other value checks the off box.
		if(vhs_DataCommon.root._option_check[3] == 1) {
			apon.isChecked = true;
			apoff.isChecked = false;
		} else {
			apon.isChecked = false;
			apoff.isChecked = true;
		}
		
		revon = this.transform.Find("Anchor/Button_Common/Rev/Button_Rev_On").GetComponent<UICheckbox>();
		revoff = this.transform.Find("Anchor/Button_Common/Rev/Button_Rev_Off").GetComponent<UICheckbox>();
		if(vhs_DataCommon.root._option_check[6] == 1) {
			revon.isChecked = true;
			revoff.isChecked = false;
		} else {
			revon.isChecked = false;
			revoff.isChecked = true;
		}
		
		base.CreateScreen();
	}
	
	void ButtonClicked(string btnname) {
		
		switch(btnname) {
			case "Button_OK":
				SetLocalSetting();
				vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_OPTION_PUSH);
				vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_OPTION, null);
				break;
			
			default:
				break;
		}
	}
	
	///=============================================================================
	/// <summary>
	/// 設定情報のローカル保存
	/// </summary>
	void SetLocalSetting() {
		// Only the on boxes are read, so the off boxes' own state never reaches the stored values.
		if(apon.isChecked) {
			vhs_DataCommon.root._option_check[3] = 1;
		} else {
			vhs_DataCommon.root._option_check[3] = 0;
		}
		if(revon.isChecked) {
			vhs_DataCommon.root._option_check[6] = 1;
		} else {
			vhs_DataCommon.root._option_check[6] = 0;
		}
	}
}
