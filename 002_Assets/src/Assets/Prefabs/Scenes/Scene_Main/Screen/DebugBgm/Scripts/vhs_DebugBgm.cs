/*
 * Debug screen that lists the tracks of _BGM_NAME as buttons under Panel_ScrollMenu and plays the
 * chosen one through the sound controller. It also has buttons to stop playback, open the sound
 * menu dialog and return to the debug menu.
 */
using UnityEngine;

public class vhs_DebugBgm : vhs_ScreenBase
{
	public static string[]	_BGM_NAME	=
	{
		"VHS_BGM01v2_MST_IN", "VHS_BGM01v2_MST_LP",	//1
		"VHS_BGM02v2_MST_IN", "VHS_BGM02v2_MST_LP", //2
		"VHS_BGM03_MST_IN", "VHS_BGM03_MST_LP",		//3
		"VHS_BGM04_MST_IN", "VHS_BGM04_MST_LP",		//4
		"VHS_BGM05_MST_IN", "VHS_BGM05_MST_LP",		//5
		"VHS_BGM06_MST_IN", "VHS_BGM06_MST_LP",		//6
	};
	public static int _BGM_FILE_OFFSET = 2;
	string			_BUTTON_LABEL = "Debug_";
	public	GameObject	_prefabButton;
	GameObject[]	_button;

	public override void CreateScreen()
	{
		// Names come in intro and loop pairs, so 12 entries give 6 buttons labelled BGM01 to BGM06
		// and named Debug_00 to Debug_05.
		int	maxcount = (_BGM_NAME.Length/2);
		int	num = 0;
		_button = new GameObject[maxcount];
		GameObject	parent = transform.Find("Camera/Anchor/Panel_ScrollMenu").gameObject;
		for (int i=0;i<maxcount;i++)
		{
			_button[i] = NGUITools.AddChild(parent, _prefabButton);
			UILabel	label = _button[i].transform.Find("Label").GetComponent<UILabel>();
			label.text = "BGM"+(i+1).ToString("D2");
			_button[i].name = _BUTTON_LABEL+i.ToString("D2");
			num+=1;
		}

		base.CreateScreen();
	}
	void ButtonClicked(string btnname)
	{
		switch (btnname)
		{
			case "Button_Back":
				vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.DEBUG_MENU);
				break;

			case "Button_Stop_Bgm":
				vhs_Controller.root.soundController.StopBGM();
				break;

			case "Button_Sound_Menu":
				vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_SOUND_MENU, null);
				break;

			default:
				// The zero-based index goes to PlayBGM, so Debug_02, labelled BGM03, passes 2.
				int	num = System.Int32.Parse(btnname.Substring(_BUTTON_LABEL.Length));
				vhs_Controller.root.soundController.PlayBGM(num);
				break;
		}	
	}
}
