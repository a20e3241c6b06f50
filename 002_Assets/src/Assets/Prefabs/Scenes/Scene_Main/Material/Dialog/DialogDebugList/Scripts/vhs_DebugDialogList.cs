/*
 * Dialog that shows one button per string in vhs_DataDebug.root.datalist, each named Debug_ plus a
 * two-digit index. Clicking one stores that string and asks the dialog controller to release
 * DEBUG_LIST. OnCloseScreen notifies the controller and then hands the stored string to _listener,
 * which gets null when nothing was chosen.
 */
using UnityEngine;

public class vhs_DebugDialogList : vhs_DialogBase
{
	string			_BUTTON_LABEL = "Debug_";
	public	GameObject	_prefabButton;
	GameObject[]	_button;
	string[]		_data;
	string			_select;

	public override void CreateScreen(System.Action<string> listener = null )
	{
		_data = vhs_DataDebug.root.datalist;
		int	maxcount = _data.Length;
		int	num = 0;
		_button = new GameObject[maxcount];
		GameObject	parent = transform.Find("Anchor/Panel_Menu").gameObject;
		for (int i=0;i<maxcount;i++)
		{
			_button[i] = NGUITools.AddChild(parent, _prefabButton);
			UILabel	label = _button[i].transform.Find("Label").GetComponent<UILabel>();
			label.text = _data[i];
			_button[i].name = _BUTTON_LABEL+i.ToString("D2");
			num+=1;
		}
		base.CreateScreen(listener);
	}

	public void ButtonClicked(string btnname)
	{
		switch (btnname)
		{
			case "Button_Back":
				break;

			default:
				// The digits after the prefix are the button's index, so Debug_07 gives 7 and
				// selects _data[7].
				int	num = System.Int32.Parse(btnname.Substring(_BUTTON_LABEL.Length));
				_select = _data[num];
				vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DEBUG_LIST);
				break;
		}	
	}

	protected override void OnCloseScreen()
	{
		vhs_Controller.root.dialogController.OnCloseScreen(this.gameObject);
		if (this._listener != null)
		{
			this._listener(_select);
		}
	}
}
