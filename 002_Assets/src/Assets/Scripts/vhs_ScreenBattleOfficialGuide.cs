/*
 * Guide screen whose only handled button, Button_Back, returns to the official battle top screen.
 */
using UnityEngine;

public class vhs_ScreenBattleOfficialGuide : vhs_ScreenBase
{
	public override void CreateScreen()
	{
		base.CreateScreen();
	}

	public void ButtonClicked( string btnname )
	{
		switch( btnname )
		{
			case "Button_Back":
				vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_BATTLE_OFFICIAL_TOP );
				break;
		}
	}
}
