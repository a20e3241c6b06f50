/*
 * Builds the parent help menu once help data arrives from the network. Entries are sorted by ID,
 * and a button is made only for entries with a label, which act as section headings. Pressing a
 * heading works out an ID range running from that heading to just before the next heading. It
 * stores that range in vhs_DataCommon.root.helpRange and switches to the child menu, which shows
 * the entries in that range. setHelpRange and GetNextButtonName both rely on the
 * _button_name_count list filled in OnGetHelpData, so the callback must finish before any heading
 * is pressed.
 */
using System.Collections.Generic;
using UnityEngine;

using System;

using staticdata;

/// <summary>
///  ヘルプメニュー(親)画面のスクリプト
/// </summary>
public class vhs_ScreenHelpMenuParent : vhs_ScreenBase {

    private const string _ITEM_LABEL = "Item_";                  // ボタン生成用のラベル
    private const int _DRAGGABLE_NUM = 4;                        // ドラックパネル時、この個数を超えるとボタンが移動
    private const int _ITEM_MAX = 1;                             // 項目移動の最大値

    // ヘルプデータ　※constは使えないので、きちんと初期化すること
    private vhshelp[] _data;

    // ソート用リスト
    private List<vhshelp> _list_data;

    // ボタンPrefab
    public GameObject _prefabButton;
    private GameObject[] _button;   // ボタンコントロールインスタンス

    // 通し番号数を格納する
    private int button_title_count;
    /// <summary>
    /// Holds the two-digit index strings of the labelled entries in sorted order; they match the
    /// button name suffixes.
    /// </summary>
    private List<string> _button_name_count;

    // ボタンの通し番号調整用
    private int button_count = -1;

    /// <summary>
    /// 画面初期化
    /// </summary>
    public override void CreateScreen() {
        // 外部からの通信
        vhs_Controller.root.networkController.GetHelpData(OnGetHelpData);
    }

    /// <summary>
    /// Web側からの通信結果
    /// </summary>
    /// <param name="result"></param>
    void OnGetHelpData(string result)
    {
        // If CheckNetworkError reports an error (it is given ReturnToSubMenu), only the base
        // screen is set up and no buttons are built.
        if (CheckNetworkError(result,ReturnToSubMenu)) {
            base.CreateScreen();
            return;
        }

        _data = DATAPOOL.root.sd_help;

        // IDで小さい方から並ぶようにソート
        _list_data = new List<vhshelp>();
        _list_data.AddRange(_data);
        _list_data.Sort(SortID);
        // ToArray gives a new sorted array, and the pool's own array keeps its order.
        _data = _list_data.ToArray();

        // ボタンの個数変数
        int now_num;

        _button_name_count = new List<string>();

        // メニューパネル取得
        GameObject menu_panel = transform.Find("Camera/Anchor/Panel_Menu").gameObject;

        // タイトルボタン
        now_num = _data.Length;
        // There is one slot per entry, and entries without a label leave their slot null.
        _button = new GameObject[now_num];
        for (int i = 0; i < now_num; ++i) {

            // Only labelled entries get a button; entries without a label are the contents shown
            // in the child menu.
            if (_data[i].label != null) {
                _button[i] = NGUITools.AddChild(menu_panel, _prefabButton);
                NGUITools.SetLayer(_button[i], menu_panel.layer);
                // Buttons are named by their index in the sorted array, such as "Item_03", and the
                // same suffix is added to _button_name_count.
                _button[i].name = _ITEM_LABEL + i.ToString("D2");           // GameObjectに名前を付加
                _button_name_count.Add(i.ToString("D2"));

                // ボタンコントロールにパラメータを設定
                UILabel label = _button[i].transform.Find("Label").gameObject.GetComponent<UILabel>();
                label.text = _data[i].label;
                // 動作関係
                VHS_Button_ID button = _button[i].gameObject.GetComponent<VHS_Button_ID>();
                button.id = _data[i].ID;

                button_count++;
            }
            // This counts every entry with a title, labelled or not; setHelpRange uses the count
            // as the end ID for the last heading.
            if (_data[i].title != null) {
                button_title_count++;
            }
        }

        // 整列（ドラックパネルの場合有効）
        menu_panel.GetComponent<UIGrid>().Reposition();
        // 表示項目が4個以下の場合、ドラックパネルを削除し固定のパネルにする
        if (now_num <= _DRAGGABLE_NUM) {
            // The count tested here covers all sorted entries, not only headings.
            Destroy(menu_panel.GetComponent<UIDraggablePanel>());
        }
        base.CreateScreen();
    }

