/*
 * Shown when the player lacks AP, it offers three ways to recover: using an owned AP item, opening
 * the shop, or sharing a message on a social network once per day. CreateScreen chooses which
 * sections appear from the share timestamp, the current time and the held counts of three AP
 * items, builds one button per owned item, then calls the base with no listener. Item buttons go
 * through a common confirmation dialog to UseItem and then OnUseItem. Any unrecognised button name
 * is treated as an SNS choice, sent to the server, and posted in OnNetworkResult.
 */
using System;
using LitJson;
using UnityEngine;
using static VGDownloader;

public class vhs_DialogApShortage : vhs_DialogBase {
    private const int _SHOP_AP_ID = 1;
    /// <summary>
    /// Item whose point value is shown as the AP gained by sharing.
    /// </summary>
    private const int _ITEM_AP_SNS_ID = 100;
    /// <summary>
    /// The three items are checked in the order L, M, S, and that order fixes their slot order.
    /// </summary>
    private const int _ITEM_AP_L_ID = 2;
    private const int _ITEM_AP_M_ID = 3;
    private const int _ITEM_AP_S_ID = 5;
    /// <summary>
    /// Capacity of _item, one entry for each AP item kind checked.
    /// </summary>
    private const int _ITEM_AP_NUM = 3;

    private const long _SECONDS_ONE_DAY = 86400;    // 60 second * 60 minute * 24 hours(=1 day)
    private const long _SECONDS_RESET_TIME = 14400; // 60 second * 60 minute * 4 hours(=from 4:00am)

    /// <summary>
    /// Every shared message starts with this prefix, and the user's invite code is appended after
    /// it.
    /// </summary>
    private const string _DUMMY_MESSAGE = "『JKヴァンパイア』Mobageに新登場！学園にやってきた美少女を自分好みに育てよう。招待コードを入力して始めると、限定レアアイテムプレゼント！招待コード：";
    private const string _DUMMY_URL = "http://www.mbga.jp/";
    private const string _URL_FACEBOOK = "http://on.mbga.jp/1qDWmKq";
    private const string _URL_TWITTER = "http://on.mbga.jp/1rVLhqz";
    private const string _URL_LINE = "http://on.mbga.jp/1lURpgp";
    private const string _DUMMY_TITLE = "『JKヴァンパイア 運命のフェスタ』より";

    /// <summary>
    /// Slot parents are found by appending Slot_01, Slot_02 and so on to this path.
    /// </summary>
    private const string _ITEM_PASS = "Anchor/ApShortage/Item_Use/Panel_Item/";
    /// <summary>
    /// Prefix of generated item button names; ButtonClicked detects it and parses the item id that
    /// follows.
    /// </summary>
    private const string _ITEM_LABEL = "Item_";

    /// <summary>
    /// Instantiated once for each owned AP item.
    /// </summary>
    public GameObject _prefabItem;

    /// <summary>
    /// AP before the item use, compared with the AP afterwards in OnUseItem.
    /// </summary>
    private int _lastap;
    /// <summary>
    /// Name of the SNS button pressed, kept until the server reply arrives.
    /// </summary>
    private string _sendSNSType;
    /// <summary>
    /// Number of owned AP items, which is also the next free index in _item while it is filled.
    /// </summary>
    private int _viewItem;
    private staticdata.item[] _item;
    private GameObject[] _button;
    /// <summary>
    /// Id parsed from the clicked item button, used once the confirmation returns.
    /// </summary>
    private int _useItemID;

