/*
 * Lists the puzzle items fetched from the data pool as icon buttons, lets the player pick up to
 * ten of them for sale, and sends the chosen item IDs to the server. CreateScreen fills three
 * parallel lists, reapplies whatever sort the MainStatus sort label shows, and then UpdateItems
 * paints each icon with its selection order. The number in a button's name indexes the current,
 * possibly sorted, _itemdata, which is the entry painted on that icon. Deciding puts the price
 * total into the confirmation dialog, the Yes answer calls SkillSale, and the reply totals the
 * rewards and reloads this same screen.
 */
using UnityEngine;

using System.Collections.Generic;

/**
 * バトルスキルの売却
 */
public class vhs_ScreenPuzzleItemSell : vhs_ScreenBase
{

    #region public members
    /// <summary>
    /// Prefab that CreateScreen instantiates once per item under the menu panel.
    /// </summary>
    public GameObject _prefabButton;
	#endregion private members

	/// <summary>
	/// Cap on selections: once ten are held, clicking another unselected item does nothing, though
	/// selected ones can still be clicked off.
	/// </summary>
	private const	int					_ITEM_MAX_SELECT		= 10;
	private const	int					_ITEM_TYPE_PUZZLE		= 100;
	/// <summary>
	/// Prefix of each generated button name; click and long-press handlers strip its length and
	/// parse the rest, so "Item_07" gives index 7.
	/// </summary>
	private const string				_ITEM_LABEL				= "Item_";
	#region private members
	private const string				_ITEM_PASS = "Camera/Anchor/Panel_Menu";
	private const string				_BUTTON_DECIDE_PASS = "Camera/Anchor_Bottom/Panel_Bottom/Button_Decide";
    #endregion private members

    private const string                _ScreenName = "SKILL"; 									// 売却ダイアログに表示するテキストの先頭

	private List<staticdata.item>		_data;
    /// <summary>
    /// Unique IDs in the order they were picked; an item's position here plus one is the number
    /// drawn on its icon.
    /// </summary>
    private List<string>				_selectitem;
	/// <summary>
	/// Item master IDs as strings, in step with _selectitem, and sent to the server. Several items
	/// can share an ID, so Remove drops the first equal string, which keeps the count right.
	/// </summary>
	private List<string>				_selectitem_id;
	private List<ItemData>				_itemdata;
	private	List<GameObject>			_itembutton;
	private	List<vhs_IconImage>			_itemicon;
	private	int							_sellprice;
	private int							_sellpoint;
	private	int							_CommunicationsItemCount;

	private vhs_Number					Numbers_Denominator;	// スキルの分母
	private vhs_Number					Numbers_Molecule;	// スキルの分子
	private string[]					Sale_Item_Ids;           // 売るアイテムのID
	/// <summary>
	/// Sale price per rarity, indexed by rarity minus one through GetItemLatePrice.
	/// </summary>
	private int[]						_PUZZLERARELATE = new int[]{100,300,500,1000, 3000};// パズルアイテムのレア度毎の売却価格