    /// <summary>
    /// ヘルプ開始IDとヘルプ終了IDを求める
    /// </summary>
    /// <param name="btnname">ボタン名</param>
    private void setHelpRange(string btnname) {
        // ヘルプ選択ボタンから、ヘルプIDを取得する
        int range_id_start = transform.Find("Camera/Anchor/Panel_Menu/" + btnname).gameObject.GetComponent<VHS_Button_ID>().id;
        int range_id_end;
        // 押されたボタン名から名前を取り出し、 intへ変換する
        int range_btn_number = int.Parse(btnname.Replace(_ITEM_LABEL, string.Empty)); 
        Debug.Log("btname=" + btnname);
        Debug.Log("btname_countu=" + _button_name_count[_button_name_count.Count - 1]);


        // 最終行チェック
        if (btnname.Replace(_ITEM_LABEL, string.Empty) == _button_name_count[_button_name_count.Count - 1]) {
            // データの最終IDまで表示する
            range_id_end = button_title_count;

            // For the last heading the range runs up to button_title_count, so a start of 9 with
            // 12 titled entries gives 9..12.
            vhs_DataCommon.root.helpRange[0] = range_id_start;
            vhs_DataCommon.root.helpRange[1] = range_id_end;
        }
        // 最終行以外の場合
        else {
            // 次に押すボタンを取得
            int next_button_number = int.Parse(GetNextButtonName(btnname.Replace(_ITEM_LABEL, string.Empty)));
            // 次のヘルプ選択ボタンから、ヘルプIDを取得する
            range_id_end = transform.Find("Camera/Anchor/Panel_Menu/Item_" + next_button_number.ToString("D2")).gameObject.GetComponent<VHS_Button_ID>().id;
            vhs_DataCommon.root.helpRange[0] = range_id_start;
            // The end is one below the next heading's ID: with headings at IDs 1, 5 and 9,
            // pressing the one at ID 5 gives the range 5..8.
            vhs_DataCommon.root.helpRange[1] = range_id_end - 1;
        }
    }

    /// <summary>
    /// 次に押すボタン名を求める
    /// </summary>
    /// <param name="this_btn_num">ボタン名</param>
    /// <returns></returns>
    private String GetNextButtonName(string this_btn_num) {

        Debug.Log("_button_name_count=" + _button_name_count.Count);

        // 配列数
        int _button_name_count_num = _button_name_count.Count;

        // Finds the position of this index string and returns the string of the following heading;
        // if nothing matches, it falls back to the first heading.
        for (int i = 0; i < _button_name_count_num; i++) {
            if (_button_name_count[i] == this_btn_num) {
                if (_button_name_count[i + 1] != null) {
                    return _button_name_count[i + 1];
                }
                else {
                    return _button_name_count[i];
                }
            }
        }
        return _button_name_count[0];
    }

    /// <summary>
    ///  ソートキーIDを比較する
    /// </summary>
    /// <param name="x">X比較値</param>
    /// <param name="y">Y比較値</param>
    /// <returns></returns>
    private int SortID(vhshelp x, vhshelp y) {
        // Sorts in ascending ID order; List.Sort does not keep the relative order of entries with
        // equal IDs.
        if (x.ID > y.ID) {
            return 1;
        }
        else if (x.ID < y.ID) {
            return -1;
        }
        else {
            return 0;
        }
    }

    /// <summary>
    /// ボタンを押したときの処理
    /// </summary>
    /// <param name="btnname"></param>
    public void ButtonClicked(string btnname) {
        switch (btnname) {
                // 戻るボタン
            case "Button_Back":
                vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_SUBMENU);
                break;
            // ヘルプ項目
            default:
                // ボタン名からヘルプIDの範囲をセットする
                setHelpRange(btnname);

                // setHelpRange has just stored helpRange, which the child screen reads when it
                // builds its buttons.
                vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_HELP_MENU_CHILD);
                break;
        }
    }
}