    public override void CreateScreen( Action<string> listener = null ){
        long sns_stamp = DATAPOOL.root.userdata.sns_stamp;   // 共有タイムスタンプ
        long curr_stamp = vhs_DataPool.root.GetCurrentTime();// 現在時間
        // Both stamps are shifted back 14400 s and integer-divided by 86400, so they compare equal
        // only within the same shifted day; e.g. stamp 100000 gives 85600/86400 = 0, but 104000
        // gives 89600/86400 = 1.
        long day_sns = ( sns_stamp - _SECONDS_RESET_TIME ) / _SECONDS_ONE_DAY;  // 共有タイムスタンプの修正日
        long day_curr = ( curr_stamp - _SECONDS_RESET_TIME ) / _SECONDS_ONE_DAY;// 現在時間の修正日

        // The share section is hidden when CheckApple is true or a share already happened in the
        // current day; otherwise its label shows the point value of item 100.
        if( vhs_DataPool.root.CheckApple() || day_curr == day_sns ){
            transform.Find("Anchor/SendMessageSNS").gameObject.SetActive(false);
        }else{
            transform.Find("Anchor/SendMessageSNS/Panel_Label/Label_Message").GetComponent<UILabel>
            ().text = "みんなに知らせてＡＰ(" + vhs_DataPool.root.GetSDItemID(_ITEM_AP_SNS_ID).point.ToString() + ")回復！";
        }

        // Owned items are packed at the front of _item; e.g. owning only M and S gives _item[0] =
        // M, _item[1] = S and _viewItem = 2.
        _viewItem = 0;
        _item = new staticdata.item[_ITEM_AP_NUM];
        if( vhs_DataPool.root.GetItemNumFromID( _ITEM_AP_L_ID ) > 0 ){
            _item[_viewItem] = vhs_DataPool.root.GetSDItemID(_ITEM_AP_L_ID);
            _viewItem++;
        }
        if( vhs_DataPool.root.GetItemNumFromID( _ITEM_AP_M_ID ) > 0 ){
            _item[_viewItem] = vhs_DataPool.root.GetSDItemID(_ITEM_AP_M_ID);
            _viewItem++;
        }
        if( vhs_DataPool.root.GetItemNumFromID( _ITEM_AP_S_ID ) > 0 ){
            _item[_viewItem] = vhs_DataPool.root.GetSDItemID(_ITEM_AP_S_ID);
            _viewItem++;
        }
        
        // With at least one item, the buy and Law sections are hidden; with none, the use section
        // is hidden and the window enlarged.
        if( _viewItem > 0 ){
            transform.Find("Anchor/ApShortage/Item_Buy").gameObject.SetActive(false);
            _button = new GameObject[_viewItem];
            for( int i = 0; i < _viewItem; i++ ){
                // Slot names are 1-based and two-digit, so i = 0 finds Slot_01.
                GameObject parent = transform.Find(_ITEM_PASS + "Slot_" + (i+1).ToString("D2")).gameObject;
                _button[i] = NGUITools.AddChild(parent, _prefabItem);
                // Renaming the child to Item_<ID> lets ButtonClicked identify the item; e.g. ID 3
                // gives "Item_3".
                _button[i].transform.Find("Button_Use").gameObject.name = _ITEM_LABEL + _item[i].ID;
                // The icon is null when no asset bundle contains it.
                _button[i].transform.Find("Image").GetComponent<UITexture>().mainTexture = GetImageFromAssetBundle("icon_item_"+_item[i].itemicon);
                string num = vhs_DataPool.root.GetItemNumFromID( _item[i].ID ).ToString();
                _button[i].transform.Find("Numbers").GetComponent<vhs_Number>().UpdateNumber(num, vhs_Number.NumberColor.BASECOLOR);
            }
            // One item sits at x 0 and two items at -120 and 120; with three, the slot positions
            // from the scene are kept.
            if( _viewItem == 1 ){
                transform.Find("Anchor/ApShortage/Item_Use/Panel_Item/Slot_01").gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            }else if( _viewItem == 2 ){
                transform.Find("Anchor/ApShortage/Item_Use/Panel_Item/Slot_01").gameObject.transform.localPosition = new Vector3(-120.0f, 0.0f, 0.0f);
                transform.Find("Anchor/ApShortage/Item_Use/Panel_Item/Slot_02").gameObject.transform.localPosition = new Vector3(120.0f, 0.0f, 0.0f);
            }
            transform.Find("Anchor/ApShortage/Law").gameObject.SetActive(false);
        }else{
            transform.Find("Anchor/ApShortage/Item_Use").gameObject.SetActive(false);
            GameObject messagewindow = transform.Find("Anchor/ApShortage/Panel_Window/Bg").gameObject;
            // With no item section, the window background is rescaled to 640 by 400.
            messagewindow.transform.localScale = new Vector3( 640.0f, 400.0f, 1.0f );
            transform.Find("Anchor/ApShortage/Law/Button_ClosedBeta").gameObject.SetActive(false);
        }

        base.CreateScreen( null );
    }

