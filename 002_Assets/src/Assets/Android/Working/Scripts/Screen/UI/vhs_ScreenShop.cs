/*
 * Runs the shop screen: it asks the network for shop data, then builds one button per shop entry,
 * fills each button, and turns clicks into chained purchase dialogs. OnNetworkResult drops null
 * entries and IDs of 0 or above 100, sorts the rest by sort, places a button for each, then calls
 * UpdateItems. ButtonClicked reads the shop ID back from the button name and stores _selectShop
 * and _selectItem_list. The slot or normal flow then reads those fields through dialog callbacks:
 * purchase-count check, confirm dialog, then limit and balance checks. It ends in Payment or a
 * coin-shortage dialog that opens the bank UI.
 */
using UnityEngine;
using System.Collections.Generic;

public class vhs_ScreenShop : vhs_ScreenBase
{
    /// <summary>
    /// Prefix of every generated button name; ButtonClicked strips it to recover the shop ID, e.g.
    /// "Item_12" gives 12.
    /// </summary>
    const string _ITEM_LABEL = "Item_";
    const string _ITEM_PASS = "Camera/Anchor/Panel_Menu";
    /// <summary>
    /// Dragging stays enabled only when more than this many buttons are created.
    /// </summary>
    const int _DRAGGABLE_NUM = 3;
    /// <summary>
    /// Value of item_type[0] that routes a purchase to the slot flow (SelectSlotItem) instead of
    /// SelectItem.
    /// </summary>
    const int _ITEM_TYPE_SLOT = 2;
    /// <summary>
    /// Shop IDs above this are left out when the buttons are built.
    /// </summary>
    const int _ITEM_TYPE_GACHA = 100;
    /// <summary>
    /// Vertical step between buttons: button i sits at y = i * -164, so the third button (i = 2) is
    /// at -328.
    /// </summary>
    const float _BUTTON_BETWEEN = -164f;

    /// <summary>
    /// Template instantiated once per listed shop entry under _parent.
    /// </summary>
    public GameObject _prefabButton;

    /// <summary>
    /// Index-aligned with _shop_list: _button[i] displays _shop_list[i], and UpdateItems relies on
    /// that pairing.
    /// </summary>
    GameObject[] _button;

    /// <summary>
    /// Number of buttons created, compared with _DRAGGABLE_NUM to decide whether scrolling stays.
    /// </summary>
    int _view_items;
    /// <summary>
    /// Shop ID parsed from the clicked button's name.
    /// </summary>
    int _selectindex;

    GameObject _parent;
    /// <summary>
    /// Static so the static OnUpdateMobaCoin can write to it; OnNetworkResult assigns it before any
    /// balance callback is requested.
    /// </summary>
    static vhs_Number _coin;

    List<staticdata.shop> _shop_list;
    /// <summary>
    /// Set in ButtonClicked and read later by SelectItem, SelectSlotItem and the Check methods
    /// through dialog callbacks, so a click must come before those run.
    /// </summary>
    staticdata.shop _selectShop;
    /// <summary>
    /// One item record per itemID of _selectShop, in the same order.
    /// </summary>
    List<staticdata.item> _selectItem_list;

    public vhs_ScreenShop()
    {
    }

    public override void CreateScreen()
    {
        // The screen is built only once the response reaches OnNetworkResult.
        vhs_Controller.root.networkController.GetShopData(OnNetworkResult);
    }

