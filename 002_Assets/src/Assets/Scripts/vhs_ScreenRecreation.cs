/*
 * Recreation building screen whose setup is left entirely to the base class; button clicks take no
 * action.
 */
using UnityEngine;

public class vhs_ScreenRecreation : vhs_ScreenBuildingBase
{
	private string _BUTTON_LABEL = "MENU_";

	private int _BUTTON_VIEW_NUM = 3;

	public GameObject _prefabButton;

	private GameObject[] _button;

	public override void CreateScreen()
	{
		base.CreateScreen();
	}

	public void ButtonClicked(string btnname)
	{
	}
}
