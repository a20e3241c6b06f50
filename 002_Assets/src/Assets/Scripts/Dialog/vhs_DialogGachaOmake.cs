/*
 * Builds the gacha bonus dialog. CreateScreen looks up the window background, the message label
 * and the OK button, then passes the bonus array from the last gacha result to SetOmakeData.
 * SetOmakeData spawns one item prefab per bonus entry in a downward column and fills them through
 * UpdateItems. It then stretches the window to fit and moves the other parts to match.
 * SetOmakeData moves the three objects CreateScreen looked up, so those lookups must happen before
 * it is called. The OK button closes the dialog, sets the next gacha id through vhs_DataGacha and
 * returns to the gacha list screen.
 */
using UnityEngine;
using System;

/// <summary>
/// ガチャのおまけを表示するダイアログを管理するクラス
/// </summary>
public class vhs_DialogGachaOmake : vhs_DialogBase
{
	// -- 定数 ----------------------------------

	/** おまけアイテムのプレハブの高さ */
	private const float _HEIGHT_OMAKE_ITEM = 138.0f;

	/** おまけアイテムの親 */
	private const string _ITEM_PASS = "Anchor/Panel_Menu";

	/** おまけアイテムのラベル */
	private const string _ITEM_LABEL = "Item_";



	// -- メンバ変数 ----------------------------

	/** おまけアイテムのプレハブ */
	public GameObject _prefabOmake;

	/** ダイアログウィンドウ */
	private GameObject _goDialogWindow;

	/** おまけメッセージ */
	private GameObject _goOmakeMessage;

	/** OKボタンプレハブ */
	private GameObject _goButtonOk;

	/** ガチャのおまけリスト */
	private GameObject[] _goOmakeList;

	/** おまけのデータリスト */
	private gacha_item_t[] _omakeList;



	// -- パブリック関数 ------------------------

	/*
	 * 初期化処理
	 */
	public override void CreateScreen(Action<string> listener = null)
	{
		// ダイアログの各オブジェクトを取得する
		_goDialogWindow =
			transform.Find("Anchor/Panel_Window/Background").gameObject;
		_goOmakeMessage =
			transform.Find("Anchor/Panel_Label/Label_OmakeMessage").gameObject;
		_goButtonOk =
			transform.Find("Anchor/Common_Button/Button_Ok").gameObject;

		// おまけ情報の設定
		SetOmakeData(DATAPOOL.root.gacha_exec_result.bonus);
		
		base.CreateScreen(null);
	}
	
	/*
	 * ボタン処理
	 * [引数] btnname          ボタンの名前
	 */
	protected override void ButtonClicked(string btnname)
	{
		switch (btnname) {
			case "Button_Ok":
				// おまけのダイアログを破棄する
				vhs_Controller.root.dialogController.ReleaseDialog(
					vhs_DialogController.DIALOG_ID.DIALOG_GACHA_OMAKE);
				
				// おまけが終了したので、ガチャのIDを更新する
				vhs_DataGacha.root.SetNextStepGachaId(DATAPOOL.root.gacha_exec_result.gacha_id);
				vhs_Controller.root.screenController.SetScreen(
					vhs_ScreenController.SCREEN_ID.SCREEN_GACHALIST);
				break;
		}
	}
	
	/*
	 * おまけのデータを整理し画面を更新する
	 * [引数] omakeList        おまけのデータ
	 */
	public void SetOmakeData(gacha_item_t[] omakeList)
	{
		GameObject goTable =
			transform.Find(_ITEM_PASS).gameObject;

		// おまけのリストの取得
		this._omakeList = omakeList;

		// An empty bonus array returns before anything is created, so _goOmakeList stays unset and
		// the window keeps its prefab size.
		int count = this._omakeList.Length;
		if (count == 0) {
			return;
		}

		// おまけの生成
		this._goOmakeList = new GameObject[count];
		for (int idx = 0; idx < this._omakeList.Length; ++idx) {
			_goOmakeList[idx] =
				NGUITools.AddChild(goTable, _prefabOmake);
			// Items are spaced 138 units apart going down from the table origin: index 0 sits at y
			// 0 and index 2 at y -276.
			_goOmakeList[idx].transform.localPosition =
				new Vector3(0.0f, -_HEIGHT_OMAKE_ITEM * idx, 0.0f);
			// The index is zero-padded to two digits, giving names such as Item_00 and Item_07.
			_goOmakeList[idx].name =
				_ITEM_LABEL + idx.ToString("D2");
		}

		// おまけの内容更新
		UpdateItems();

		// ボックスの大きさと位置を変更する
		float addHeight =
			(this._omakeList.Length - 1) * _HEIGHT_OMAKE_ITEM;
		// The prefab window already fits one item, so only the extra items add height. Three
		// bonuses add (3-1)*138 = 276 to the background's y scale.
		Vector3 scale =
			this._goDialogWindow.transform.localScale;
		this._goDialogWindow.transform.localScale =
			new Vector3(scale.x, scale.y + addHeight, scale.z);

		// 各項目の位置を調整する
		float addPos = addHeight / 2.0f;
		// The window grows equally up and down, so half the added height (138 with three items)
		// moves the message and the table up and the OK button down. This keeps them at the window
		// edges.
		Vector3 pos =
			this._goOmakeMessage.transform.localPosition;
		this._goOmakeMessage.transform.localPosition =
			new Vector3(pos.x, pos.y + addPos, pos.z);
		pos = this._goButtonOk.transform.localPosition;
		this._goButtonOk.transform.localPosition =
			new Vector3(pos.x, pos.y - addPos, pos.z);
		pos = goTable.transform.localPosition;
		goTable.transform.localPosition =
			new Vector3(pos.x, pos.y + addPos, pos.z);
	}



	// -- プライベート関数 -----------------------

	/*
	 * おまけ項目アイテムを更新する
	 */
	private void UpdateItems()
	{
		for (int idx = 0; idx < _omakeList.Length; ++idx) {
			vhs_GachaOmakeItem itemScript =
				_goOmakeList[idx].GetComponent<vhs_GachaOmakeItem>();

			// アイテムの情報をクリア
			itemScript.initialization();

			// アイテムのマスターデータの取得
			staticdata.item item =
				vhs_DataPool.root.GetItemDataFromId(
					_omakeList[idx].id);
			// An id missing from master data leaves that item in its cleared state. The loop moves
			// on, so the other items are still filled.
			if (item == null) {
				// アイテム情報が取得できなかった場合、処理を中断
				continue;
			}

			// アイテムの情報を更新
			itemScript.SetItemIcon(item.itemicon);
			itemScript.SetItemName(item.item_name);
			itemScript.SetItemNum(_omakeList[idx].num);
		}
	}
}
