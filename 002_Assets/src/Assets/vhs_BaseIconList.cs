/*
 * Builds a menu screen by cloning a button prefab a hundred times under the menu panel, then lets
 * the base screen finish its setup. Clicks are routed by the button's name: the back button
 * returns to the map screen, and any other name opens the job-collection detail dialog with no
 * argument. OnUpdateItem closes the common dialog before refreshing the items.
 */
using UnityEngine;

//アルバイトとプレイグラウンドと経歴とアイテムの
public class vhs_BaseIconList : vhs_ScreenBase {
	
	private	const string	_ITEM_LABEL	= "Item_";
	private	const string	_ITEM_PASS	= "Camera/Anchor/Panel_Menu";
	
	private const int	_LINE_MAX_ITEM	= 5;
	
	private const float	_ITEM_BETWEEN_X	= 120.0f;
	private const float	_ITEM_BETWEEN_Y	= 120.0f;
	
	public	GameObject	_prefabButton;
	
	GameObject[]		_button;
	
	private staticdata.shop[]		_data;
	private int						_view_items;
	

	///////初期設定/////////////////////////////////////
	private int		_selectindex;

	private GameObject	parent;
	
	public override void CreateScreen()
	{
		//Prefabを使いまわしてるので参照先をわける
		_data	= vhs_DataPool.root.GetShop();
		
		_view_items	= 100;

		///////////////////////////////////
		_button	= new GameObject[(_view_items)];

		// If this path is not found under the transform, reading gameObject throws before any
		// buttons are made.
		parent = transform.Find(_ITEM_PASS ).gameObject;

		for(int num = 0; num < _view_items; num++)
		{
			_button[num]	= NGUITools.AddChild(parent, _prefabButton);
			// The "D2" format pads to two digits, so button 7 is named Item_07 and button 99 is
			// Item_99.
			_button[num].name		= _ITEM_LABEL+num.ToString("D2");
		}

		// Called last, so the base setup runs only after every button exists.
		base.CreateScreen();
	}

	//***********************
	void UpdateItems()
	{
	}
	

	
	///////ボタン制御/////////////////////////////////
	public void ButtonClicked(string btnname)
	{
		switch (btnname)
		{
			case "Button_Back":
				vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_MAP);
			break;			
			default:
				//プレイグラウンド
				vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_JOBCOLLECTION_DETAIL, null);
			break;
		}
	}
	
	public void OnUpdateItem(string btnname)
	{
		//アイテム消化したのでダイアログ消去
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);
		
		UpdateItems();
	}
}