    public override void CreateScreen()
    {
		vhs_DefineSort.root.SetSortType(3);

        _selectitem = new List<string>();

        //パズルアイテムリスト取得
        _data = vhs_DataPool.root.GetPuzzleItemFromServer();
        _selectitem = new List<string>();
		_selectitem_id = new List<string>();

        _itemdata = new List<ItemData>();
		_itembutton = new List<GameObject>();
		_itemicon = new List<vhs_IconImage>();

        // 分母設定
        Numbers_Denominator = transform.Find("Camera/Anchor/Panel_Bottom/Button_Acquisition/Numbers_Denominator").GetComponent<vhs_Number>();
        // The denominator shows how many items were fetched.
        Numbers_Denominator.UpdateNumber(_data.Count.ToString(), vhs_Number.NumberColor.BASECOLOR);
        // 分子設定
        int Owner_puzzle = vhs_DataPool.root.GetNumLimitNow(6);
        Numbers_Molecule = transform.Find("Camera/Anchor/Panel_Bottom/Button_Acquisition/Numbers_Molecule").GetComponent<vhs_Number>();
        Numbers_Molecule.UpdateNumber(Owner_puzzle + "", vhs_Number.NumberColor.BASECOLOR);
        //アイテムデータの生成
        GameObject parent = transform.Find(_ITEM_PASS).gameObject;
		int	len = _data.Count;
		int	i = 0;

        // ボタンの無効化
        transform.Find("Camera/Anchor_Bottom/Panel_Bottom/Button_All").gameObject.GetComponent<UIButton>().isEnabled = false;

        // a and i advance together, so every button name and unique ID is the item's position in
        // _data, e.g. the third item gets "Item_02" and "02".
        for ( int a = 0; a < len; a ++)
		{
			GameObject go = NGUITools.AddChild(parent,_prefabButton);
			NGUITools.SetLayer(go, parent.layer);
			go.name = _ITEM_LABEL+i.ToString("D2");
			vhs_IconImage icon = go.GetComponent<vhs_IconImage>();
			icon.Initialize(vhs_IconImage.TYPE.ITEM);
			icon.SetLongPress(true);
			icon.SetLongPress(true);
			_itemdata.Add(new ItemData(_data[a],i.ToString("D2")));
			_itembutton.Add(go);
			_itemicon.Add(icon);
			i++;
		}
        // Reads the visible text of the shared sort label so the list opens in the sort already
        // chosen; any other text leaves fetch order.
        GameObject iOBJ_MainStatus = GameObject.Find("MainStatus");
        string sortType = iOBJ_MainStatus.transform.Find("Camera/Anchor/Panel_Sort/Button_Sort/Label").GetComponent<UILabel>().text;
        switch (sortType)
        {
            case "スキル順":
                UpdateSortItem(2);
                break;
            case "グレード高い順":
                UpdateSortItem(1);
                break;
            default:
                break;
        }
		// Runs after sorting so icons are painted in the sorted order.
		UpdateItems();
        // base.CreateScreen only runs from this request's callback.
        vhs_Controller.root.networkController.GetUserData(onUpdateUserDataResult);
    }

    private void onUpdateUserDataResult(string result)
    {
        // Both branches finish setting up the screen; the error check is also given
        // ReturnToSubMenu.
        if (CheckNetworkError(result, ReturnToSubMenu))
        {
            base.CreateScreen();
            return;
        }
        base.CreateScreen();
    }

    /**
	 * アイテム情報の反映
	 */
    private void UpdateItems()
	{
		int	len = _itembutton.Count;

		for ( int i = 0; i < len; i ++ )
		{
			// Icon i shows _itemdata[i], so after a sort the icon at a position shows a different
			// item than the one created there.
			_itemicon[i].SetImage(_itemdata[i]._data.gra_id,0);
			// Zero means unselected, which clears the number and cursor instead of masking.
			int num = NumberOf(_itemdata[i]._uniqueid);
			if ( num != 0 ) {
				_itemicon[i].SetSelectNumber(num);
				_itemicon[i].SetMask();
			} else {
				_itemicon[i].ReleaseSelectNumber();
				_itemicon[i].ReleaseCursor();
			}
		}
		UIButton btn = transform.Find(_BUTTON_DECIDE_PASS).gameObject.GetComponent<UIButton>();
		// Decide and all-sell buttons are enabled only while at least one item is selected.
		if ( _selectitem.Count == 0 )
		{
			btn.isEnabled = false;
            transform.Find("Camera/Anchor_Bottom/Panel_Bottom/Button_All").gameObject.GetComponent<UIButton>().isEnabled = false;
        }
		else
		{
			btn.isEnabled = true;
            transform.Find("Camera/Anchor_Bottom/Panel_Bottom/Button_All").gameObject.GetComponent<UIButton>().isEnabled = true;
        }
	}


