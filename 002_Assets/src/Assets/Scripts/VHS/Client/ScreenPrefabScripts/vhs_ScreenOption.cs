/*
 * Shows and stores the sound settings. CreateScreen sets each on/off checkbox pair from the values
 * in vhs_LocalData. ButtonClicked writes 1 or 0 back to the same store when a toggle is pressed,
 * and starts or stops background music to match.
 */
using UnityEngine;

public class vhs_ScreenOption : vhs_ScreenBase
{
//=============================================================================
// .NET
//-----------------------------------------------------------------------------

//=============================================================================
// CONST
//-----------------------------------------------------------------------------

	//==========================================================================
	// INSTANCE
	//--------------------------------------------------------------------------
	// Use this for initialization
	public override void CreateScreen()
	{
		UICheckbox _audioButton_on = transform.Find("Camera/Anchor/Panel_Button/Bgm/Button_Bgm_On").GetComponent<UICheckbox>();
		UICheckbox _audioButton_off = transform.Find("Camera/Anchor/Panel_Button/Bgm/Button_Bgm_Off").GetComponent<UICheckbox>();
		// Only a stored 1 counts as on; any other value checks the Off box.
		if( vhs_LocalData.root.GetBGM() == 1 )
		{
			_audioButton_on.isChecked = true;
			_audioButton_off.isChecked = false;
		}
		else
		{
			_audioButton_on.isChecked = false;
			_audioButton_off.isChecked = true;
		}

		UICheckbox _se_on = transform.Find("Camera/Anchor/Panel_Button/Se/Button_Se_On").GetComponent<UICheckbox>();
		UICheckbox _se_off = transform.Find("Camera/Anchor/Panel_Button/Se/Button_Se_Off").GetComponent<UICheckbox>();
		if( vhs_LocalData.root.GetSE() == 1 )
		{
			_se_on.isChecked = true;
			_se_off.isChecked = false;
		}
		else
		{
			_se_on.isChecked = false;
			_se_off.isChecked = true;
		}

		UICheckbox _push_on = transform.Find("Camera/Anchor/Panel_Button/Push/Button_Push_On").GetComponent<UICheckbox>();
		UICheckbox _push_off = transform.Find("Camera/Anchor/Panel_Button/Push/Button_Push_Off").GetComponent<UICheckbox>();
		// The push notification boxes always open as on; no stored value is read for them, and
		// their clicks change nothing.
		_push_on.isChecked = true;
		_push_off.isChecked = false;

		base.CreateScreen();
	}

	private void ButtonClicked(string btnname )
	{
		switch(btnname)
		{
		case "Button_Back":
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_SUBMENU);
			break;
		case "Button_Bgm_On":
			vhs_LocalData.root.SetBGM(1);
			// Replays the track held in requestBgm, which the Off case below fills in.
			vhs_Controller.root.soundController.PlayBGM(vhs_Controller.root.soundController.requestBgm);
			break;
		case "Button_Bgm_Off":
			vhs_LocalData.root.SetBGM(0);
			// lastBgm is read before StopBGM and written to requestBgm afterwards, so a later On
			// press resumes the track that was playing.
			var lastBgm = vhs_Controller.root.soundController.lastBgm;
			vhs_Controller.root.soundController.StopBGM();
			vhs_Controller.root.soundController.requestBgm = lastBgm;
			break;
		case "Button_Se_On":
			// Only the stored flag changes here; no sound is started or stopped.
			vhs_LocalData.root.SetSE(1);
			break;
		case "Button_Se_Off":
			vhs_LocalData.root.SetSE(0);
			break;
		case "Button_Push_On":
		case "Button_Push_Off":
		default:
			break;
		}
	}
}
