//
// Œ±”õˆê——”wŒi‰æ–Ê
//
using UnityEngine;
using System.Collections.Generic;

/// @cond
public class cyvivan_ScreenJobList : cyvivan_ScreenJobListBase {
	/// @cond
	private static Dictionary<string, int> um;
	/// @endcond

	public cyvivan_ScreenJobList() {}

	public override void CreateScreen() {

		if( cyvivan_DataCharacter.root._joblistBack == cyvivan_ScreenController.SCREEN_ID.SCREEN_CHARACTERTOP ) {
			cyvivan_Controller.root.mainStatus.SetBoard( "place_graduate" );
		} else {
			cyvivan_Controller.root.mainStatus.SetBoard( "place_list" );
		}
		cyvivan_Controller.root.screenController.PlaceBoardEnabled( true );

		InitializeJobList();
		UpdateJobList();

		if( cyvivan_DataCharacter.root._useBackup ) {
			_panelMenu.transform.localPosition = cyvivan_DataCharacter.root._jobPosition;
			_panelMenu.GetComponent< UIPanel >().clipRange = cyvivan_DataCharacter.root._jobClipRange;
			cyvivan_DataCharacter.root._useBackup = false;
		}

		base.CreateScreen();
	}

	public override void ButtonClicked( string btnname ) {

		switch( btnname ) {
		case "Button_Back":
			cyvivan_Controller.root.screenController.SetScreen( cyvivan_DataCharacter.root._joblistBack );
			break;
		case "Button_Sort":
			base.ButtonClicked( btnname );	// •œ‹A
			break;
		default:
			{
				int id = int.Parse( btnname.Substring(_BUTTON_LABEL.Length) );
				cyvivan_DataCharacter.root._jobPosition = _panelMenu.transform.localPosition;
				cyvivan_DataCharacter.root._jobClipRange = _panelMenu.GetComponent< UIPanel >().clipRange;
				cyvivan_DataCharacter.root._jobdetailScreen = cyvivan_ScreenController.SCREEN_ID.SCREEN_STATUS_JOB_MUSUME;
				cyvivan_DataCharacter.root._jobdetailBack = cyvivan_ScreenController.SCREEN_ID.SCREEN_JOBLIST;
				cyvivan_DataCharacter.root._musume = _jobdata[id]._param;
				cyvivan_DataCharacter.root._musumejob = _jobdata[id]._data;
				cyvivan_DataCharacter.root._playername = "";
				cyvivan_Controller.root.screenController.SetScreen( cyvivan_ScreenController.SCREEN_ID.SCREEN_STATUS_JOB_MUSUME );
			}
			break;
		}
	}
}
/// @endcond
