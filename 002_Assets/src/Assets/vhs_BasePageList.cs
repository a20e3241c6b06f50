/*
 * Builds a horizontally paged grid of item buttons under the drag panel and turns item clicks into
 * a common dialog. CreateScreen creates the page objects first, then creates each button and finds
 * its row parent by a path built from the page and line numbers. So the page prefab must hold
 * Line_00 to Line_04 children, and page names must keep the Page_ plus two-digit format.
 * ButtonClicked reads the item index back out of the button name, and the dialog it opens reports
 * back through OnUpdateItem.
 */
using UnityEngine;

//アルバイトとプレイグラウンドと経歴とアイテムの
public class vhs_BasePageList : vhs_ScreenBase {
	
	private	const string	_PAGE_LABEL	= "Page_";
	private	const string	_LINE_LABEL	= "Line_";
	private	const string	_ITEM_LABEL	= "Item_";
	private	const string	_PAGE_PASS	= "Camera/Anchor/DragPanel_Menu";

	private const int _ITEM_TYPE_MAX = 5;

	private const int _DRAGGABLE_NUM = 3;
	
	private const int	_PAGE_MAX_ITEM	= 25;
	private const int	_LINE_MAX_ITEM	= 5;
	
	private const float	_PAGE_BETWEEN_X	= 640.0f;
	
	private const float	_ITEM_BETWEEN_X	= 120.0f;
	
	public	GameObject	_prefabPage;
	public	GameObject	_prefabButton;
	
	GameObject[]		_page;
	GameObject[]		_button;
	
	private staticdata.shop[]		_data;
	private int						_view_pages;
	private int						_view_items;
	

	///////初期設定/////////////////////////////////////
	private int		_selectindex;

	private GameObject	parent;
	
	public override void CreateScreen()
	{

		_data	= vhs_DataPool.root.GetShop();
		
		// Ceiling division into pages of 25: 26 entries give 26%25=1, so 26/25+1 = 2 pages, while
		// exactly 50 entries give 2.
		if((_data.Length - 0)%(_PAGE_MAX_ITEM) != 0)
		{
			_view_pages = (_data.Length - 0)/_PAGE_MAX_ITEM +1;
		}
		else
		{
			_view_pages = (_data.Length - 0)/_PAGE_MAX_ITEM;
		}

		// Empty shop data gives 0 pages at this point.
		if(_view_pages <= 0)
		{
			//普通とかに使うと全く表示されなくなるので
			_view_pages = 1;
		}
		
		_view_pages = 5;
		
		parent = transform.Find(_PAGE_PASS ).gameObject;
		_page			= new GameObject[(_view_pages)];
		for(int num = 0; num < _view_pages; num++)
		{
			_page[num]	= NGUITools.AddChild(parent, _prefabPage);
			_page[num].name		= _PAGE_LABEL+num.ToString("D2");
			
			// Pages sit 640 apart on x, so page 2 starts at 1280.
			float	_pos	=	num*_PAGE_BETWEEN_X;
			_page[num].transform.localPosition	= new Vector3(_pos, 0.0f, 0.0f);
		}
		
		_view_items	= (_view_pages)*(_PAGE_MAX_ITEM);
		

		///////////////////////////////////
		_button	= new GameObject[(_view_items)];

		for(int num = 0; num < _view_items; num++)
		{
			int	_page_no= num/_PAGE_MAX_ITEM;
			int _line_no= (num%_PAGE_MAX_ITEM/_LINE_MAX_ITEM);
			
			string	_path	= "Camera/Anchor/DragPanel_Menu/"+_PAGE_LABEL+_page_no.ToString("D2")+"/"+_LINE_LABEL+_line_no.ToString("D2");
			parent = transform.Find(_path ).gameObject;
			

			
			_button[num]	= NGUITools.AddChild(parent, _prefabButton);
			// ButtonClicked strips this Item_ prefix and parses the number, so both must use the
			// same label.
			_button[num].name		= _ITEM_LABEL+num.ToString("D2");
			
			///////////////////////////////
			float	_nx	=	(num%_PAGE_MAX_ITEM%_LINE_MAX_ITEM)*_ITEM_BETWEEN_X;
			_button[num].transform.localPosition	= new Vector3(_nx, 0.0f, 0.0f);
		}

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
				//プレイグラウンド or Item
				_selectindex	= int.Parse(btnname.Substring(_ITEM_LABEL.Length));
				
				string		title	= vhs_DataPool.root.GetItemNameFromId(999);
				vhs_DataDialogCommon.ReplaceTable[]	param = 
				{
					new vhs_DataDialogCommon.ReplaceTable( "$MONEY_NAME$" , title )
				};
				vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.MONEY_SHORTAGE , param);
				
				
				vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON, OnUpdateItem);
			break;
		}
	}
	
	public void OnUpdateItem(string btnname)
	{
		//アイテム消化したのでダイアログ消去
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);
		
		//アイテムとゲームパラメタの改変
		UpdateItems();
	}
}
