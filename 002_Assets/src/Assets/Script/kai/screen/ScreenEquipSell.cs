/*
 * Lets the player pick up to ten unworn equipment items, totals what they sell for, asks for
 * confirmation in a dialog and sends the sale over the network. Clicking an icon adds or removes
 * its costume unique id in a selection list. UpdateItems then redraws every icon's selection
 * number and the two bottom buttons from that list. Decide sums money and points with UpdateMoney,
 * stores the list in shared data and opens the sell dialog, whose answer goes to OnSellItem. A
 * successful sale sums the server's rewards and sets this screen again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class vhs_ScreenEquipSell : vhs_BaseEquip
{
	/// <summary>
	/// Limit on the selection; once it is reached, unselected free icons show number 0 and further
	/// picks play the error sound.
	/// </summary>
	private const int _MAX_SELECT_NUM = 10;
	/// <summary>
	/// Costume unique ids in the order they were picked; an id's position plus one is the number
	/// shown on its icon.
	/// </summary>
	private List<string> _select;
	private UIButton _button_decide;
	private UIButton _Button_All;

	private int _money;
	private int _point;

	public override void CreateScreen()
	{
		_usemask = true;
		_VIEW_NUM = 15;
		// Clears the shared character and job before Initialize runs.
		vhs_DataCharacter.root._musume = null;
		vhs_DataCharacter.root._musumejob = null;

		Initialize();
		_select = new List<string>();

		for(int i = 0; i < _buttonnum; i++)
		{
			_icon[i].SetLongPress(true);
		}
		_button_decide = transform.Find("Camera/Anchor_Bottom/Panel_Bottom/Button_Decide").gameObject.GetComponent<UIButton>();
		// Both buttons start disabled because the selection is empty; UpdateDecideButton enables
		// them later.
		_button_decide.isEnabled = false;

		_Button_All = transform.Find("Camera/Anchor_Bottom/Panel_Bottom/Button_All").gameObject.GetComponent<UIButton>();
		_Button_All.isEnabled = false;

		//Item
		UpdateItems();

		base.CreateScreen();
	}

	/// <summary>
	/// Returns the 1-based position of the id in the selection, or 0 when it is absent; for
	/// example, the third id picked gives 3.
	/// </summary>
	private int GetSelect(string uniqueid)
	{
		for(int i = _select.Count,  j = 0; j < i; j++)
		{
			if(_select[j] == uniqueid)
			{
				return j+1;
			}
		}
		return 0;
	}

	public override void UpdateItems ()
	{
		if(_buttonnum == 0)
		{
			return;
		}

		// Sorting happens before drawing, so icon i shows _equipdata[i], the same index
		// ButtonClicked parses from the button name.
		SortData();
		vhs_IconImage.SORT sort = GetIconBg();

		for(int i = 0 ; i < _buttonnum; i++)
		{
			_icon[i].SetImage(_equipdata[i]._data.itemicon, 0);

			// An item with a non-empty musume_unique is worn; it gets the equipped mark instead of
			// a selection number.
			if (_equipdata[i]._param.musume_unique != string.Empty && _equipdata[i]._param.musume_unique != null)
			{
				_icon[i].SetEquipOthers(_usemask);
			}
			else
			{
				_icon[i].ReleaseEquip();

				int selectnum = GetSelect(_equipdata[i]._param.costume_unique);
				if ( selectnum != 0)
				{
					_icon[i].SetSelectNumber(selectnum);
				} else {
					if(_select.Count >= _MAX_SELECT_NUM)
					{
						_icon[i].SetSelectNumber(0);
					} else{
						_icon[i].ReleaseSelectNumber();
					}
				}
			}

			//speacial
			bool isSpecial = vhs_DataPool.root.CheckSpecialEquipForFestival(_equipdata[i]._data.ID, 0);
			_icon[i].SetSpecial(isSpecial);
			
			//Limit
			_icon[i].SetLimit(_equipdata[i]._param.limit_num);
			
			int value = GetIconNumber(_equipdata[i]);
			_icon[i].SetNumber(sort, value);
		}

		UpdateDecideButton();
	}

	/// <summary>
	/// Both buttons follow one rule: they are enabled only while at least one item is selected.
	/// </summary>
	private void UpdateDecideButton()
	{
		if(_select.Count > 0)
		{
			_button_decide.isEnabled = true;
			_Button_All.isEnabled = true;
		}
		else
		{
			_button_decide.isEnabled = false;
			_Button_All.isEnabled = false;
		}
	}

	/// <summary>
	/// Toggles an id: removal always succeeds with the cancel sound, while adding fails with the
	/// error sound when ten ids are already selected.
	/// </summary>
	private void UpdateSelect(string uniqueid)
	{
		if(_select.Contains(uniqueid))
		{
			vhs_Controller.root.soundController.PlaySE(vhs_DataSe.SE_CANCEL, false);
			_select.Remove(uniqueid);
			return;
		}

		if(_select.Count >= _MAX_SELECT_NUM)
		{
			vhs_Controller.root.soundController.PlaySE(vhs_DataSe.SE_ERROR, false);
			return;
		}
		vhs_Controller.root.soundController.PlaySE(vhs_DataSe.SE_OK, false);
		_select.Add(uniqueid);
	}

	/// <summary>
	/// Linear search over the displayed items; returns null when the id is not among them.
	/// </summary>
	private EquipData GetEquipData(string costume_unique)
	{
		for(int i = 0; i < _buttonnum; i++)
		{
			if(_equipdata[i]._param.costume_unique == costume_unique)
			{
				return _equipdata[i];
			}
		}
		return null;
	}

	public override void ButtonClicked(string btnname)
	{
		int index;

		switch(btnname)
		{
		case "Button_Back":
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_CHARACTERTOP);
			break;

		case "Button_Sort":
			base.ButtonClicked(btnname);
			break;

		case "Button_All":
			// Replaces the list with an empty one, which deselects everything, then redraws the
			// icons and buttons.
			_select = new List<string> ();
			UpdateItems ();
			break;

		case "Button_Decide":
			//select
			UpdateMoney();

			vhs_DataCommon.root._selectitem = _select;
			
			// The dialog text becomes "EQUIP,money,point"; for example, a money total of 300 and a
			// point total of 5 give "EQUIP,300,5".
			vhs_DataDialogCommon.ReplaceTable[] replace = new vhs_DataDialogCommon.ReplaceTable[1]{
				new vhs_DataDialogCommon.ReplaceTable("$SELL_TEXT$","EQUIP,"+_money.ToString()+","+_point.ToString()),
			};
			
			vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.DIALOG_SELL,replace );
			vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_SELL, OnSellItem);
			break;

		default:			
			// Any other name is an item button; the text after the _ITEM_LABEL prefix is parsed as
			// the index, so the prefix followed by "4" gives 4.
			index = int.Parse(btnname.Substring(_ITEM_LABEL.Length));

			if (_equipdata[index]._param.musume_unique != string.Empty && _equipdata[index]._param.musume_unique != null)
			{
				vhs_Controller.root.soundController.PlaySE(vhs_DataSe.SE_ERROR, false);
			}
			else
			{
				UpdateSelect(_equipdata[index]._param.costume_unique);
				UpdateItems();
			}
			break;
		}
	}

	private void OnSellItem(string btnname)
	{
		switch(btnname)
		{
		case "Button_Yes":
			// Sends the selected ids as an array; the server's result arrives in OnSaleEquip.
			vhs_Controller.root.networkController.SaleEquip(_select.ToArray(), OnSaleEquip);
			break;
			
		case "Button_No":
			vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_SELL);
			break;
		}			
	}
	
	private void OnSaleEquip(string result)
	{
		// Any result other than "rc_normal" returns without changing any dialog or screen.
		if(result != "rc_normal")
		{
			return;
		}

		//replace dialog text
		string save_helptext = "装備を売却しました";
		vhs_DataDialogCommon.ReplaceTable[] replace = new vhs_DataDialogCommon.ReplaceTable[1]{
			new vhs_DataDialogCommon.ReplaceTable("$HELP_TEXT$",save_helptext),
		};
		vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.DIALOG_HELP , replace);


		int NumMoney = 0;
		int NumPoint = 0;
		// Sums the server's rewards and skips null entries: item id 999 adds to the coin total,
		// 997 adds to the point total, and other ids are ignored.
		for (int i = 0, l = DATAPOOL.root.costume_sale_result.reward.Length; i < l ; i++)
		{
			if (DATAPOOL.root.costume_sale_result.reward[i] == null)
			{
				continue;
			}
			switch (DATAPOOL.root.costume_sale_result.reward[i].item_id)
			{
			case 999:
				NumMoney += DATAPOOL.root.costume_sale_result.reward[i].num;
				break;
			case 997:
				NumPoint += DATAPOOL.root.costume_sale_result.reward[i].num;
				break;
			}
		}
		
		vhs_DataCommon.root.totalCoinValue = NumMoney;
		vhs_DataCommon.root.totalPointValue = NumPoint;

		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_SELL);
		vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_SELL_FINISH, null);
		vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_EQUIPSELL);

	}
	
	public void OnCommon(string result)
	{
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_SELL);
		vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_EQUIPSELL);		
	}
	
	/// <summary>
	/// Estimates totals from item data. The first sell entry is always read, and the second only
	/// when sellvalue has more than one entry. For example, entries (999,100) and (997,2) give
	/// money 100 and point 2. Selected ids not found on screen are skipped.
	/// </summary>
	private void UpdateMoney()
	{
		_money = 0;
		_point = 0;

		for(int  i = _select.Count , j = 0 ;  j < i; j++)
		{
			EquipData equipdata = GetEquipData(_select[j]);
			if(equipdata == null)
			{
				continue;
			}

			switch(equipdata._data.sell_item[0])
			{
			case 999:
				_money += equipdata._data.sellvalue[0];
				break;
			case 997:
				_point += equipdata._data.sellvalue[0];
				break;
			}

			if(equipdata._data.sellvalue.Length > 1)
			{
				switch(equipdata._data.sell_item[1])
				{
				case 999:
					_money += equipdata._data.sellvalue[1];
					break;
				case 997:
					_point += equipdata._data.sellvalue[1];
					break;
				}
			}
		}
		// These estimates go to shared data, and OnSaleEquip later overwrites them with the
		// server's totals.
		vhs_DataCommon.root.totalCoinValue = _money;
		vhs_DataCommon.root.totalPointValue = _point;
	}
}