	private void OnNetworkResult(string result)
	{
		// On an error, ReturnToSubMenu is handed to the error handling; base.CreateScreen still
		// runs, but no buttons are built.
		if (CheckNetworkError(result, ReturnToSubMenu)) {
			base.CreateScreen();
			return;
		}

        // The closed-beta button is hidden; its case in ButtonClicked does nothing anyway.
        transform.Find("Camera/Anchor_Top/Panel/Button_ClosedBeta").gameObject.SetActive(false);

        // コイン
        _coin = transform.Find("Camera/Anchor_Top/Panel/Numbers_Point").GetComponent<vhs_Number>();

        // Mobageコインを取得
        vhs_Mobage.root.UpdateBalance(OnUpdateMobaCoin);

        // ショップデータを取得
        staticdata.shop[] shop = vhs_DataPool.root.GetShop();
        List<staticdata.shop> shop_list = new List<staticdata.shop>();
        // Keeps only entries with ID 1 to 100 inclusive; null slots in the array are skipped.
        for (int i = 0; i < shop.Length; ++i)
        {
            // id = 0 と100超はガチャショップなので除外
            if (shop[i] == null || shop[i].ID == 0 || shop[i].ID > _ITEM_TYPE_GACHA)
            {
                continue;
            }

            shop_list.Add(shop[i]);
        }

        // sort順にソート
        shop_list.Sort((staticdata.shop a, staticdata.shop b) => { return a.sort - b.sort; });
        // shop_list is already ascending by sort (a.sort - b.sort); copying it in order keeps
        // _shop_list and _button on the same indices.
        _shop_list = new List<staticdata.shop>();

        _view_items = 0;

        // ボタンをショップデータより作成
        _parent = transform.Find(_ITEM_PASS).gameObject;

        // Sized to the filtered count, so each index matches _shop_list.
        _button = new GameObject[shop_list.Count];
        for (int i = 0; i < shop_list.Count; ++i)
        {

            _shop_list.Add(shop_list[i]);
            _button[i] = NGUITools.AddChild(_parent, _prefabButton);
            // The name encodes the shop ID: ButtonClicked parses it, and UpdateItems finds the
            // button's Image child through this name.
            _button[i].name = _ITEM_LABEL + shop_list[i].ID.ToString();

            // 表示位置を計算
            _button[i].transform.localPosition = new Vector3(0, i * _BUTTON_BETWEEN, 0);

            // コインアイコンを設定
            UITexture img2 = _button[i].transform.Find("icon_coin").GetComponent<UITexture>();
            img2.mainTexture = Resources.Load("icon_coin/icon_moba_coin_line") as Texture2D;

            // 表示数をカウント
            _view_items++;
        }

        // With 3 or fewer buttons the UIDraggablePanel is destroyed so the list cannot be dragged;
        // with 4 or more it stays.
        if (_view_items <= _DRAGGABLE_NUM)
        {
            //ボタン数が3以下ならスクロール削除
            Destroy(_parent.GetComponent<UIDraggablePanel>());
        }

        // 一斉更新
        UpdateItems();
        // Called only after every button exists and has been filled.
        base.CreateScreen();
    }

