/*
 * Builds the puzzle item menu. CreateScreen resets the training puzzle items, fetches every item
 * of type 100 and adds one button per owned unit, so an item held three times gets three buttons.
 * Buttons are named Item_00, Item_01 and so on in creation order. ButtonClicked parses that
 * two-digit suffix back to find the matching ItemData and open its detail. Other known names
 * switch screens or open the sort dialog.
 */
using System.Collections.Generic;
using UnityEngine;

public class vhs_ScreenPuzzleItemList : vhs_ScreenBase {

	// タイプ
	private const int _ITEM_TYPE_PUZZLE = 100;

	private const string _ITEM_LABEL = "Item_";

	private const string _ITEM_PASS = "Camera/Anchor/Panel_Menu";

	public GameObject _prefabButton;

	/// <summary>
	/// Pairs an item record with the two-digit index string of its button.
	/// </summary>
	public class ItemData {
		public staticdata.item _data;		// アイテム情報
		public string _uniqueid;	// 固有ID
		public ItemData(staticdata.item data, string uniqueid) {
			_data = data;
			_uniqueid = uniqueid;
		}
	}

	private List<staticdata.item> _data;
	private List<ItemData> _itemdata;
	private List<GameObject> _itembutton;
	private List<vhs_IconImage> _itemicon;

	public override void CreateScreen() {

		vhs_DefineSort.root.SetSortType ( 0 );

		//------------------------------------ アイテムの配置

		vhs_DataTraining.root.ResetPuzzleItem();
		GameObject parent = transform.Find (_ITEM_PASS).gameObject;
		_data = vhs_DataPool.root.GetItemFromType(_ITEM_TYPE_PUZZLE);
		int datacount = _data.Count;
		_itemdata = new List<ItemData>();
		_itembutton = new List<GameObject>();
		_itemicon = new List<vhs_IconImage>();
		int icon = 0;
		for (int i = 0; i < datacount; i++) {
			// A count of zero or less creates no buttons for that item.
			int num = vhs_DataPool.root.GetSkillItemNumFromID(_data[i].ID);
			for (int n = 0; n < num; n++) {
				// アイテムボタン
				GameObject itembutton = NGUITools.AddChild(parent, _prefabButton);
				NGUITools.SetLayer(itembutton, parent.layer);
				itembutton.name = _ITEM_LABEL + icon.ToString("D2");

				vhs_IconImage ii = itembutton.GetComponent<vhs_IconImage>();
				ii.Initialize(vhs_IconImage.TYPE.ITEM);
				ii.SetLongPress(true);

				_itemdata.Add(new ItemData(_data[i], icon.ToString("D2")));
				_itembutton.Add(itembutton);
				_itemicon.Add(ii);
				icon++;
			}
		}


		UpdateItems();
		base.CreateScreen();
	}

	private void UpdateItems() {
		int count = _itembutton.Count;
		for (int i = 0; i < count; i++) {
			// Each icon shows the item's gra_id image.
			_itemicon[i].SetImage(_itemdata[i]._data.gra_id, 0);
		}
	}

	/// <summary>
	/// ボタンを押された処理
	/// </summary>
	/// <param name="btnname">ボタン名</param>
	private void ButtonClicked(string btnname) {
		switch (btnname) {
		// 戻る
		case "Button_Back":
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_SELECTDIFFICULTY);
			break;


			// 「売却」を押された
		case "Button_PuzzleItemSell":
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_PUZZLEITEMSELL);
			break;
		
		
			// 「並び替え」を押された
		case "Button_Sort":
			vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_SORT, null );
			break;
			
		default:
			// "Item_07" becomes "07" and then index 7. A name that is not one of these buttons
			// makes int.Parse throw.
			int index = int.Parse(btnname.Substring(_ITEM_LABEL.Length));

			vhs_OpenDetail.OpenItemDetail(_itemdata[index]._data.ID, string.Empty);
			break;
		}
	}

}
