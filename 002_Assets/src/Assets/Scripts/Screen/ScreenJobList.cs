//
// Œ±”õˆê——”wŒi‰æ–Ê
//
using UnityEngine;
using System.Collections.Generic;

/// @cond
public class vhs_ScreenJobList : vhs_ScreenJobListBase {
	/// @cond
	private static Dictionary<string, int> um;
	/// @endcond

	public vhs_ScreenJobList() {}

	public override void CreateScreen() {

		// The board shown depends on which screen opened the list.
		if( vhs_DataCharacter.root._joblistBack == vhs_ScreenController.SCREEN_ID.SCREEN_CHARACTERTOP ) {
			vhs_Controller.root.mainStatus.SetBoard( "place_graduate" );
		} else {
			vhs_Controller.root.mainStatus.SetBoard( "place_list" );
		}
		vhs_Controller.root.screenController.PlaceBoardEnabled( true );

		InitializeJobList();
		UpdateJobList();

		// Restores the scroll position and clip range saved when an entry was opened. The flag is
		// cleared so the restore happens once.
		if( vhs_DataCharacter.root._useBackup ) {
			_panelMenu.transform.localPosition = vhs_DataCharacter.root._jobPosition;
			_panelMenu.GetComponent< UIPanel >().clipRange = vhs_DataCharacter.root._jobClipRange;
			vhs_DataCharacter.root._useBackup = false;
		}

		base.CreateScreen();
	}

	public override void ButtonClicked( string btnname ) {

		switch( btnname ) {
		case "Button_Back":
			vhs_Controller.root.screenController.SetScreen( vhs_DataCharacter.root._joblistBack );
			break;
		case "Button_Sort":
			base.ButtonClicked( btnname );	// •œ‹A
			break;
		default:
			{
				// Saves the panel position and clip range that CreateScreen restores, then opens
				// the job detail screen for this entry with this list as its back target.
				int id = int.Parse( btnname.Substring(_BUTTON_LABEL.Length) );
				vhs_DataCharacter.root._jobPosition = _panelMenu.transform.localPosition;
				vhs_DataCharacter.root._jobClipRange = _panelMenu.GetComponent< UIPanel >().clipRange;
				vhs_DataCharacter.root._jobdetailScreen = vhs_ScreenController.SCREEN_ID.SCREEN_STATUS_JOB_MUSUME;
				vhs_DataCharacter.root._jobdetailBack = vhs_ScreenController.SCREEN_ID.SCREEN_JOBLIST;
				vhs_DataCharacter.root._musume = _jobdata[id]._param;
				vhs_DataCharacter.root._musumejob = _jobdata[id]._data;
				vhs_DataCharacter.root._playername = "";
				vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_STATUS_JOB_MUSUME );
			}
			break;
		}
	}
}
/// @endcond