	/**
	 * ボタン押下
	 */
	private void ButtonClicked(string btnname)
	{
		switch ( btnname )
		{
		case	"Button_Back":
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_SUBMENU);
			break;
		case	"Button_PuzzleItemList":
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_PUZZLEITEMLIST);
			break;
		case	"Button_Sort":
			vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_SORT, OnSortItem);
			break;
		// Reloads this same screen through the screen controller.
		case "Button_All":
            vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_PUZZLEITEMSELL);
			break;
		case	"Button_Decide":
                // Must run before opening the dialog so its replacement text is registered first.
                SetItemData();
                // Shares the list itself, not a copy, with the common data.
                vhs_DataCommon.root._selectitem = _selectitem_id;
                vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_SELL, OnSellItem);
            break;
		default:
			int	len = _selectitem.Count;
			int	key = int.Parse(btnname.Substring(_ITEM_LABEL.Length));
			string	unique = _itemdata[key]._uniqueid;
			string uid = _itemdata[key]._data.ID+"";
				// Toggles the item: a selected one is removed from both lists, an unselected one
				// is added only under the cap, measured before the change.
				if ( _selectitem.Contains(unique) ) {
					vhs_Controller.root.soundController.PlaySE(vhs_DataSe.SE_CANCEL, false, 1f);
					_selectitem.Remove(unique);
					_selectitem_id.Remove(uid);
				} else if (len < _ITEM_MAX_SELECT ) {
					vhs_Controller.root.soundController.PlaySE(vhs_DataSe.SE_OK, false, 1f);
					_selectitem.Add(unique);
					_selectitem_id.Add(uid);
				}
				UpdateItems();
                break;
        }
    }
    /**
	 * ボタン長押し
	 */
	public void ButtonLongPressed(string btnname)
	{
		Debug.Log(btnname);
		int	key = int.Parse(btnname.Substring(_ITEM_LABEL.Length));
		vhs_OpenDetail.OpenItemDetail(_itemdata[key]._data.ID,"");
    }

    /**
	 * アイテムが何番目に選択されているか確認する
	 */
    private int NumberOf(string id)
	{
		// IndexOf gives -1 when absent, so unselected maps to 0 and the first pick to 1.
		return _selectitem.IndexOf(id)+1;
	}

	// ユニークキー
	private int FindItem (string unique) {
		// Linear search by unique ID; returns 0 when nothing matches.
		int i, len = _itemdata.Count;
		for ( i = 0; i < len; i ++ ) {
			if ( _itemdata[i]._uniqueid == unique ) {
				return _itemdata[i]._data.ID;
			}
		}
		return 0;
	}
	/// <summary>
	/// Sums the rarity price of every selected item, e.g. rarities 2 and 4 give 300 + 1000 = 1300.
	/// </summary>
	private void FindSellItem () {
		_sellprice = 0;
		_sellpoint = 0;
		for (int i = 0; i < _selectitem.Count; i++)
		{
			int item_id = FindItem (_selectitem[i]);
			staticdata.item item = vhs_DataPool.root.GetSDItemID(item_id);
			_sellprice += GetItemLatePrice(item.puzzlerare);
		}
		
	}
	/// <summary>
	/// Rarity outside 1 to 5 is priced at 0.
	/// </summary>
	private int GetItemLatePrice(int puzzlerare)
	{
		switch(puzzlerare)
		{
			case 1:
				return _PUZZLERARELATE[0];
			case 2:
				return _PUZZLERARELATE[1];
			case 3:
				return _PUZZLERARELATE[2];
			case 4:
				return _PUZZLERARELATE[3];
			case 5:
				return _PUZZLERARELATE[4];
			default:
				return 0;
		}
	}
    public void OnSellItem(string btnname)
    {
        switch (btnname)
        {
            case "Button_Yes":
				// Copies the selected ID list into an array for the request.
				Sale_Item_Ids = new string[_selectitem_id.Count];
				for (int i = 0; i < _selectitem_id.Count; i++)
				{
					Sale_Item_Ids[i] = _selectitem_id[i];
				}
				vhs_Controller.root.networkController.SkillSale(Sale_Item_Ids, onUpdateUserData);
                break;
            case "Button_No":
            default:
                break;
        }
    }
    public void OnSortItem(string btnname)
    {
        switch (btnname)
        {
            // Button_00 sorts by grade and Button_01 by category; UpdateItems repaints after any
            // button, including unmatched ones.
            case "Button_00":
                int Sort_Type = 1;
                UpdateSortItem(Sort_Type);
                break;
            case "Button_01":
                Sort_Type = 2;
                UpdateSortItem(Sort_Type);
                break;
            default:
                break;
        }
        UpdateItems();
    }

    /**
	 * Sort実行
	 */
    private void UpdateSortItem(int SortType)
    {
        int i = 0;
        switch (SortType)
        {
            // Rebuilds fetch order: each pass drops the current head and appends a fresh entry
            // from _data, so after _data.Count passes over a list of that length the entries are
            // back in order with unique IDs reset.
            case 0:
                for (int key = 0; key < _data.Count; key++)
                {
                    _itemdata.Remove(_itemdata[0]);
                    _itemdata.Add(new ItemData(_data[key], i.ToString("D2")));
                    i++;
                }
                break;
            case 1:
                _itemdata.Sort(SortGradeKey);
                break;
            case 2:
                _itemdata.Sort(SortCategoryKey);

                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Descending order: returning 1 when x is smaller puts higher rarity first, e.g. 5 before 3,
    /// then higher ID, then higher unique ID parsed as an integer.
    /// </summary>
    private int SortGradeKey(ItemData x, ItemData y) {
        if ( x._data.puzzlerare  < y._data.puzzlerare )  return 1;
        else if ( x._data.puzzlerare  > y._data.puzzlerare )  return -1;

        if ( x._data.ID  < y._data.ID )  return 1;
        else if ( x._data.ID  > y._data.ID )  return -1;

        if ( int.Parse(x._uniqueid)  < int.Parse(y._uniqueid) )  return 1;
        else if ( int.Parse(x._uniqueid)  > int.Parse(y._uniqueid) )  return -1;

        return 0;
    }

    /// <summary>
    /// Same descending scheme as SortGradeKey, keyed first on puzzle_category.
    /// </summary>
    private int SortCategoryKey(ItemData x, ItemData y) {
        if ( x._data.puzzle_category  < y._data.puzzle_category )  return 1;
        else if ( x._data.puzzle_category  > y._data.puzzle_category )  return -1;

        if ( x._data.ID  < y._data.ID )  return 1;
        else if ( x._data.ID  > y._data.ID )  return -1;

        if ( int.Parse(x._uniqueid)  < int.Parse(y._uniqueid) )  return 1;
        else if ( int.Parse(x._uniqueid)  > int.Parse(y._uniqueid) )  return -1;

        return 0;
    }


    // 売却確認ダイアログに表示する情報
    private void SetItemData()
    {
		// 選択されているスキルの売却金額と売却Pを算出する。
		FindSellItem();
        vhs_DataDialogCommon.ReplaceTable[] _replace = new vhs_DataDialogCommon.ReplaceTable[1];
        // Replacement is the screen name, price and point joined by commas.
        _replace[0] = new vhs_DataDialogCommon.ReplaceTable("$SELL_TEXT$",_ScreenName+"," + _sellprice.ToString() + "," + _sellpoint.ToString());
		
		vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.DIALOG_SELL, _replace);
    }
    /**
	 * 売却完了
	 */
    private void onUpdateUserData(string result)
    {
        Debug.Log("onUpdateUserData=" + result);

        // On a network error it returns before any dialog or total is touched.
        if (CheckNetworkError(result))
        {
            return;
        }

        vhs_DataDialogCommon.ReplaceTable[] _replace;
        string text = "スキルを売却しました";
        _replace = new vhs_DataDialogCommon.ReplaceTable[1];
        _replace[0] = new vhs_DataDialogCommon.ReplaceTable("$HELP_TEXT$", text);
        vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.DIALOG_HELP, _replace);

		item_skill_sale_reward_t[] reward_list = DATAPOOL.root.item_skill_sale_result.reward;
		int totalCoin = 0;
		int totalPoint = 0;
        for (int len = 0; len < reward_list.Length; len++)
		{
			int id = reward_list[len].item_id;
			int num = reward_list[len].num;
			
            // ゲーム内通貨・プレミアムエナジー
			if (id == 999)
			{ 
				totalCoin += num; 
			}
			if ( id == 997) 
			{						
				totalPoint += num;
			}
		}

		// Totals are stored on the shared common data.
		vhs_DataCommon.root.totalCoinValue = totalCoin;
		vhs_DataCommon.root.totalPointValue = totalPoint;

        // The sell dialog is released before the finish dialog opens, and the screen is reloaded
        // so the list is fetched again.
        vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_SELL);
        vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_SELL_FINISH, null);
        vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_PUZZLEITEMSELL);
    }

    /// <summary>
    /// Pairs an item record with its unique ID, the two-digit creation index that the comparators
    /// parse as an integer for the last tie-break.
    /// </summary>
    public class ItemData
    {
        public staticdata.item _data;
        public string _uniqueid;
        public ItemData(staticdata.item data, string uniqueid)
        {
            _data = data;
            _uniqueid = uniqueid;
        }
    }
}