    protected override void ButtonClicked( string btnname ){
        if( btnname.IndexOf(_ITEM_LABEL) != -1 ){
            // アイテムを使う
            _useItemID = Int32.Parse( btnname.Substring( _ITEM_LABEL.Length ) );
            string title = vhs_DataPool.root.GetSDItemID(_useItemID).item_name;
            string text = vhs_DataPool.root.GetSDItemID(_useItemID).item_text;
            vhs_DataDialogCommon.ReplaceTable[] replace = {
                new vhs_DataDialogCommon.ReplaceTable("$ITEM_NAME$", title),
                new vhs_DataDialogCommon.ReplaceTable("$ITEM_TEXT$", text),
            };
            vhs_DataDialogCommon.SetCommonParam( vhs_DataDialogCommon.COMMON_ID.ITEM_CHECK_USE_AND_TEXT, replace );
            // The confirmation dialog's result is routed to UseItem.
            vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON, UseItem );
            return;
        }
        switch( btnname ){
        case "Button_Cancel":
            vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_AP_SHORTAGE);
            break;
        case "Button_Decide":
            // The shop opens with category 1, and when it closes OnDialogShopClosed reopens this
            // dialog.
            vhs_DataShop.root.dialogshopcategory = 1;
            vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_SHOP, OnDialogShopClosed);
            break;
        case "Button_Law":
            vhs_Mobage.root.OpenLegalDocument();
            break;
        case "Button_ClosedBeta":
            break;
        default:
            // SNS共有
            _sendSNSType = btnname;
            vhs_Controller.root.networkController.SendMessageApRecovery(OnNetworkResult);
            break;
        }
    }

    private void OnDialogShopClosed( string buttonname){
        vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_AP_SHORTAGE, null);
    }

    private void UseItem( string btnname ){
        switch( btnname ){
        case "Button_Ok":
            vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON );
            // AP is recorded before the request, and auto update is stopped here and restarted in
            // OnUseItem.
            _lastap = vhs_DataPool.root.GetApNow();
            vhs_Controller.root.mainStatus.StopAutoUpdate();
            vhs_Controller.root.networkController.UseItem(_useItemID, OnUseItem);
            break;
        case "Button_Cancel":
            vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON );
            break;
        }
    }

    private void OnUseItem( string result ){
        int currap = vhs_DataPool.root.GetApNow();
        // The gain is clamped at zero; e.g. 10 before and 40 after gives 30, while a drop gives 0.
        int ap = currap - _lastap;
        if(ap < 0){
            ap = 0;
        }
        vhs_Controller.root.mainStatus.UpdateAp( ap );
        vhs_Controller.root.mainStatus.StartAutoUpdate(2.0f);
        vhs_LocalNotification.SendLocalNotificationApRecovery();
        vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_AP_SHORTAGE);
    }

    private void OnNetworkResult( string result ){
        // Any other result leaves the dialog open and posts nothing.
        if( result != "rc_normal" ){
            return;
        }

        vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_AP_SHORTAGE);

        // A type that matches no case posts nothing, though the dialog is already released.
        switch( _sendSNSType ){
        case "Button_Facebook":
            vhs_Sns.root.SendFacebookMessage( _DUMMY_MESSAGE + DATAPOOL.root.userdata.invite_code.ToString(), _DUMMY_TITLE, _URL_FACEBOOK );
            break;
        case "Button_LINE":
            vhs_Sns.root.SendLineMessage( _DUMMY_MESSAGE + DATAPOOL.root.userdata.invite_code.ToString(), _URL_LINE );
            break;
        case "Button_Twitter":
            vhs_Sns.root.SendTwitterMessage( _DUMMY_MESSAGE + DATAPOOL.root.userdata.invite_code.ToString(), _URL_TWITTER );
            break;
        }
    }

    /// <summary>
    /// Returns null when no bundle holds the name; otherwise the asset is loaded as a Texture2D.
    /// </summary>
    private Texture2D GetImageFromAssetBundle( string name ){
        AssetBundle bundle = DownloadManager.FindContainsAsset(name);
        if( bundle != null ){
            return (Texture2D)bundle.Load(name, typeof(Texture2D));
        }else{
            return null;
        }
    }
}