    /// <summary>
    /// アイテム情報を各項目に表示
    /// </summary>
    void UpdateItems()
    {
        // コインを表示
        transform.Find("Camera/Anchor_Top/Panel/Numbers_Point").GetComponent<vhs_Number>().UpdateNumber(vhs_TextFunction.AddComma(vhs_Mobage.root.GetBalance()), vhs_Number.NumberColor.BASECOLOR);

        // コインアイコンを変更
        UITexture img3 = transform.Find("Camera/Anchor_Top/Panel/icon").GetComponent<UITexture>();
        // Sets the top coin icon beside the balance shown just above it.
        img3.mainTexture = Resources.Load("icon_coin/icon_moba_coin_line") as Texture2D;

        // Walks _shop_list indices and uses the same index into _button, so both must hold the
        // same count.
        for (int i = 0; i < _shop_list.Count; ++i)
        {
            // ラベルの名前を更新
            UILabel LabelN = _button[i].transform.Find("Label_Name").GetComponent<UILabel>();
            LabelN.text = _shop_list[i].goods_name;

            // 背景テクスチャを差し替え
            UITexture img = transform.Find("Camera/Anchor/Panel_Menu/" + _button[i].name + "/Image").GetComponent<UITexture>();

            // AssetBundleよりテクスチャを取得
            string background_name = "icon_item_" + _shop_list[i].gra_id.ToString();
            // The texture comes from whichever downloaded AssetBundle contains
            // "icon_item_<gra_id>"; if none holds it, the prefab's texture is left as is.
            AssetBundle ab = VGDownloader.DownloadManager.FindContainsAsset(background_name);
            if (ab != null)
            {
                img.mainTexture = ab.Load(background_name, typeof(Texture2D)) as Texture2D;
            }

            // 値段
            int gold = _shop_list[i].buyprice_money;
            // The price is shown with comma grouping through AddComma.
            _button[i].transform.Find("Numbers_Price").GetComponent<vhs_Number>().UpdateNumber(vhs_TextFunction.AddComma(gold), vhs_Number.NumberColor.BASECOLOR);

            //限定商品か
            UILabel LabelL = _button[i].transform.Find("Label_Limited").GetComponent<UILabel>();
            // Cleared first, so an entry with a null term_flag shows an empty label instead of a
            // reused value.
            LabelL.text = string.Empty;
            if (_shop_list[i].term_flag != null)
            {
                LabelL.text = _shop_list[i].term_flag;
            }

            //回数制限があるならshopBuyCountを表示
            if (_shop_list[i].limit_count != -1)
            {
                // A limit_count of -1 hides the LimitedCount block; any other value shows how many
                // times this shop ID has been bought.
                vhs_Number num = _button[i].transform.Find("LimitedCount/Numbers").GetComponent<vhs_Number>();
                string count = vhs_DataPool.root.GetShopBuyCount(_shop_list[i].ID).ToString();
                num.UpdateNumber(count, vhs_Number.NumberColor.BASECOLOR);
            }
            else
            {
                _button[i].transform.Find("LimitedCount").gameObject.SetActive(false);
            }

            //スロット
            if (_shop_list[i].item_type[0] == _ITEM_TYPE_SLOT)
            {
                // Slot entries hide both count sprites and move Numbers_Num to (250, -18, -1) to
                // show the slots currently held.
                _button[i].transform.Find("Sprite_shop_number").gameObject.SetActive(false);
                _button[i].transform.Find("Sprite_shop_possession").gameObject.SetActive(false);
                _button[i].transform.Find("Numbers_Num").gameObject.transform.localPosition = new Vector3(250, -18, -1);

                //現在のスロット保有数
                staticdata.item sditem = vhs_DataPool.root.GetSDItemID(_shop_list[i].itemID[0]);
                // Only the first itemID is used; its category gives the current slot number.
                int slotnum = vhs_DataPool.root.GetNumLimitNow(sditem.category);
                _button[i].transform.Find("Numbers_Num").GetComponent<vhs_Number>().UpdateNumber(slotnum.ToString(), vhs_Number.NumberColor.BASECOLOR);
            }
            else
            {
                //スロットでないのなら数量を表示
                _button[i].transform.Find("Sprite_shop_warehouse").gameObject.SetActive(false);
                // Non-slot entries show the owned amount of the first item only.
                int num = vhs_DataPool.root.GetItemNumFromID(_shop_list[i].itemID[0]);
                _button[i].transform.Find("Numbers_Num").GetComponent<vhs_Number>().UpdateNumber(vhs_TextFunction.AddComma( num), vhs_Number.NumberColor.BASECOLOR);

                //アイテムが複数ある場合は数量を非表示
                if (_shop_list[i].itemID.Length != 1)
                {
                    // Bundles with more than one itemID hide the count and its sprites entirely,
                    // since one number cannot describe several items.
                    _button[i].transform.Find("Sprite_shop_number").gameObject.SetActive(false);
                    _button[i].transform.Find("Sprite_shop_possession").gameObject.SetActive(false);
                    _button[i].transform.Find("Numbers_Num").gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// ボタンイベント
    /// </summary>
    /// <param name="btnname">Push button name.</param>
    public void ButtonClicked(string btnname)
    {
        // Fixed names are handled first; every other name is treated as an item button.
        switch (btnname)
        {
            // 戻る
            case "Button_Back":
                vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_SUBMENU);
                break;
			
			case "Button_Law":
				// Opens the legal document; no dialog state changes.
				vhs_Mobage.root.OpenLegalDocument();
                break;

            case "Button_ClosedBeta":
                // No action for this button.
                break;

            default:
                // Takes the text after "Item_" as an int, e.g. "Item_7" gives 7; a name without a
                // numeric suffix makes int.Parse throw.
                _selectindex = int.Parse(btnname.Substring(_ITEM_LABEL.Length));

                // 選択した商品データを取得
                _selectShop = vhs_DataPool.root.GetShopItemDataFromID(_selectindex);

                //itemリスト作成
                _selectItem_list = new List<staticdata.item>();
                for (int i = 0; i < _selectShop.itemID.Length; ++i)
                {
                    // _selectItem_list[i] pairs with itemID[i], and CheckBuyItem also pairs it
                    // with item_count[i].
                    _selectItem_list.Add(vhs_DataPool.root.GetSDItemID(_selectShop.itemID[i]));
                }

                // 商品はslotか
                if (_selectShop.item_type[0] == _ITEM_TYPE_SLOT)
                {
                    // Only item_type[0] decides between the slot and normal flow.
                    SelectSlotItem();
                }
                else
                {
                    // 商品について問い合わせ
                    SelectItem();
                }
                break;
        }
    }

    /// <summary>
    /// 購入コイン確認
    /// </summary>
    /// <param name="btnname">Push button name.</param>
    void CheckBuyCoin(string btnname)
    {
        // Handles the coin-shortage dialog; other button names are ignored.
        switch (btnname)
        {
            case "Button_Ok":
                // 課金ストアを呼び、コインを購入
                vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON_STICK_LAW);
                // The dialog is released first, then the bank UI opens with OnUpdateMobaCoin as
                // callback so the top balance refreshes with its result.
                vhs_Mobage.root.OpenBankUI(OnUpdateMobaCoin);
                break;
            case "Button_Cancel":
                vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON_STICK_LAW);
                break;
        }
    }

    /// <summary>
    /// 金額情報を更新
    /// </summary>
    public static void OnUpdateMobaCoin(string result)
    {
        // Writes the result string straight into the coin display; _coin must already be assigned
        // by OnNetworkResult.
        _coin.UpdateNumber(result, vhs_Number.NumberColor.BASECOLOR);
    }

    /// <summary>
    /// アイテム購入について問い合わせ
    /// </summary>
    void SelectItem()
    {
        // 購入回数がオーバーしているかチェック
        if (vhs_DataPool.root.CheckShopBuyCountOver(_selectShop.ID))
        {
            // 購入上限エラー
            vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.SHOP_BUY_COUNT_OVER, null);
            // The purchase-count error dialog only closes through NotBuyItem, so no purchase
            // follows.
            vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON_STICK_LAW, NotBuyItem);
            return;
        }

