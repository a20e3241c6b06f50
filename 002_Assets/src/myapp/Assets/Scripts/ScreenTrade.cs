/*
 * Runs the point-shop trade screen. CreateScreen takes the point label from the name of item 997
 * and requests shop data; base setup waits until the response arrives. InitButtonList then lays
 * out the entries that are inside their trade period, sorted by ID, and UpdateItems fills each one
 * with name, icon, price, limits and held count. A click picks a confirmation dialog based on the
 * trade-count limit, decoration capacity or the item cap. OK checks points and sends a trade
 * request, and its result refreshes the list and shows a completion dialog. _selectedShopItem,
 * _selectedItem and _limitBefore/_limitAfter carry the click's state through these asynchronous
 * callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class vhs_ScreenTrade : vhs_ScreenBase
{
	private const string _ITEM_LABEL			= "Item_";
	private const string _ITEM_PASS				= "Camera/Anchor/Panel_Menu";
	private const int _DRAGGABLE_NUM			= 4;

	/// <summary>
	/// Values for _requestType; only OnNetworkResult reads it, and it acts only on
	/// _TYPE_REQUEST_TRADE_ITEM.
	/// </summary>
	private const int _TYPE_REQUEST_NONE		= 0;
	private const int _TYPE_REQUEST_GET_LIST	= 1;
	private const int _TYPE_REQUEST_TRADE_ITEM	= 2;

	// ボタンオフセット位置
	private const float _BUTTON_OFFSET = 164;

	public GameObject _prefabButton;
	public GameObject _prefabIcon;

	private GameObject[]			_button;
	private staticdata.pointshop[]	_shopData;
	/// <summary>
	/// ID-sorted copy of _shopData; button names and the indexes parsed from clicks refer to this
	/// list, not to _shopData.
	/// </summary>
	private List<staticdata.pointshop> _listShopItem;
	private int _selectindex;
	private int _requestType;
	private staticdata.pointshop	_selectedShopItem;
	private staticdata.item			_selectedItem;
	/// <summary>
	/// Before and after decoration counts worked out at click time, shown in the confirmation
	/// dialog and reused in the completion dialog.
	/// </summary>
	private int _limitBefore;
	private int _limitAfter;
	private string _pointName;

	//***********************************************************
	// 画面を作成
    //***********************************************************
	public override void CreateScreen()
	{
		// Item 997's name labels the point currency in dialogs, and its owned count is shown as
		// the balance in UpdateItems.
		staticdata.item item = vhs_DataPool.root.GetSDItemID(997);
		_pointName = item.item_name;

		// ショップのデータを取得
		_requestType = _TYPE_REQUEST_GET_LIST;
		vhs_Controller.root.networkController.GetPointShopData(OnGetPointShopData);
	}

	//***********************************************************
	// ショップのデータを取得した時の処理
	//***********************************************************
	private void OnGetPointShopData(string result)
	{
		// On error, ReturnToSubMenu is passed as the error callback; base setup still runs, but no
		// buttons are built.
		if (CheckNetworkError(result, ReturnToSubMenu))
		{
			base.CreateScreen();
			return;
		}

		// Clears the network controller's update flag only after a successful fetch.
		vhs_Controller.root.networkController._needPointShopUpdate = false;

		InitButtonList();
		base.CreateScreen();
	}

	//***********************************************************
	// ボタンリストを初期化
    //***********************************************************
	private void InitButtonList()
	{
		_shopData = vhs_DataPool.root.GetPointShop();
		// With no shop data, the method returns before _listShopItem and _button are created, and
		// UpdateItems is not called.
		if (_shopData == null || _shopData.Length == 0 )
		{
			return;
		}

		_listShopItem = new List<staticdata.pointshop>();
		for (int i = 0; i < _shopData.Length; i++)
		{
			_listShopItem.Add(_shopData[i]);
		}

		// Sorts ascending by ID, with a.ID - b.ID used as the comparison result.
		_listShopItem.Sort( (a, b) => a.ID - b.ID );

		GameObject parent = transform.Find(_ITEM_PASS).gameObject;
		_button = new GameObject[_listShopItem.Count];

		int iViewIndex = 0;
		// top and bottom become the first and last list indexes actually shown; both stay -1 if no
		// entry is shown.
		int top = -1;
		int bottom = -1;
		for (int i = 0; i < _button.Length; i++)
		{
			_button[i] = null;
			if (_listShopItem[i] == null || _listShopItem[i].ID == 0 )
			{
				continue;
			}
			staticdata.pointshop lstItem = _listShopItem[i];
			// 取引可能期間外だったら非表示
			if (vhs_DataPool.root.CheckTime(lstItem.begin, lstItem.end) == false)
			{
				continue;
			}

			// 一番トップを取得
			if ( top == -1 )
			{
				top = i;
			}
			// ボトムになる値は常に更新する
			bottom = i;

			_button[i] = NGUITools.AddChild(parent, _prefabButton);
			// Rows are spaced by iViewIndex, not i, so hidden entries leave no gap; if only
			// entries 0 and 2 are shown, they sit at y 0 and -164.
			_button[i].transform.localPosition = new Vector3(0, -_BUTTON_OFFSET * iViewIndex, 0);
			// The name uses the list index i, not the row number, so a click maps straight back to
			// _listShopItem[i].
			_button[i].name = _ITEM_LABEL + i.ToString("D2");
			iViewIndex++;//表示する分だけ加算
		}
		// These inherited fields are what Update compares to decide whether to refresh visibility
		// each frame.
		_topmenuindex = top;
		_btmmenuindex = bottom;
		// _shopData and _button have the same length, because the list copies every entry; hidden
		// entries pass a null button.
		for (int i = 0; i < _shopData.Length; i++)
		{
			// 上限下限設定
			SetMenuVisible(i, _button[i]);
		}

		UpdateItems();
	}
	//***********************************************************
	// アイテムを更新
    //***********************************************************
	private void UpdateItems()
	{
		// The balance shown at the top is the owned count of item 997, formatted with commas.
		int iPoint = vhs_DataPool.root.GetItemNumFromID(997);
		vhs_Number number = transform.Find("Camera/Anchor_Top/Panel/Numbers_Point").GetComponent<vhs_Number>();
		number.UpdateNumber( vhs_TextFunction.AddComma(iPoint), vhs_Number.NumberColor.BASECOLOR );

		for (int i = 0; i < _listShopItem.Count; i++)
		{
			// Entries skipped in InitButtonList have null buttons and get no text.
			if( _button[i] == null )
			{	continue;	}

			UILabel _name = _button[i].transform.Find("Label_Name").GetComponent<UILabel>();
			_name.text = _listShopItem[i].goods_name;

			UITexture cohes = transform.Find("Camera/Anchor/Panel_Menu/" + _button[i].name + "/Image").GetComponent<UITexture>();
			string icon = "icon_item_" + _listShopItem[i].gra_id.ToString();
			AssetBundle asset = VGDownloader.DownloadManager.FindContainsAsset(icon);
			if ( asset != null )
			{
				cohes.mainTexture = asset.Load(icon, typeof(Texture2D)) as Texture2D;
			}

			int iNeedPoint = _listShopItem[i].trade_point;
			vhs_Number _point = _button[i].transform.Find("Numbers_Price").GetComponent<vhs_Number>();
			_point.UpdateNumber( vhs_TextFunction.AddComma(iNeedPoint), vhs_Number.NumberColor.BASECOLOR );

			// 期間限定
			UILabel _limit = _button[i].transform.Find("Label_Limited").GetComponent<UILabel>();
			_limit.text = string.Empty;
			// Shows term_flag as given; null leaves the label empty.
			if ( _listShopItem[i].term_flag != null )
			{
				_limit.text = _listShopItem[i].term_flag;
			}
			// 限度回数
			if ( _listShopItem[i].limit_count != -1 )
			{
				vhs_Number limit = _button[i].transform.Find( "LimitedCount/Numbers" ).GetComponent<vhs_Number>();
				int iCount = vhs_DataPool.root.GetLimitTradeCount(_listShopItem[i].ID);
				limit.UpdateNumber( iCount.ToString(), vhs_Number.NumberColor.BASECOLOR );
			}
			else
			{
				_button[i].transform.Find( "LimitedCount" ).gameObject.SetActive(false);
			}

			// 店側が取引条件にしているアイテムの表示
			if ( _listShopItem[i].item_type[0] == 2 )
			{
				_button[i].transform.Find( "Sprite_shop_number" ).gameObject.SetActive(false);
				_button[i].transform.Find( "Sprite_shop_possession" ).gameObject.SetActive(false);
				_button[i].transform.Find( "Numbers_Num" ).gameObject.transform.localPosition = new Vector3(250, -18, -1);
				staticdata.item data = vhs_DataPool.root.GetSDItemID(_listShopItem[i].itemID[0]);
				int iNowNum = vhs_DataPool.root.GetNumLimitNow(data.category);
				vhs_Number num = _button[i].transform.Find("Numbers_Num").GetComponent<vhs_Number>();
				num.UpdateNumber( iNowNum.ToString(), vhs_Number.NumberColor.BASECOLOR );
			}
			// 店側が取引条件にしているアイテムの表示
			else
			{
				_button[i].transform.Find( "Sprite_shop_warehouse" ).gameObject.SetActive(false);
				int iHaveingItemNum = vhs_DataPool.root.GetItemNumFromID( _listShopItem[i].itemID[0] );
				vhs_Number _num = _button[i].transform.Find( "Numbers_Num" ).GetComponent<vhs_Number>();
				_num.UpdateNumber( vhs_TextFunction.AddComma(iHaveingItemNum), vhs_Number.NumberColor.BASECOLOR );
				// A trade with more than one reward item hides the held-count display entirely.
				if ( _listShopItem[i].itemID.Length != 1 )
				{
					_button[i].transform.Find( "Sprite_shop_number" ).gameObject.SetActive(false);
					_button[i].transform.Find( "Sprite_shop_possession" ).gameObject.SetActive(false);
					_button[i].transform.Find( "Numbers_Num" ).gameObject.SetActive(false);
				}
				// 装飾品、パーツ、称号、備品は所持個数非表示
				if ( _listShopItem[i].item_type[0] == 5
					 || _listShopItem[i].item_type[0] == 6
					 || _listShopItem[i].item_type[0] == 7
					 || _listShopItem[i].item_type[0] == 9 )
				{
					// Numbers_Num is only moved here and its sprite hidden; it stays active unless
					// the multi-item check above turned it off.
					_button[i].transform.Find( "Numbers_Num" ).gameObject.transform.localPosition = new Vector3(250, -18, -1);
					_button[i].transform.Find( "Sprite_shop_number" ).gameObject.SetActive(false);
				}
			}
		}
	}

	//***********************************************************
    // 毎フレーム呼ばれます
    //***********************************************************
	private void Update()
	{
		// Equal when no entry (both -1) or a single entry is shown, and then visibility is not
		// recomputed each frame.
		if ( _topmenuindex == _btmmenuindex )
		{
			return;
		}

		// Recomputes each button's visibility every frame, so rows stay in step with the list
		// while it scrolls.
		for (int i = 0; i < _shopData.Length; i++)
		{
			// 上限下限設定
			SetMenuVisible(i, _button[i]);
		}
	}

	//***********************************************************
	// ボタンを押したときの処理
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

			// アイテム
			default:
				{
					// "Item_03" gives 3, which indexes the sorted _listShopItem; the selection is
					// kept for OnBuyItem and OnNetworkResult.
					int iIndex = Int32.Parse( btnname.Substring(_ITEM_LABEL.Length) );
					_selectindex = iIndex ;
					_selectedShopItem = _listShopItem[iIndex];
					_selectedItem = vhs_DataPool.root.GetSDItemID(_selectedShopItem.itemID[0]);

					// 限度回数が0なら
					if ( vhs_DataPool.root.CheckPointShopTradeCountOver(_selectedShopItem.ID) == true )
					{
						vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.POINT_TRADE_COUNT_OVER, null);
						vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);
					}
					else
					{
						vhs_DataDialogCommon.ReplaceTable[] replace;
						// 上限を超えた場合
						bool bOver = vhs_DataPool.root.CheckLimitOverAddItemNum(_selectedItem.ID, _selectedShopItem.item_count[0]);

						//
						// 装飾品限度枚数
						//
						if ( _selectedItem.item_type == 2 )
						{
							int iDecoNow = vhs_DataPool.root.GetNumLimitNow(_selectedItem.category);
							int iDecoMax = vhs_DataPool.root.GetNumLimitMax(_selectedItem.category);
							// 最大のとき
							if ( iDecoNow == iDecoMax )
							{
								vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.POINT_ITEM_LIMIT_OVER, null);
								vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);
							}
							// 最大に達していないとき
							else if ( iDecoNow < iDecoMax )
							{
								if ( iDecoMax < (iDecoNow + _selectedItem.point) )
								{
									_limitBefore = iDecoNow;
									_limitAfter = (int)iDecoMax;
									replace = new vhs_DataDialogCommon.ReplaceTable[]
										{
											new vhs_DataDialogCommon.ReplaceTable("$POINT_NAME$", "" + _pointName),
											new vhs_DataDialogCommon.ReplaceTable("$POINT_NUM$", "" + _selectedShopItem.trade_point),
											new vhs_DataDialogCommon.ReplaceTable("$BEFORE_NUM$", "" + _limitBefore),
											new vhs_DataDialogCommon.ReplaceTable("$AFTER_NUM$", "" + _limitAfter),
										};
									vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.POINT_ITEM_LIMIT_CONFIRM, replace);
									// OnBuyItem receives the name of the button pressed in this
									// dialog.
									vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON, OnBuyItem);
								}
								else
								{
									_limitBefore = iDecoNow;
									_limitAfter = (int)(iDecoNow + _selectedItem.point);
									replace = new vhs_DataDialogCommon.ReplaceTable[]
										{
											new vhs_DataDialogCommon.ReplaceTable("$POINT_NAME$", "" + _pointName),
											new vhs_DataDialogCommon.ReplaceTable("$POINT_NUM$", "" + _selectedShopItem.trade_point),
											new vhs_DataDialogCommon.ReplaceTable("$BEFORE_NUM$", "" + _limitBefore),
											new vhs_DataDialogCommon.ReplaceTable("$AFTER_NUM$", "" + _limitAfter),
										};
									vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.POINT_LIMIT_TRADE_CONFIRM, replace);
									vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON, OnBuyItem);
								}
							}
						}
						//
						// 他の限度アイテム
						//
						else if( bOver )
						{
							vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.POINT_ITEM_LIMIT_OVER, null);
							vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);
						}
						else
						{
							replace = new vhs_DataDialogCommon.ReplaceTable[]
								{
									new vhs_DataDialogCommon.ReplaceTable("$POINT_NAME$", "" + _pointName),
									new vhs_DataDialogCommon.ReplaceTable("$POINT_NUM$", "" + _selectedShopItem.trade_point),
									new vhs_DataDialogCommon.ReplaceTable("$ITEM_NAME$", _selectedShopItem.goods_name),
									new vhs_DataDialogCommon.ReplaceTable("$ITEM_TEXT$", _selectedShopItem.text)
								};
							vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.POINT_ITEM_TRADE_CONFIRM, replace);
							vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON, OnBuyItem);
						}
					}
					break;
				}
		}
	}
	//***********************************************************
	// アイテム購入時に呼ばれます
	//***********************************************************
	public void OnBuyItem(string btnname)
	{
		// The confirmation dialog is released first, whatever button was pressed; only Button_Ok
		// goes on.
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);

		switch (btnname)
		{
			case "Button_Ok":
				{
					// When this check fails, the POINT_SHORTAGE dialog is shown and no request is
					// sent.
					if (vhs_DataPool.root.CheckTradePoint(_selectedShopItem.ID) == true)
					{
						// アイテムの交換通信
						_requestType = _TYPE_REQUEST_TRADE_ITEM;
						// _requestType is set before sending, so OnNetworkResult treats the reply
						// as a trade.
						vhs_Controller.root.networkController.GetTradeItem(_selectedShopItem.ID, OnNetworkResult);
					}
					else
					{
						vhs_DataDialogCommon.ReplaceTable[] replace;
						replace = new vhs_DataDialogCommon.ReplaceTable[]
							{
								new vhs_DataDialogCommon.ReplaceTable("$POINT_NAME$", "" + _pointName),
							};
						vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.POINT_SHORTAGE, replace);
						vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);
					}
					break;
				}
		}

	}
	public void OnUpdateItem(string btnname)
	{
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);
		UpdateItems();
	}

	//***********************************************************
	// アイテム交換通信が終わった時の処理
	//***********************************************************
	private void OnNetworkResult(string result)
	{
		// On error, no refresh or completion dialog follows; the selection fields keep their
		// values.
		if (CheckNetworkError(result))
		{
			return;
		}

		if (_requestType == _TYPE_REQUEST_TRADE_ITEM)
		{
			// Refreshed before the dialog opens, so the balance and counts already reflect the
			// trade.
			UpdateItems();
			vhs_DataDialogCommon.ReplaceTable[] replace;
			// 限度枚数あり装飾品取引完了
			if ( _selectedItem.item_type == 2 )
			{
				replace = new vhs_DataDialogCommon.ReplaceTable[]
					{
						new vhs_DataDialogCommon.ReplaceTable("$POINT_NAME$", "" + _pointName),
						new vhs_DataDialogCommon.ReplaceTable("$POINT_NUM$", "" + _selectedShopItem.trade_point),
						new vhs_DataDialogCommon.ReplaceTable("$ITEM_NAME$", _selectedShopItem.goods_name),
						new vhs_DataDialogCommon.ReplaceTable("$BEFORE_NUM$", "" + _limitBefore),
						new vhs_DataDialogCommon.ReplaceTable("$AFTER_NUM$", "" + _limitAfter)
					};
				vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.POINT_LIMIT_TRADE_COMPLETE, replace);
				vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);
			}
			// お金交換完了
			else if ( _selectedItem.ID == 999 )
			{
				replace = new vhs_DataDialogCommon.ReplaceTable[]
					{
						new vhs_DataDialogCommon.ReplaceTable("$POINT_NAME$", "" + _pointName),
						new vhs_DataDialogCommon.ReplaceTable("$POINT_NUM$", "" + _selectedShopItem.trade_point),
						new vhs_DataDialogCommon.ReplaceTable("$MONEY_NUM$", "" + _selectedShopItem.item_count[0])
					};
				vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.POINT_MONEY_TRADE_COMPLETE, replace);
				vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);
			}
			// 普通交換完了
			else
			{
				replace = new vhs_DataDialogCommon.ReplaceTable[]
					{
						new vhs_DataDialogCommon.ReplaceTable("$POINT_NAME$", "" + _pointName),
						new vhs_DataDialogCommon.ReplaceTable("$POINT_NUM$", "" + _selectedShopItem.trade_point),
						new vhs_DataDialogCommon.ReplaceTable("$ITEM_NAME$", "" + _selectedShopItem.goods_name)
					};
				vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.POINT_ITEM_TRADE_COMPLETE, replace);
				vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);
			}
		}
	}
}
