/*
 * Builds the shop dialog and runs its purchase flow. CreateScreen stores the category from
 * vhs_DataShop.root and the caller's listener, then requests shop data. OnNetworkResult refreshes
 * the balance, and OnGetMobaCoin filters, sorts and lays out one button per shop entry before
 * passing the listener to the base dialog. A clicked button is mapped back to its shop entry
 * through the ID in its name and sent down the slot path (SelectSlotItem, OnBuySlotItem,
 * CheckBuySlotItem) or the item path (SelectItem, OnBuyItem, CheckBuyItem). Each path ends in a
 * confirmation dialog and a payment call, sharing _selectShop and _selectItem_list set by
 * ButtonClicked.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shared state for the shop: dialogshopcategory chooses which item category is listed, and
/// before/after receive the current and resulting counts worked out in SelectSlotItem.
/// </summary>
public class vhs_DataShop
{
	public int before;
	public int after;
	public int dialogshopcategory = 1;
	public vhs_DataShop()
	{
		before = 0;
		after = 0;
	}
	
	public static readonly vhs_DataShop root = new vhs_DataShop();
}

public class vhs_DialogShop : vhs_DialogBase {
	private const string _ITEM_LABEL = "Item_";
	private const string _ITEM_PASS = "Anchor/Panel_Menu";

	/// <summary>
	/// When the list has this many buttons or fewer, the drag component is removed from the panel.
	/// </summary>
	private const int _DRAGGABLE_NUM = 3;

	// コイン番号
	private const int _ITEM_TYPE_SLOT = 2;
	private const int _ITEM_TYPE_GACHA = 100;

	/// <summary>
	/// Vertical step between buttons: button n sits at y = n * -164, so the third button (index 2)
	/// is at -328.
	/// </summary>
	private const float _BUTTON_BETWEEN = -164.0f;

	public GameObject _prefabButton;
	private GameObject[] _button;

	private int _view_items;
	private int _selectindex = 0;
	private GameObject _parent;
	/// <summary>
	/// Static so the static OnUpdateMobaCoin can write to it; each CreateScreen points it at that
	/// dialog's balance label.
	/// </summary>
	private static vhs_Number _coin;
	
	private int _itemcategory;			//今開いているカテゴリ
	private System.Action<string> _shoplistener;	//リスナー保存用
	
	private List<staticdata.shop> _shop_list;
	private staticdata.shop _selectShop;
	private List<staticdata.item> _selectItem_list;

	//エントリーポイント
	public override void CreateScreen(System.Action<string> listener = null){
		// The category is read once here, so later changes to dialogshopcategory do not affect a
		// dialog that is already open.
		_itemcategory = vhs_DataShop.root.dialogshopcategory;
		this.transform.Find("Anchor_Top/Panel/Button_ClosedBeta").gameObject.SetActive(false);

		_coin = this.transform.Find("Anchor/Panel_Bg/Numbers_Point").GetComponent<vhs_Number>();

		UITexture icon = this.transform.Find("Anchor/Panel_Bg/icon").GetComponent<UITexture>();
		icon.mainTexture = Resources.Load ("icon_coin/icon_moba_coin_line") as Texture2D;

		_shoplistener = listener;
		
		// OnNetworkResult runs when the shop data request completes.
		vhs_Controller.root.networkController.GetShopData (OnNetworkResult);
	}

	private void OnNetworkResult (string result) {
		// On any result other than rc_normal, the base dialog is still created with the listener,
		// but no buttons are built.
		if (result != "rc_normal") {
			//通信エラー
			base.CreateScreen (_shoplistener);
			return;
		}

		//	モバコを取得
		vhs_Mobage.root.UpdateBalance(OnGetMobaCoin);
	}
	private void OnGetMobaCoin (string result) {
		var shops = vhs_DataPool.root.GetShop();
		//選択中のカテゴリのものを抽出
		_shop_list = new List<staticdata.shop>();
		// An entry is kept only if it is non-null, has a nonzero ID and gacha_id 0, and has at
		// least one slot with item_type 1 and a nonzero itemID whose item is found and has
		// category equal to _itemcategory.
		for (int i = 0; i < shops.Length; i++) {
			if (shops[i] == null) {
				continue;
			}
			if (shops[i].ID == 0) {
				continue;
			}
			
			//	ガチャは非表示
			if (shops[i].gacha_id != 0) {
				continue;
			}
			
			bool bSelect = false;
			for (int j = 0; j < shops[i].item_type.Length; j++) {
				if (shops[i].item_type[j] != 1) {
					continue;
				}
				if (shops[i].itemID[j] == 0) {
					continue;
				}
				int id = shops[i].itemID[j];
				staticdata.item item = vhs_DataPool.root.GetItemDataFromId(id);
				if (item == null) {
					continue;
				}
				if (item.category == _itemcategory) {
					bSelect = true;
				}
			}
			//カテゴリ指定が違ったら表示しません
			if (!bSelect) {
				continue;
			}
			_shop_list.Add(shops[i]);
		}
		
		//	ソートします
		_shop_list.Sort( (staticdata.shop a, staticdata.shop b) => {
			return a.sort - b.sort;
		} );

		_view_items = _shop_list.Count;

		//	表示ボタンインスタンスを生成
		_parent = transform.Find(_ITEM_PASS).gameObject;
		// Button indexes match _shop_list indexes; OnCompleteBuy relies on this pairing.
		_button = new GameObject[_view_items];
		for (int count = 0; count < _view_items; count++) {
			_button[count] = NGUITools.AddChild(_parent, _prefabButton);
			NGUITools.SetLayer(_button[count], _parent.layer);
			// The name carries the shop ID, e.g. ID 42 gives "Item_42", which ButtonClicked parses
			// back.
			_button[count].name = _ITEM_LABEL + _shop_list[count].ID.ToString();
			_button[count].transform.localPosition = new Vector3(0.0f, count * _BUTTON_BETWEEN, 0.0f);
			//icon_coin
			UITexture icon = _button[count].transform.Find("icon_coin").GetComponent<UITexture >();
			icon.mainTexture = Resources.Load ("icon_coin/icon_moba_coin_line") as Texture2D;

			UILabel label = _button[count].transform.Find ("Label_Name").GetComponent<UILabel>();
			label.text = _shop_list[count].goods_name;

			UITexture image = _button[count].transform.Find ("Image").GetComponent<UITexture>();
			string id = "icon_item_" + _shop_list[count].gra_id.ToString();
			// The texture key is built from gra_id, e.g. gra_id 7 gives "icon_item_7".
			image.mainTexture = VGDownloader.DownloadManager.GetTextureLoader()(id, string.Empty);

			int prise = _shop_list[count].buyprice_money;

			_button[count].transform.Find("Numbers_Price").GetComponent<vhs_Number>().UpdateNumber(vhs_TextFunction.AddComma(prise), vhs_Number.NumberColor.BASECOLOR);

			//	期間限定なら情報を出す
			UILabel limited = _button[count].transform.Find("Label_Limited").GetComponent<UILabel>();
			// Cleared first, so an entry with a null term_flag shows no text.
			limited.text = "";
			if (_shop_list[count].term_flag != null) {
				limited.text = _shop_list[count].term_flag;
			}



			// A limit_count of -1 hides the purchase-count block. Any other value shows the count
			// from GetShopBuyCount.
			if (_shop_list[count].limit_count != -1) {
				vhs_Number buycount = _button[count].transform.Find("LimitedCount/Numbers").GetComponent<vhs_Number>();
				string buynum = vhs_DataPool.root.GetShopBuyCount(_shop_list[count].ID).ToString();
				buycount.UpdateNumber(buynum, vhs_Number.NumberColor.BASECOLOR);
			} else {
				//EXプレミアムは購入制限なし
				_button[count].transform.Find("LimitedCount").gameObject.SetActive(false);
			}

			// Only the first item_type decides the layout. Slot entries hide both sprites, move
			// Numbers_Num to (250,-18,-1) and show the current limit for the first item's
			// category.
			if (_shop_list[count].item_type[0] == _ITEM_TYPE_SLOT) {
				_button[count].transform.Find("Sprite_shop_number").gameObject.SetActive(false);
				_button[count].transform.Find("Sprite_shop_possession").gameObject.SetActive(false);
				_button[count].transform.Find("Numbers_Num").gameObject.transform.localPosition = new Vector3(250,-18,-1);
				staticdata.item item = vhs_DataPool.root.GetSDItemID(_shop_list[count].itemID[0]);
				int num = vhs_DataPool.root.GetNumLimitNow(item.category);
				_button[count].transform.Find("Numbers_Num").GetComponent<vhs_Number>().UpdateNumber(
					num.ToString(), vhs_Number.NumberColor.BASECOLOR);
			} else {
				_button[count].transform.Find("Sprite_shop_warehouse").gameObject.SetActive(false);
				// For other entries, the count shown is the owned number of the first item only.
				int num = vhs_DataPool.root.GetItemNumFromID(_shop_list[count].itemID[0]);
				_button[count].transform.Find("Numbers_Num").GetComponent<vhs_Number>().UpdateNumber(
					vhs_TextFunction.AddComma(num), vhs_Number.NumberColor.BASECOLOR);
				// Bundles with more than one itemID hide the count and its sprites, because a
				// single number would describe only the first item.
				if(_shop_list[count].itemID.Length != 1){
					_button[count].transform.Find("Sprite_shop_number").gameObject.SetActive(false);
					_button[count].transform.Find("Sprite_shop_possession").gameObject.SetActive(false);
					_button[count].transform.Find("Numbers_Num").gameObject.SetActive(false);
				}
			}
		}

		// With three or fewer buttons, the UIDraggablePanel is destroyed so the list stays fixed.
		if (_view_items <= _DRAGGABLE_NUM) {
			// 生成するボタンの総数が_DRAGGABLE_NUM以下の場合はボタンのスナップを解除
			Destroy(_parent.GetComponent<UIDraggablePanel>());
		}
		
		_coin.UpdateNumber (vhs_TextFunction.AddComma (vhs_Mobage.root.GetBalance ()), vhs_Number.NumberColor.BASECOLOR);

		base.CreateScreen(_shoplistener);
	}

	//	通信完了
	private void OnCompleteBuy (string result) {
		// Only "finish_complete" refreshes the labels. Any other result leaves the display as it
		// was.
		if (result != "finish_complete") {
			return;
		}

		for (int i = 0; i < _view_items; i++) {
			// Slot entries are skipped here, so their limit label keeps the value set in
			// OnGetMobaCoin.
			if (_shop_list[i].item_type[0] != _ITEM_TYPE_SLOT) {
				int num = vhs_DataPool.root.GetItemNumFromID(_shop_list[i].itemID[0]);	
				Transform numbers = _button[i].transform.Find("Numbers_Num");
				if (numbers != null) {
					numbers.GetComponent<vhs_Number>().UpdateNumber(vhs_TextFunction.AddComma(num), vhs_Number.NumberColor.BASECOLOR);
				}
			}
			if (_shop_list[i].limit_count != -1) {
				vhs_Number buycount = _button[i].transform.Find("LimitedCount/Numbers").GetComponent<vhs_Number>();
				string buynum = vhs_DataPool.root.GetShopBuyCount(_shop_list[i].ID).ToString();
				buycount.UpdateNumber(buynum, vhs_Number.NumberColor.BASECOLOR);
			}
		}
		_coin.UpdateNumber (vhs_TextFunction.AddComma (vhs_Mobage.root.GetBalance ()), vhs_Number.NumberColor.BASECOLOR);
	}

	//ボタンが押された時の処理
	protected override void ButtonClicked(string btnname) {
		// Button names other than the three fixed ones are taken to be item buttons of the form
		// "Item_<ID>".
		switch (btnname) {
		case "Button_Cancel":
			vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_SHOP);
			break;
		case "Button_Law":
			vhs_Mobage.root.OpenLegalDocument();
			break;
		case "Button_ClosedBeta":
			break;
		default:
			// The parsed value is the shop ID, not a list index, e.g. "Item_42" gives 42. A name
			// without a numeric suffix makes int.Parse throw.
			_selectindex = int.Parse(btnname.Substring(_ITEM_LABEL.Length));
			_selectShop = vhs_DataPool.root.GetShopItemDataFromID(_selectindex);
			_selectItem_list = new List<staticdata.item>();
			// _selectItem_list is parallel to itemID and item_count, and CheckBuyItem reads both
			// by the same index.
			for (int i = 0; i < _selectShop.itemID.Length; i++) {
				_selectItem_list.Add(vhs_DataPool.root.GetSDItemID(_selectShop.itemID[i]));
			}
			if (_selectShop.item_type[0] == _ITEM_TYPE_SLOT) {
				SelectSlotItem();
			} else {
				SelectItem();
			}
			break;
		}
	}

	//	モバオウコ不足の場合
	private void CheckBuyCoin (string btnname) {
		switch (btnname) {
		case "Button_Ok":
			vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON_STICK_LAW);
			//	銀行を呼びます
			vhs_Mobage.root.OpenBankUI(OnUpdateMobaCoin);
			break;
		case "Button_Cancel":
			vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON_STICK_LAW);
			break;
		}
	}

	//	残高表示を更新する
	public static void OnUpdateMobaCoin (string result) {
		// The string is shown as received, without the comma formatting used elsewhere.
		_coin.UpdateNumber(result, vhs_Number.NumberColor.BASECOLOR);
	}

	private void SelectItem() {
		//こえてたら買われません
		if (vhs_DataPool.root.CheckShopBuyCountOver(_selectShop.ID)) {
			vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.SHOP_BUY_COUNT_OVER);
			vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON_STICK_LAW, NotBuyItem);
			return;
		}

		// The placeholders in the confirmation text are filled from the selected entry; the price
		// is shown unformatted.
		vhs_DataDialogCommon.ReplaceTable[] replace = new vhs_DataDialogCommon.ReplaceTable[] {
			new vhs_DataDialogCommon.ReplaceTable("$ITEM_NAME$", _selectShop.goods_name),
			new vhs_DataDialogCommon.ReplaceTable("$ITEM_PRICE$", _selectShop.buyprice_money.ToString()),
			new vhs_DataDialogCommon.ReplaceTable("$ITEM_TEXT$", _selectShop.text)
		};
		vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.SHOP_ITEM_CHECK_BUY_ANDROID, replace);
		vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON_STICK_LAW, OnBuyItem);
	}
	
	public void NotBuyItem(string btnname) {
		switch (btnname) {
		case "Button_Ok":
			vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON_STICK_LAW);
			break;
		}
	}

	//	購入確認の結果
	public void OnBuyItem( string btnname ) {
		switch( btnname ) {
		case "Button_Ok":
			CheckBuyItem();
			break;
		case "Button_Cancel":
			vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON_STICK_LAW);
			break;
		}
	}

	private void CheckBuyItem() {
		// Each item is checked with its own count from the same index. The first one that would
		// exceed its limit swaps the open dialog for the limit-over notice.
		for (int i = 0; i < _selectItem_list.Count; i++) {
			bool bFlag = vhs_DataPool.root.CheckLimitOverAddItemNum(_selectItem_list[i].ID, _selectShop.item_count[i]);
			if (bFlag) {
				vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON_STICK_LAW);
				vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.SHOP_ITEM_LIMIT_OVER);
				vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON_STICK_LAW, NotBuyItem);
				return;
			}
		}

		// A balance equal to the price is enough. The network mask goes on before Payment, and
		// OnCompleteBuy refreshes the labels afterwards.
		if (vhs_Mobage.root.GetBalance() >= _selectShop.buyprice_money) {
			// 購入
			vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON_STICK_LAW);
			//	通信してる間はマスクします
			vhs_Controller.root.networkController.SetNetworkMask(true);

			vhs_Mobage.root.Payment(_selectShop.ID, OnCompleteBuy);
		} else {
			//	メッセージを変えます
			vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.REALMONEY_SHORTAGE_ANDROID);
			// With too little balance, CheckBuyCoin handles the reply and can open the bank UI.
			vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON_STICK_LAW, CheckBuyCoin);
		}
	}

	private void SelectSlotItem() {
		//	こえてたら買われません
		if (vhs_DataPool.root.CheckShopBuyCountOver(_selectShop.ID)) {
			vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.SHOP_BUY_COUNT_OVER);
			vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON_STICK_LAW, NotBuyItem);
			return;
		}

		// Only the first item counts here. For example, num 20 with point 5 gives total 25; with
		// max 22 the first branch shows 20 → 22, and with max 30 the second shows 20 → 25.
		int num = vhs_DataPool.root.GetNumLimitNow(_selectItem_list[0].category);
		int total = num + _selectItem_list[0].point;
		int max = vhs_DataPool.root.GetNumLimitMax(_selectItem_list[0].category);
		// When the limit is already full, the purchase is refused before any confirmation.
		if (num == max) {
			vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.SHOP_ITEM_LIMIT_OVER);
			vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON_STICK_LAW, NotBuyItem);
			return;
		}
		if (total >= max) {
			vhs_DataDialogCommon.ReplaceTable[] over_replace = new vhs_DataDialogCommon.ReplaceTable[] {
				new vhs_DataDialogCommon.ReplaceTable("$COIN_NUM$", _selectShop.buyprice_money.ToString()),
				new vhs_DataDialogCommon.ReplaceTable("$BEFORE_NUM$", num.ToString()),
				new vhs_DataDialogCommon.ReplaceTable("$AFTER_NUM$", max.ToString())
			};
			// before/after are stored on the shared vhs_DataShop.root as well as placed in the
			// dialog text.
			vhs_DataShop.root.before = num;
			vhs_DataShop.root.after = max;
			vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.SHOP_ITEM_LIMIT_CONFIRM_ANDROID, over_replace);
			vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON_STICK_LAW, OnBuySlotItem);
		}
		else {
			vhs_DataDialogCommon.ReplaceTable[] replace = new vhs_DataDialogCommon.ReplaceTable[] {
				new vhs_DataDialogCommon.ReplaceTable("$ITEM_PRICE$", _selectShop.buyprice_money.ToString()),
				new vhs_DataDialogCommon.ReplaceTable("$BEFORE_NUM$", num.ToString()),
				new vhs_DataDialogCommon.ReplaceTable("$AFTER_NUM$", total.ToString())
			};
			vhs_DataShop.root.before = num;
			vhs_DataShop.root.after = total;
			vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.SHOP_SLOT_CHECK_BUY_ANDROID, replace);
			vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON_STICK_LAW, OnBuySlotItem);
		}
	}

	//	購入確認の結果
	public void OnBuySlotItem( string btnname ) {
		switch( btnname ) {
		case "Button_Ok":
			CheckBuySlotItem();
			break;
		case "Button_Cancel":
			vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON_STICK_LAW);
			break;
		}
	}

	private void CheckBuySlotItem() {
		if (vhs_Mobage.root.GetBalance() >= _selectShop.buyprice_money) {
			vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON_STICK_LAW);
			//	通信してる間はマスクします
			vhs_Controller.root.networkController.SetNetworkMask(true);

			// Payment gets only the shop ID here, so OnCompleteBuy is not run for slot purchases.
			vhs_Mobage.root.Payment(_selectShop.ID);
		} else {
			vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.REALMONEY_SHORTAGE_ANDROID);
			vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON_STICK_LAW, CheckBuyCoin);
		}
	}
}
