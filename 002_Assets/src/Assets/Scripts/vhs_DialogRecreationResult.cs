/*
 * Shows the recreation result after removing the status board and back button. On open, it shows
 * the current day and passes the stored stress change to a screen effect. OK re-enables the main
 * menu, restarts status auto-update and returns to the map.
 */
using System;

public class vhs_DialogRecreationResult : vhs_DialogBase
{
	public override void CreateScreen(Action<string> listener = null)
	{
		vhs_Controller.root.mainStatus.RemoveBoard();
		vhs_Controller.root.screenController.RemoveBackButton();
		base.CreateScreen();
	}

	protected override void OnOpenScreen()
	{
		vhs_Controller.root.mainStatus.SetDate(vhs_DataPool.root.GetDay());
		vhs_Controller.root.screenEffect.UpdateParam(7, vhs_DataRecreation.root.stress, UnityEngine.Vector3.zero);
		base.OnOpenScreen();
	}

	public override void CloseScreen()
	{
		OnCloseScreen();
	}

	protected override void ButtonClicked(string btnname)
	{
		if (btnname == "Button_Ok")
		{
			vhs_Controller.root.mainStatus.ReleaseMainMenuDisabled();
			vhs_Controller.root.mainStatus.StartAutoUpdate(1f);
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_MAP);
		}
	}
}
