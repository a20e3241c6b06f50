/*
 * When this screen opens it asks vhs_EventController to play the festival opening, and the
 * callback then switches to the official group battle screen.
 */
using UnityEngine;

public class vhs_ScreenFestivalOpen : vhs_ScreenBase
{
	public vhs_ScreenFestivalOpen()
	{
	}
		
	public override void CreateScreen()
	{
		base.CreateScreen();
	}
	
	public override void OnOpenScreen()
	{
		vhs_EventController.root.PlayOpenFestival(OnPlayOpenFestival);
		base.OnOpenScreen();
	}
	
	private void OnPlayOpenFestival(string result)
	{
		vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_BATTLE_OFFICIAL_GROUP);
	}
	
	public override void OnCloseScreen()
	{
	}
}
