/*
 * Shows one button for each entry of a fixed five-slot int array under Panel_Menu, labels it with
 * that entry's value, and runs an item-use flow through common dialogs. The sort button sets sort
 * type 0 and opens the sort dialog, whose callback OnSort reads the selection and relabels the
 * buttons. An item click opens a confirm dialog. OnUseItem closes it and, only on Button_Ok, opens
 * a completion dialog whose callback OnUpdateItem sets the item-list screen.
 */
using UnityEngine;

//アルバイトとプレイグラウンドと経歴とアイテムの
public class vhs_ListBase : vhs_ScreenBase {

	private	const string	_ITEM_LABEL	= "Item_";
	private	const string	_ITEM_PASS	= "Camera/Anchor/Panel_Menu";
	
	private const int		_ITEM_TYPE_MAX = 5;

	private const int		_DRAGGABLE_NUM = 3;
	
	private const int		_SORTTYPE = 0;

	public	GameObject		_prefabButton;
	GameObject[]			_button;
	
	int[]					_data;
	
	private int				_selectindex;

	private GameObject		parent;
	
	public override void CreateScreen()
	{
		// The new array holds five zeros, so five buttons are built and each label shows 0.
		_data	= new int[_ITEM_TYPE_MAX];
		
		parent = transform.Find(_ITEM_PASS ).gameObject;
		

		int	_num	= _data.Length;
		
		_button	= new GameObject[(_num)];
		
		for(int num = 0; num < _num; num++)
		{
			_button[num]	= NGUITools.AddChild(parent, _prefabButton);
			_button[num].name		= _ITEM_LABEL+num.ToString("D2");
		}
		
		//ボタンの数が三個以下ならドラッグを殺す
		if(_num <= _DRAGGABLE_NUM)
		{
			// With five buttons this branch is skipped and the panel keeps dragging.
			Object.Destroy(parent.GetComponent<UIDraggablePanel>());
		}
		
		
		// This must run after the buttons exist, because it indexes _button over the same range as
		// _data.
		UpdateItems();
		
		
		base.CreateScreen();
	}

	//***********************
	void UpdateItems()
	{
		int	len	= _data.Length;
		for(int num = 0; num < len; num++)
		{
			// Each button prefab needs a Label_Name child, since a null Find result here throws.
			UILabel	_label	= _button[num].transform.Find("Label_Name").GetComponent<UILabel>();
			_label.text = "アイテム名";
			_label.text = _data[num].ToString();
		}
	}
	
	///////ボタン制御/////////////////////////////////
	public void ButtonClicked(string btnname)
	{
		switch (btnname)
		{
			case "Button_Back":
				vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_MAP);
			break;
			
			case "Button_Sort":
				vhs_DefineSort.root.SetSortType(_SORTTYPE);

				vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_SORT, OnSort);
			break;
			
			default:
				//プレイグラウンド
				_selectindex = int.Parse(btnname.Substring(_ITEM_LABEL.Length));


				vhs_DataDialogCommon.ReplaceTable[]	param = 
				{
					new vhs_DataDialogCommon.ReplaceTable( "$ITEM_NAME$" , "itemindex:" + _selectindex )
				};
				vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.ITEM_CHECK_USE , param);
				
				vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON, OnUseItem);
			break;
		}
	}
	
	public void OnSort(string result)
	{
		string	_temp	= vhs_DefineSort.root.GetSelected(_SORTTYPE);
		Debug.Log("SORT:"+_temp);
		
		UpdateItems();
	}
	
	public void OnUseItem(string btnname)
	{
		// The confirm dialog is released for every button; only Button_Ok goes on to the
		// completion dialog.
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);
		
		switch (btnname)
		{
			case "Button_Ok":
				vhs_DataDialogCommon.ReplaceTable[]	param = 
				{
					new vhs_DataDialogCommon.ReplaceTable( "$ITEM_NAME$" , "itemindex:" + _selectindex )
				};
				vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.ITEM_COMPLETE_USE , param);
				
				vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON, OnUpdateItem);
			break;
		}
	}
	
	public void OnUpdateItem(string btnname)
	{
		//アイテム消化したのでダイアログ消去
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);
		
		//自分自身を開き直す
		vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_ITEMLIST);
	}
}
