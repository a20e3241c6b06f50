/*
 * Builds a grid of job icons from the static job master data and opens a job's detail screen when
 * one is tapped. CreateScreen must run first, because it calls SortJobCollection to fill _sd_job
 * and the sorted _data list that the later methods index. Each button's name carries its index
 * into _data, so ButtonClicked can map a tap back to its job. _icon uses the same indices, with
 * null slots for skipped jobs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class vhs_ScreenJobCollection : vhs_ScreenBase
{
	private const string _ITEM_LABEL = "Item_";
	private const string _ITEM_PASS = "Camera/Anchor/Panel_Menu";
	private const int _SORTTYPE = 0;

	// ボタンオフセット位置
	private const float _ITEM_BETWEEN_X = 120;
	private const float _ITEM_BETWEEN_Y = 120;
	// 画面に表示するボタンの数
	private const int _BUTTON_VIEW_NUM = 20;

	public GameObject _prefabButton;

	private GameObject[]		_button;
	private staticdata.job[]	_sd_job;
	private List<staticdata.job> _data;
	private int					_view_items;

	private int					_selectindex;

	private GameObject			parent;
	private vhs_IconImage[]		_icon;

	//***********************************************************
	// 画面を作成する時に呼ばれます
	//***********************************************************
	public override void CreateScreen()
	{
		//実マスターデータ入れ替え
		SortJobCollection();

		// 枚数表示
		vhs_Number maxNumber = transform.Find("Camera/Anchor/Panel_Numbers/Numbers_Max").GetComponent<vhs_Number>();
		// Both counters show the full master count, including entries with job number 0 that get
		// no button.
		maxNumber.UpdateNumber(_sd_job.Length.ToString (), vhs_Number.NumberColor.BASECOLOR);

		vhs_Number nowNumber = transform.Find("Camera/Anchor/Panel_Numbers/Numbers_Now").GetComponent<vhs_Number>();
		nowNumber.UpdateNumber( _sd_job.Length.ToString (), vhs_Number.NumberColor.BASECOLOR );

		_view_items = _data.Count;

		_icon = new vhs_IconImage[_view_items];
		_button = new GameObject[_view_items];
		parent = transform.Find(_ITEM_PASS).gameObject;
		for (int i = 0; i < _view_items; i++ )
		{
			// A job number of 0 gets no button and leaves null at this index in _button and _icon,
			// so indices still match _data.
			if ( _data[i].jobnumber == 0 )	continue;
			_button[i] = NGUITools.AddChild(parent, _prefabButton);
			// "D2" pads the index to two digits, so index 7 becomes "Item_07". ButtonClicked reads
			// this suffix back.
			_button[i].name = _ITEM_LABEL + i.ToString("D2");

			_icon[i] = _button[i].GetComponent<vhs_IconImage>();
			_icon[i].Initialize(vhs_IconImage.TYPE.JOB);
			_icon[i].SetNumber(vhs_IconImage.SORT.ID, _data[i].jobnumber);

			_icon[i].SetImage(_data[i].jobicon,0);
		}

		// With 20 or fewer items everything fits on screen, so removing the draggable panel
		// component turns off dragging.
		if (_view_items <= _BUTTON_VIEW_NUM)
		{
			Destroy (parent.GetComponent<UIDraggablePanel>());
		}

		base.CreateScreen();
	}

	//***********************************************************
	// テキストを更新
	//***********************************************************
	private void UpdateItems()
	{
		for( int i = 0; i < _data.Count; i++ )
		{
			// Skips the slots left null for job number 0.
			if ( _icon[i] == null )	continue;
			int _jobnum = _data[i].jobnumber;
			_icon[i].SetNumber(vhs_IconImage.SORT.ID, _jobnum);
		}
	}

	//***********************************************************
	// ボタン押したときに呼ばれます
	//***********************************************************
	public void ButtonClicked(string btnname)
	{
		switch (btnname)
		{
			case "Button_Back":
				vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_SUBMENU);
				break;

			default:
				// Parses the text after the "Item_" prefix, so "Item_07" gives 7, which indexes
				// the same sorted _data used to build the buttons.
				int iIndex = Int32.Parse( btnname.Substring(_ITEM_LABEL.Length) );
				// Sets this screen as the return target and clears the character and player name
				// before passing the selected job.
				vhs_DataCharacter.root._jobdetailBack = vhs_ScreenController.SCREEN_ID.SCREEN_JOBCOLLECTION;
				vhs_DataCharacter.root._musume = null;
				vhs_DataCharacter.root._musumejob = _data[iIndex];
				vhs_DataCharacter.root._playername = string.Empty;
				vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_STATUS_COLLECTION_MUSUME);
				break;
		}

	}
	//***********************************************************
	// ソート結果を反映
	//***********************************************************
	public void OnSort(string result)
	{
		string type = vhs_DefineSort.root.GetSelected(_SORTTYPE);

		UpdateItems();
	}

	//***********************************************************
	// アイテム画像購入時に呼ばれます
	//***********************************************************
	public void OnUpdateItem(string btnname)
	{
		// Closes the common dialog before refreshing the icons.
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);
		UpdateItems();
	}

	//***********************************************************
	// 図鑑ソート
	//***********************************************************
	private void SortJobCollection()
	{
		_sd_job = DATAPOOL.root.sd_job;
		_data = new List<staticdata.job>();

		for( int i = 0; i < _sd_job.Length; i++ )
		{
			_data.Add(_sd_job[i]);
		}

		// Sorts ascending by job number. For jobs 3 and 5 the lambda returns -2, so job 3 comes
		// first.
		_data.Sort( (a, b) => a.jobnumber - b.jobnumber );
	}
}
