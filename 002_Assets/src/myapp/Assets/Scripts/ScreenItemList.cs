/*
 * Shows the player's owned items as a list of buttons, built from a private copy of the static
 * item table. An entry gets a button only if it has a nonzero ID, item_type 1 or 2, and a positive
 * owned count. Each button is named after its index in _data, so ButtonClicked can map a click
 * back to an item ID. A sort choice reorders the copy and then rebuilds the buttons. CreateButtons
 * must run before UpdateItems, because UpdateItems reads _button at the same indexes under the
 * same filter.
 */
using System;
using UnityEngine;

//***********************************************************
// アイテム一覧
//***********************************************************
public class vhs_ScreenItemList : vhs_ScreenBase
{
	private const string _ITEM_LABEL			= "Item_";
	private const string _ITEM_PASS				= "Camera/Anchor/Panel_Menu";
	private const string _SCROLL_PASS			= "Camera/Anchor/Button_Common/Scroll Bar";
	private const int _DRAGGABLE_NUM			= 3;
	private const int _SORTTYPE					= 0;

	public GameObject _prefabButton;

	private GameObject[]	_button;
	private staticdata.item[]		_data;
	private item_t[]		_param;

	private int					_selectindex;

	private GameObject					parent;

	//***********************************************************
	// 画面を作成
	//***********************************************************
	public override void CreateScreen()
	{
		// Array Clone gives a new array, so sorting reorders this screen's copy and leaves
		// DATAPOOL.root.sd_item in its order.
		_data = (staticdata.item[])DATAPOOL.root.sd_item.Clone();
		_param = vhs_DataPool.root.GetItem();

		parent = transform.Find(_ITEM_PASS).gameObject;
		CreateButtons();
		UpdateItems();
		base.CreateScreen();
	}

	//***********************************************************
	// 今の並びでアイテムのボタンを作ります
	//***********************************************************
	private void CreateButtons()
	{
		// On a rebuild after sorting, the old buttons are destroyed first so that entries do not
		// appear twice.
		if( _button != null )
		{
			foreach( GameObject button in _button )
			{	NGUITools.Destroy(button);	}
		}
		// Sized to the whole table, so _button[i] always matches _data[i]; slots for filtered-out
		// items stay null.
		_button = new GameObject[_data.Length];
		for(int i = 0; i < _data.Length; i++)
		{
			// Keep this filter identical to the one in UpdateItems, which indexes _button[i]
			// directly for every entry that passes it.
			if( _data[i] == null ||
				_data[i].ID == 0 ||
			    (_data[i].item_type != 1 && _data[i].item_type != 2) ||
			    vhs_DataPool.root.GetItemNumFromID( _data[i].ID ) <= 0 )
			{	continue;	}

			_button[i] = NGUITools.AddChild(parent, _prefabButton);
			// Index 7 gives "Item_07"; the D2 padding keeps names in index order up to 99, and
			// ButtonClicked parses the number back.
			_button[i].name = _ITEM_LABEL + i.ToString("D2");
		}
	}

	//***********************************************************
	// アイテムを更新
	//***********************************************************
	private void UpdateItems()
	{
		for(int i = 0; i < _data.Length; i++)
		{
			if( _data[i] == null ||
				_data[i].ID == 0 ||
			    (_data[i].item_type != 1 && _data[i].item_type != 2) ||
			    vhs_DataPool.root.GetItemNumFromID( _data[i].ID ) <= 0 )
			{	continue;	}

			UILabel name = _button[i].transform.Find("Label_Name").GetComponent<UILabel>();
			name.text = _data[i].item_name;

			vhs_Number number = _button[i].transform.Find("Numbers_Num").GetComponent<vhs_Number>();
			number.UpdateNumber( vhs_DataPool.root.GetItemNumFromID( _data[i].ID ).ToString(), vhs_Number.NumberColor.BASECOLOR );

			// The image is found by a path that rebuilds the button name from i, so it relies on
			// the "Item_" naming used in CreateButtons.
			UITexture icon = transform.Find("Camera/Anchor/Panel_Menu/Item_" + i.ToString("D2") + "/Image").GetComponent<UITexture>();
			string assetIcon = "icon_item_" + _data[i].itemicon.ToString();
			// The texture is set only when a loaded bundle contains the icon; otherwise the
			// prefab's image is left as it is.
			AssetBundle asset = VGDownloader.DownloadManager.FindContainsAsset(assetIcon);
			if ( asset != null )
			{
				icon.mainTexture = asset.Load(assetIcon, typeof(Texture2D)) as Texture2D;
			}
		}
	}

	//***********************************************************
	// ボタン押したときに呼ばれます
	//***********************************************************
	public void ButtonClicked(string btnname)
	{
		switch (btnname)
		{
		    // Backを押されたらサブメニュー画面に戻ります
		    case "Button_Back":
				{
					vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_SUBMENU);
					break;
				}
			// ソートボタンを押されたらソートダイアログを表示します
			case "Button_Sort":
				{
					vhs_DefineSort.root.SetSortType(_SORTTYPE);
					vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_SORT, OnSort);
					break;
				}
			// アイテムが押された場合
			default:
				{
					// "Item_07" minus the five-character prefix gives "07", which parses to 7 and
					// indexes the current, possibly sorted, _data.
					int iIndex = Int32.Parse( btnname.Substring(_ITEM_LABEL.Length) );
					vhs_OpenDetail.OpenItemDetail(_data[iIndex].ID, string.Empty);
					break;
				}
		}
	}

	//***********************************************************
	// ソートメソッド
	//***********************************************************
	public void OnSort(string result)
	{
		string type = vhs_DefineSort.root.GetSelected(_SORTTYPE);
		Debug.Log("SORT:" + type);

		switch(type)
		{
			// 取得順に並べ替えるソート
			case vhs_DefineSort.SORT_ACQUISITION:
				SortAscID();
				break;
			// ID降順で並べ替えるソート
			case vhs_DefineSort.SORT_FIGHTING:
				SortDescID();
				break;
		}

		// スクロールバーが右下にある場合、1個目のアイテムが高さを満たしていないとバグるの対処
		UIScrollBar scrollBar = transform.Find(_SCROLL_PASS).gameObject.GetComponent<UIScrollBar>();
		// Sets the scroll value to 0 before the list is rebuilt.
		scrollBar.scrollValue = 0;

		CreateButtons();
		UpdateItems();
	}

	//***********************************************************
	// ID引数に昇順に並び変え
	//***********************************************************
	private void SortAscID()
	{
		int num = _data.Length;
		staticdata.item data;
		// Exchange sort: each later entry with an ID less than or equal to slot i is swapped into
		// it, so the smallest ID ends up at i after each outer pass; O(n²).
		for( int i = 0; i < num; i++ )
		{
			for( int k = i + 1; k < num; k++ )
			{
				if( _data[i].ID >= _data[k].ID )
				{
					data = _data[i];
					_data[i] = _data[k];
					_data[k] = data;
				}
			}
		}
	}

	//***********************************************************
	// ID引数に降順に並び変え
	//***********************************************************
	private void SortDescID()
	{
		int num = _data.Length;
		staticdata.item data;
		for( int i = 0; i < num; i++ )
		{
			for( int k = i + 1; k < num; k++ )
			{
				// Mirror of SortAscID: a later entry with an ID greater than or equal to slot i is
				// swapped in, so IDs end up descending.
				if( _data[i].ID <= _data[k].ID )
				{
					data = _data[i];
					_data[i] = _data[k];
					_data[k] = data;
				}
			}
		}
	}
}
