/*
 * Builds the child help menu: one button for each help entry whose ID lies inside the range that
 * the parent menu stored in vhs_DataCommon.root.helpRange. Pressing a button opens the help dialog
 * with that entry's body. Each button is named after its index in the help data, and ButtonClicked
 * reads that index back out of the name to find the body. CreateScreen must therefore run before
 * any button press, because it fills _data.
 */
using UnityEngine;

using System;

using staticdata;

/// <summary>
///  ヘルプメニュー(子)画面のスクリプト
/// </summary>
public class vhs_ScreenHelpMenuChild : vhs_ScreenBase {
    private vhs_Hyphenation _Hyphenation = new vhs_Hyphenation();       // ハイフネーション用クラス
    private const string _ITEM_LABEL = "Item_";                  // ボタン生成用のラベル
    private const int _DRAGGABLE_NUM = 4;                        // ドラックパネル時、この個数を超えるとボタンが移動
    private const int _ITEM_MAX = 1;                             // 項目移動の最大値
    private const int _LINE_LENGTH = 23;                         // １行の文字数

    // ヘルプデータ　※constは使えないので、きちんと初期化すること
    private vhshelp[] _data;

    // ボタンPrefab
    public GameObject _prefabButton;
    private GameObject[] _button;   // ボタンコントロールインスタンス

    /// <summary>
    /// 画面初期化
    /// </summary>
    public override void CreateScreen() {

        // _data keeps the pool's stored order, and the indices written into the button names below
        // refer to this order.
        _data = DATAPOOL.root.sd_help;

        // メニューパネル取得
        GameObject menu_panel = transform.Find("Camera/Anchor/Panel_Menu").gameObject;

        // タイトルボタン
        int now_num = _data.Length;
        // The array is sized for every entry, so slots for entries outside the range stay null.
        _button = new GameObject[now_num];

        // 本文前にタイトルを表示する
        for (int i = 0; i < now_num; ++i) {
            // 選択したもののみ表示する
            if (vhs_DataCommon.root.helpRange[0] <= _data[i].ID && vhs_DataCommon.root.helpRange[1] >= _data[i].ID) {
                _button[i] = NGUITools.AddChild(menu_panel, _prefabButton);
                NGUITools.SetLayer(_button[i], menu_panel.layer);
                // The index is written as two digits, so entry 7 becomes "Item_07", and
                // ButtonClicked parses this back.
                _button[i].name = _ITEM_LABEL + i.ToString("D2");           // GameObjectに名前を付加
                // ボタンコントロールにパラメータを設定
                UILabel label = _button[i].transform.Find("Label").gameObject.GetComponent<UILabel>();
                label.text = _data[i].title;

                VHS_Button_ID button = _button[i].gameObject.GetComponent<VHS_Button_ID>();
                button.id = _data[i].ID;
            }
        }
        // 表示項目が4個以下の場合、ドラックパネルを削除し固定のパネルにする
        if (now_num <= _DRAGGABLE_NUM) {
            // The count tested here covers every help entry, not just the ones shown in range.
            Destroy(menu_panel.GetComponent<UIDraggablePanel>());
        }
        base.CreateScreen();
    }


     /// <summary>
     /// ボタンを押したときの処理
     /// </summary>
     /// <param name="btnname"></param>
    public void ButtonClicked(string btnname) {
        switch (btnname) {
                // 戻るボタン
            case "Button_Back":
                vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_HELP_MENU_PARENT);
                break;
            // ヘルプタイトル
            default:
                // The title is read back from the pressed button's label rather than from _data.
                string help_title_name = transform.Find("Camera/Anchor/Panel_Menu/" + btnname + "/Label").gameObject.GetComponent<UILabel>().text;
                vhs_DataCommon.root.helpTitle = help_title_name;
                // Stripping the prefix and parsing the rest turns "Item_07" into 7, the index into
                // _data used to fetch the body.
                int num = System.Convert.ToInt32(btnname.Replace(_ITEM_LABEL, string.Empty));       // 見つけた文字を空文字に置き換え、intへ変換

                // 改行を除外
                string help_contents = _data[num].body.Replace("\\n", string.Empty);

                // プレースホルダーをテーブルに押し込む
                vhs_DataDialogCommon.ReplaceTable[] table = { new vhs_DataDialogCommon.ReplaceTable("$HELP_TEXT$", help_contents) };

                // 文字列を設定し、表示を指示する
                vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.DIALOG_HELP, table);
                // SetCommonParam must run first so that the dialog's $HELP_TEXT$ placeholder is
                // replaced by the body, which has had its literal backslash-n sequences removed.
                vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_HELP, null);
            break;
        }
    }
}
