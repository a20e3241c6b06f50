/*
 * Builds up to five training category buttons from DATAPOOL.root.sd_training and sends the chosen
 * category on to difficulty selection. Each button is named "MENU_" plus a two-digit slot index.
 * ButtonClicked parses that index back out into vhs_DataTraining.root.category. The background
 * fades in only when the previous screen was the puzzle.
 */
using UnityEngine;

public class vhs_ScreenClass : vhs_ScreenBuildingBase
{

    public GameObject _prefabButton;

    /// <summary>
    /// Button name prefix; its length is what ButtonClicked strips before parsing the index.
    /// </summary>
    string	_BUTTON_LABEL	= "MENU_";
	/// <summary>
	/// Only the first five entries of data are read, so sd_training needs at least five elements.
	/// </summary>
	int		_BUTTON_VIEW_NUM = 5;

	GameObject[]	_button;

	staticdata.training[]	data;

	public GameObject _prefabBg;
	GameObject		_screenBg;

	public override void CreateScreen()
	{
		data = DATAPOOL.root.sd_training;

        int length = _BUTTON_VIEW_NUM;
		int buttonnum = 0;
		_button = new GameObject[length];

		GameObject menu = transform.Find("Camera/Anchor/Panel_Menu").gameObject;

        for (int i = 0; i < length; i++)
        {
            // Null or ID 0 entries get no button, but the slot index is kept, so a later button's
            // position and name still match its data index.
            if (data[i] == null || data[i].ID == 0)
            {
                continue;
            }

			_button[i] = NGUITools.AddChild(menu,_prefabButton);
			UILabel textname = _button[i].transform.Find("Label_Name").GetComponent<UILabel>();
			GameObject background = _button[i].transform.Find("Background").gameObject;

            string bgname = string.Empty;
            // The background sprite is chosen by slot index, not by anything in the training data.
            switch (i)
            {
                case 0:
                    bgname = "button_physical"; break;
                case 1:
                    bgname = "button_fighting"; break;
                case 2:
                    bgname = "button_intelligence"; break;
                case 3:
                    bgname = "button_charming"; break;
                case 4:
                    bgname = "button_elegant"; break;
                default:
                    break;
            }
			SetSprite(background,bgname);
			// Buttons are stacked 100 units apart; slot 2 sits at y = -200.
			_button[i].transform.localPosition = new Vector3(0, -100 * i, 0);

			// "D2" pads the index, so slot 3 is named "MENU_03".
			_button[i].name = _BUTTON_LABEL + i.ToString("D2");
			buttonnum += 1;
		}
        
		// Removing the UIDraggablePanel component means the menu panel can no longer be dragged.
		Destroy (transform.Find("Camera/Anchor/Panel_Menu").gameObject.GetComponent<UIDraggablePanel>());

		_screenBg = transform.Find("Camera/Anchor/Panel_Bg").gameObject;
		if (vhs_Controller.root.screenController.GetLastScreen()==vhs_ScreenController.SCREEN_ID.SCREEN_PUZZLE)
		{
			// The zero-duration tween makes the background transparent at once; the next one fades
			// it back to opaque over 0.3 seconds.
			TweenAlpha.Begin(_screenBg, 0, 0);
			TweenAlpha.Begin(_screenBg, 0.3f, 1);
		}

		base.CreateScreen();
	}
	public void ButtonClicked(string btnname)
	{
		switch(btnname){
		case "Button_Back":
            vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_MAP);
			break;
        default:
            // Any other button name is taken as a menu button: "MENU_03" becomes "03" and then 3.
            // A name without a number after the prefix makes int.Parse throw.
            int num = int.Parse(btnname.Substring(_BUTTON_LABEL.Length));
            vhs_DataTraining.root.category = num;
            vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_SELECTDIFFICULTY);
            break;
		}
	}
	/// <summary>
	/// Replaces the base close handling with no action.
	/// </summary>
	public override void OnCloseScreen()
	{
	}
    private void SetSprite(GameObject parent, string name)
    {
        UISprite uisprite = parent.GetComponent<UISprite>();
        uisprite.spriteName = name;
    }

}
