/*
 * Options dialog for BGM, SE and voice switches, with entry points to push settings and the
 * upgrade dialog. CreateScreen sets each on/off checkbox pair from vhs_LocalData and hides the
 * upgrade controls unless the user's grade maps to Regular. Each switch button writes its local
 * value at once. OK copies the three values into slots 0 to 2 of _option_check, calls SetOption
 * only when JudgeConnectServer returns false, and releases the dialog without waiting for the
 * reply.
 */
using UnityEngine;
using System;

public class vhs_DialogOption : vhs_DialogBase {
	
	MBG_TargetUserGrade _mbg_grade;
	
	public override void CreateScreen(System.Action<string> listener = null) {
		UICheckbox bgmon = this.transform.Find("Anchor/Button_Common/Bgm/Button_Bgm_On").GetComponent<UICheckbox>();
		UICheckbox bgmoff = this.transform.Find("Anchor/Button_Common/Bgm/Button_Bgm_Off").GetComponent<UICheckbox>();
		// Only a stored 1 counts as on; any other value checks the off box.
		if(vhs_LocalData.root.GetBGM() == 1) {
			bgmon.isChecked = true;
			bgmoff.isChecked = false;
		} else {
			bgmon.isChecked = false;
			bgmoff.isChecked = true;
		}
		
		UICheckbox seon = this.transform.Find("Anchor/Button_Common/Se/Button_Se_On").GetComponent<UICheckbox>();
		UICheckbox seoff = this.transform.Find("Anchor/Button_Common/Se/Button_Se_Off").GetComponent<UICheckbox>();
		if(vhs_LocalData.root.GetSE() == 1) {
			seon.isChecked = true;
			seoff.isChecked = false;
		} else {
			seon.isChecked = false;
			seoff.isChecked = true;
		}
		
		UICheckbox voiceon = this.transform.Find("Anchor/Button_Common/Voice/Button_Voice_On").GetComponent<UICheckbox>();
		UICheckbox voiceoff = this.transform.Find("Anchor/Button_Common/Voice/Button_Voice_Off").GetComponent<UICheckbox>();
		if(vhs_LocalData.root.GetVoice() == 1) {
			voiceon.isChecked = true;
			voiceoff.isChecked = false;
		} else {
			voiceon.isChecked = false;
			voiceoff.isChecked = true;
		}
		
		//mbga用のグレードでライセンスを受けるかでupgradeを非活性にする
		_mbg_grade = GetMBGradeFromInt(DATAPOOL.root.mbga_user_grade);
		// Only grade 1 maps to Regular, so every other grade hides both upgrade controls.
		if( _mbg_grade != MBG_TargetUserGrade.MBG_TargetUserGradeRegular ){
			this.transform.Find("Anchor/Panel_Image/UPGRADE").gameObject.SetActive(false);
			this.transform.Find("Anchor/Button_Common/Setting_Upgrade").gameObject.SetActive(false);
		}
		
		// listener is not passed on; the base call gets its default instead.
		base.CreateScreen();
	}
	
	void ButtonClicked(string btnname) {
		
		switch(btnname) {
			case "Button_OK":
				//ローカルでの設定保存
				SetLocalSetting();
				if( !vhs_DataCommon.root.JudgeConnectServer() ){
					vhs_Controller.root.networkController.SetOption(OnNetworkResult);
				}
				vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_OPTION);
				break;
			
			case "Button_Bgm_On":
				vhs_LocalData.root.SetBGM(1 );
				// Switching BGM on starts the town BGM, whatever was playing before.
				vhs_Controller.root.soundController.PlayBGM(vhs_DataBGM.BGM_TOWN);
				break;
			
			case "Button_Bgm_Off":
				vhs_LocalData.root.SetBGM(0 );
				vhs_Controller.root.soundController.StopBGM();
				break;
			
			case "Button_Se_On":
				vhs_LocalData.root.SetSE(1 );
				break;
			
			case "Button_Se_Off":
				vhs_LocalData.root.SetSE(0 );
				break;
			
			case "Button_Voice_On":
				vhs_LocalData.root.SetVoice(1 );
				break;
				
			case "Button_Voice_Off":
				vhs_LocalData.root.SetVoice(0 );
				break;
				
			case "Setting_Push":
				// The push dialog replaces this one; its OK button opens the options dialog again,
				// which reruns CreateScreen.
				vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_OPTION);
				vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_OPTION_PUSH, null);
				break;
				
			case "Setting_Upgrade":
				// Uses the grade worked out in CreateScreen, so it depends on that having run
				// first.
				MobagePlatform.openUpgradeDialog(this._mbg_grade, onDismiss);
				break;
				
			default:
				break;
		}
	}
	
	void onDismiss()
	{
		
	}
	
	///=============================================================================
	/// <summary>
	/// 設定情報のローカル保存
	/// </summary>
	void SetLocalSetting() {
		vhs_DataCommon.root._option_check[0] = vhs_LocalData.root.GetBGM();
		vhs_DataCommon.root._option_check[1] = vhs_LocalData.root.GetSE();
		vhs_DataCommon.root._option_check[2] = vhs_LocalData.root.GetVoice();
	}
	
	///=============================================================================
	/// <summary>
	/// Callback Server
	/// </summary>
	void OnNetworkResult(string result) {
		// Any result other than rc_normal releases the options dialog again; only a normal result
		// saves PlayerPrefs.
		if(result != "rc_normal") {
			vhs_Controller.root.dialogController.ReleaseDialog(
				vhs_DialogController.DIALOG_ID.DIALOG_OPTION
			);
			return;
		}
		
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// 1 maps to Regular, 2 to Premium, and every other value, including 0 and negatives, to
	/// Chairman.
	/// </summary>
	MBG_TargetUserGrade GetMBGradeFromInt( int mbgrade ){
		if( mbgrade == 1 ){
			return MBG_TargetUserGrade.MBG_TargetUserGradeRegular;
		}else if( mbgrade == 2 ){	//Premium
			return MBG_TargetUserGrade.MBG_TargetUserGradePremium;
		}else{	//Executive
			return MBG_TargetUserGrade.MBG_TargetUserGradeChairman;
		}
	}
}