        // ダイアログ問い合わせ
        vhs_DataDialogCommon.ReplaceTable[] table = 
        {
            new vhs_DataDialogCommon.ReplaceTable("$ITEM_NAME$", _selectShop.goods_name),
            new vhs_DataDialogCommon.ReplaceTable("$ITEM_PRICE$", _selectShop.buyprice_money.ToString()),
            new vhs_DataDialogCommon.ReplaceTable("$ITEM_TEXT$", _selectShop.text),
        };
        // The table fills the placeholders in the confirm text, and OnBuyItem receives the answer.
        vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.SHOP_ITEM_CHECK_BUY_ANDROID, table);
        vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON_STICK_LAW, OnBuyItem);
    }


    /// <summary>
    /// アイテム購入しないイベント
    /// </summary>
    /// <param name="btnname">Push button name.</param>
    public void NotBuyItem(string btnname)
    {
        switch (btnname)
        {
            // Only Button_Ok is handled; it closes the dialog.
            case "Button_Ok":
                // ダイアログを戻す
                vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON_STICK_LAW);
                break;
        }
    }

    /// <summary>
    /// アイテム購入確認
    /// </summary>
    /// <param name="btnname">ボタン名称</param>
    public void OnBuyItem(string btnname)
    {
        switch (btnname)
        {
            case "Button_Ok":
                // OK moves on to the limit and balance checks; Cancel just closes the dialog.
                CheckBuyItem();
                break;
            case "Button_Cancel":
                vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON_STICK_LAW);
                break;
        }
    }

    /// <summary>
    /// アイテム購入確認
    /// </summary>
    void CheckBuyItem()
    {
        // アイテムカテゴリ上限値オーバーしているかチェック
        for (int i = 0; i < _selectItem_list.Count; ++i)
        {
            // Checks whether adding item_count[i] of each item would exceed its category limit;
            // the first overflow swaps the confirm dialog for an error and returns before the
            // balance is checked.
            bool isOver = vhs_DataPool.root.CheckLimitOverAddItemNum(_selectItem_list[i].ID, _selectShop.item_count[i]);
            if (isOver)
            {
                // 上限値以上エラー
                vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON_STICK_LAW);
                vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.SHOP_ITEM_LIMIT_OVER, null);
                vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON_STICK_LAW, NotBuyItem);
                return;
            }
        }
        // コインが足りているかチェック
        if (vhs_Mobage.root.GetBalance() >= _selectShop.buyprice_money)
        {
            // 購入リクエスト
            vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON_STICK_LAW);
            // Reached when the balance is at least the price, so an exact balance still buys;
            // SetNetworkMask(true) is called before Payment, which is given a null callback.
            vhs_Controller.root.networkController.SetNetworkMask(true);
            vhs_Mobage.root.Payment(_selectShop.ID, null);
        }
        else
        {
            // コイン不足確認に移行
            vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.REALMONEY_SHORTAGE_ANDROID, null);
            // Short balance opens the shortage dialog; CheckBuyCoin decides whether the bank UI
            // opens.
            vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON_STICK_LAW, CheckBuyCoin);
        }
    }

    /// <summary>
    /// スロット購入について問い合わせ
    /// </summary>
    void SelectSlotItem()
    {
        // 購入上限をオーバーしているかチェック
        if (vhs_DataPool.root.CheckShopBuyCountOver(_selectShop.ID))
        {
            // 購入上限エラー
            vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.SHOP_BUY_COUNT_OVER, null);
            vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON_STICK_LAW, NotBuyItem);
            return;
        }

        // Example with a limit of 5 and point 2: now 5 gives the limit error; now 3 gives next 5
        // (5 >= 5), so the capped dialog shows 3 to 5; now 2 gives next 4 and the normal dialog
        // shows 2 to 4.
        int now_num = vhs_DataPool.root.GetNumLimitNow(_selectItem_list[0].category);
        int next_num = now_num + _selectItem_list[0].point;
        int limit_num = vhs_DataPool.root.GetNumLimitMax(_selectItem_list[0].category);

        // ダイアログ問い合わせ
        if (now_num == limit_num)
        {
            // 所持上限に達している
            vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.SHOP_ITEM_LIMIT_OVER, null);
            vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON_STICK_LAW, NotBuyItem);
        }
        else if(next_num >= limit_num)
        {
            // Capped case: the after value shown is limit_num rather than now_num + point, and the
            // price goes into $COIN_NUM$.
            vhs_DataDialogCommon.ReplaceTable[] table = 
            {
                new vhs_DataDialogCommon.ReplaceTable("$COIN_NUM$", _selectShop.buyprice_money.ToString()),
                new vhs_DataDialogCommon.ReplaceTable("$BEFORE_NUM$", now_num.ToString()),
                new vhs_DataDialogCommon.ReplaceTable("$AFTER_NUM$", limit_num.ToString()),
            };
            // Before and after counts are stored in vhs_DataShop.root as well as passed to the
            // dialog text.
            vhs_DataShop.root.before = now_num;
            vhs_DataShop.root.after = limit_num;
            vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.SHOP_ITEM_LIMIT_CONFIRM_ANDROID, table);
            vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON_STICK_LAW, OnBuySlotItem);
        }
        else
        {
            // Normal case: the after value is now_num + point.
            vhs_DataDialogCommon.ReplaceTable[] table = 
            {
                new vhs_DataDialogCommon.ReplaceTable("$ITEM_PRICE$", _selectShop.buyprice_money.ToString()),
                new vhs_DataDialogCommon.ReplaceTable("$BEFORE_NUM$", now_num.ToString()),
                new vhs_DataDialogCommon.ReplaceTable("$AFTER_NUM$", next_num.ToString()),
            };
            vhs_DataShop.root.before = now_num;
            vhs_DataShop.root.after = next_num;
            vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.SHOP_SLOT_CHECK_BUY_ANDROID, table);
            vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON_STICK_LAW, OnBuySlotItem);
        }
    }

    /// <summary>
    /// スロットアイテム購入確認
    /// </summary>
    /// <param name="btnname">ボタン名称</param>
    public void OnBuySlotItem(string btnname)
    {
        switch (btnname)
        {
            case "Button_Ok":
                // OK leads to the balance check; Cancel closes the dialog.
                CheckBuySlotItem();
                break;
            case "Button_Cancel":
                vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON_STICK_LAW);
                break;
        }
    }

    /// <summary>
    /// スロットアイテム購入確認
    /// </summary>
    void CheckBuySlotItem()
    {
        // コインが足りているかチェック
        if (vhs_Mobage.root.GetBalance() >= _selectShop.buyprice_money)
        {
            // 購入リクエスト
            vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON_STICK_LAW);
            // The slot path skips CheckBuyItem's per-item category check; SelectSlotItem already
            // compared against the slot limit before this runs.
            vhs_Controller.root.networkController.SetNetworkMask(true);
            vhs_Mobage.root.Payment(_selectShop.ID, null);
        }
        else
        {
            // コイン不足確認に移行
            vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.REALMONEY_SHORTAGE_ANDROID, null);
            vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON_STICK_LAW, CheckBuyCoin);
        }
    }
}
