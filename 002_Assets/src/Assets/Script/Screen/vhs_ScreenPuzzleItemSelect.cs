/*
 * Builds a screen that shows every puzzle item as a button, sorted by numeric unique id, and lets
 * the player pick up to four items in order. CreateScreen makes one button per item, named with
 * its two-digit index. ButtonClicked parses that index back to add or remove the item's unique id
 * in _selectitem. After each change, UpdateItems redraws every icon from _selectitem. On decide,
 * SetItemData copies the picks, in pick order, into the training data before returning to the
 * preparation screen.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// スクリーン.
/// </summary>
public class vhs_ScreenPuzzleItemSelect : vhs_ScreenBase {

	// アイテムの選択上限
	private const int _ITEM_MAX_SELECT = 4;

	// アイテムのラベル
	private const string _ITEM_LABEL = "Item_";

	// ボタンのパス
	private const string _ITEM_PASS = "Camera/Anchor/Panel_Menu";
	private const string _BUTTON_DECIDE_PASS = "Camera/Anchor_Bottom/Panel_Bottom/Button_Decide";

	public GameObject _prefabButton;

	private List<string> _selectitem;

	

	private List<vhs_DataTraining.PuzzleItem> _itemdata;
	private List<GameObject> _itembutton;
	private List<vhs_IconImage> _itemicon;

	public override void CreateScreen()
	{
		vhs_DataTraining.root.select_item_flag = true;

		_selectitem = new List<string>();

		GameObject parent = transform.Find(_ITEM_PASS).gameObject;

		_itemdata = vhs_DataPool.root.GetPuzzleItem ();

		// ソート
		_itemdata.Sort(delegate(vhs_DataTraining.PuzzleItem a, vhs_DataTraining.PuzzleItem b) {
			// Sorts ascending by the numeric value, so "10" comes after "9". int.Parse throws if
			// an id is not numeric.
			return int.Parse(a._uniqueid)-int.Parse(b._uniqueid);
		});

		_itembutton = new List<GameObject>();
		_itemicon = new List<vhs_IconImage>();
		for (int i = 0; i < _itemdata.Count; i++) {
			// アイテムボタン
			GameObject itembutton = NGUITools.AddChild(parent, _prefabButton);
			NGUITools.SetLayer(itembutton, parent.layer);
			// Gives names such as Item_03. The click handlers strip the label and parse the suffix
			// as an index into _itemdata, so buttons must be created in the same order as the
			// sorted list.
			itembutton.name = _ITEM_LABEL + i.ToString("D2");

			vhs_IconImage ii = itembutton.GetComponent<vhs_IconImage>();
			ii.Initialize(vhs_IconImage.TYPE.ITEM);
			ii.SetLongPress(true);
			
			_itembutton.Add(itembutton);
			_itemicon.Add(ii);
		}

		Transform numobj = transform.Find("Camera/Anchor/Panel_Numbers/Numbers_Now");
		if(numobj!=null)
		{
			// Shows how many items are listed.
			numobj.GetComponent<vhs_Number>().UpdateNumber(_itembutton.Count.ToString(), vhs_Number.NumberColor.BASECOLOR);
		}

		int maxnum = vhs_DataPool.root.GetNumLimitNow(6);
		numobj = transform.Find("Camera/Anchor/Panel_Numbers/Numbers_Max");
		if(numobj!=null)
		{
			numobj.GetComponent<vhs_Number>().UpdateNumber(""+maxnum, vhs_Number.NumberColor.BASECOLOR);
		}
		numobj = null;

		UpdateItems();
		base.CreateScreen();
	}

	private void UpdateItems() {
		int count = _itembutton.Count;
		for (int i = 0; i < count; i++) {
			_itemicon[i].SetImage(_itemdata[i]._data.gra_id, 0);

			// Gives the 1-based pick position, or 0 when the item is not picked.
			int num = NumberOf(_itemdata[i]._uniqueid);
			if (num != 0) {
				_itemicon[i].SetSelectNumber(num);
			} else {
				UIButton button = _itemicon[i].GetComponent<UIButton>();
				// Once four items are picked, unpicked icons get number 0. Otherwise their number
				// and cursor are cleared.
				if (_selectitem.Count == _ITEM_MAX_SELECT) {
					_itemicon[i].SetSelectNumber(0);
				} else {
					_itemicon[i].ReleaseSelectNumber();
					_itemicon[i].ReleaseCursor();
				}
			}
		}

		UIButton decide = transform.Find(_BUTTON_DECIDE_PASS).gameObject.GetComponent<UIButton>();

		// Decide stays disabled until at least one item is picked.
		if (_selectitem.Count == 0) {
			decide.isEnabled = false;
		} else {
			decide.isEnabled = true;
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
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_PREPARETRAINING);
			break;

		// 「全解除」を押された
		case "Button_All":
			_selectitem = new List<string>();
			UpdateItems();
			break;

		// 「決定」を押された
		case "Button_Decide":
			SetItemData();
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_PREPARETRAINING);
			break;

		default:
			int count = _selectitem.Count;
			// Only item buttons reach this branch. For example, "Item_07" parses to index 7.
			int index = int.Parse(btnname.Substring(_ITEM_LABEL.Length));
			string uniqueid = _itemdata[index]._uniqueid;
			// Tapping a picked item unpicks it, and later picks move up one. With picks A, B, C,
			// removing B makes C number 2.
			if (_selectitem.Contains(uniqueid))
			{
				vhs_Controller.root.soundController.PlaySE(vhs_DataSe.SE_CANCEL, false, 1.0f);
				_selectitem.Remove(uniqueid);
			}
			else if (count < _ITEM_MAX_SELECT)
			{
				vhs_Controller.root.soundController.PlaySE(vhs_DataSe.SE_OK, false, 1.0f);
				_selectitem.Add(uniqueid);
			}else{

				// A fifth pick is refused with the error sound, and the selection is left
				// unchanged.
				vhs_Controller.root.soundController.PlaySE(vhs_DataSe.SE_ERROR, false, 1.0f);
			}
			UpdateItems();
			break;
		}
	}

	private void ButtonLongPressed(string btnname)
	{
		int index = int.Parse(btnname.Substring(_ITEM_LABEL.Length));

		// A long press opens the item's details and does not change the selection.
		vhs_OpenDetail.OpenItemDetail(_itemdata[index]._data.ID, string.Empty);
	}

	private int NumberOf(string id) {
		// IndexOf returns -1 when the id is absent, so the result is 0 for unpicked items.
		return _selectitem.IndexOf(id)+1;
	}

	private vhs_DataTraining.PuzzleItem FindItem(string unique) {
		int datacount = _itemdata.Count;
		for (int i = 0; i < datacount; i++) {
			if (_itemdata[i]._uniqueid == unique) {
				return _itemdata[i];
			}
		}
		return null;
	}

	private void SetItemData() {

		// Clears the slots first. The loop below writes only the first _selectitem.Count slots.
		vhs_DataTraining.root.ResetPuzzleItem();

		for(int i=0; i< _selectitem.Count; i++)
		{
			// Slot i receives the i-th pick. Ids come from _itemdata, so the search finds a match.
			vhs_DataTraining.root.puzzle_item[i] = FindItem(_selectitem[i]);
		}
	}
}
