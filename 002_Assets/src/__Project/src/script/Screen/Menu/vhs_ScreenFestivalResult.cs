/*
 * When this screen opens it plays the festival finish through vhs_EventController, and the
 * callback opens the festival result dialog with no extra data.
 */
using UnityEngine;

public class vhs_ScreenFestivalResult : vhs_ScreenBase
{
	public vhs_ScreenFestivalResult()
	{
	}
	
	public override void CreateScreen()
	{
		base.CreateScreen();
	}
	
	public override void OnOpenScreen()
	{
		vhs_EventController.root.PlayFinishFestival(OnPlayFinishFestival);
		base.OnOpenScreen();
	}
	
	private void OnPlayFinishFestival(string result)
	{
		vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_FESTIVAL_RESULT, null);
	}
	
	public override void OnCloseScreen()
	{
	}
}
