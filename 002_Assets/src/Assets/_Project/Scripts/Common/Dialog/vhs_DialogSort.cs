/*
 * Builds a sort-choice dialog from vhs_DefineSort.root: each slot shows the label of the sort
 * index assigned to it, and the slot holding the current value gets the "on" sprite. A click
 * stores the chosen index back into vhs_DefineSort and closes the dialog.
 */
using UnityEngine;

public class vhs_DialogSort : vhs_DialogBase
{
	private const string _BUTTON_LABEL	= "Button_";	//ボタン名プレフィックス
	private const int _BUTTON_MAX		= 18;			//ボタン個数
	private GameObject[] _button;
	/// <summary>
	/// Copy of the slot-to-sort-index row read in CreateScreen; ButtonClicked maps a slot number
	/// back through it.
	/// </summary>
	private int[] _data;

	public vhs_DialogSort()
	{
	}

	public override void CreateScreen( System.Action<string> listener = null )
	{
		_data = vhs_DefineSort.root.GetSortParam();
		var curr = vhs_DefineSort.root.GetSortValue();

		var length = _data.Length;
		var menu = transform.Find( "Anchor/Panel_Menu" ).gameObject;
		for( var i=0; i<_BUTTON_MAX; ++i )
		{
			// Slot names are zero-padded to two digits, so i=3 finds "Button_03".
			GameObject button = menu.transform.Find( _BUTTON_LABEL + i.ToString("D2") ).gameObject;
			// Slots past the row's end, and slots marked -1, are hidden.
			if( i<length && _data[i]!=-1 )
			{
				var name_ = vhs_DefineSort.root.BUTTON_LABEL[_data[i]];
				var sp = "button_sort_off";
				if( curr == _data[i] )
				{
					sp = "button_sort_on";
				}

				button.transform.Find( "Background" ).GetComponent<UISprite>().spriteName = sp;
				button.transform.Find( "Label" ).GetComponent<UILabel>().text = name_;
			}
			else
			{
				button.SetActive( false );
			}
		}

		// The base call runs after the buttons are set up and receives the listener.
		base.CreateScreen( listener );
	}

	//============================
	// Signal受付
	//============================

	protected override void ButtonClicked( string buttonname )
	{
		if( _listener!=null )
		{
			// The listener sees every click, Back included, before the sort value changes.
			_listener( buttonname );
		}

		switch( buttonname )
		{
		case "Button_Back" :	//戻る
			break;
		default :
			// Strips the prefix and parses the rest, so "Button_03" gives 3, which is then looked
			// up in _data.
			var i = int.Parse(buttonname.Substring(_BUTTON_LABEL.Length));
			vhs_DefineSort.root.SetSortValue( _data[i] );
			break;
		}
		// The dialog closes after either branch.
		vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_SORT );
	}
}
