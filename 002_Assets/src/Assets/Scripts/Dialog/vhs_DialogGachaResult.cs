/*
 * Shows the items drawn by a gacha. CreateScreen resolves each lottery entry in the last gacha
 * result to item master data and spawns one result prefab per entry in a downward column. It sizes
 * the window and places the OK button according to the ticket overflow flag. It then moves the
 * menu panel 540 units to the right with dragging disabled. OnOpenScreen slides the panel back
 * over MOVE_FRAME seconds. The OK button picks the next screen from the gacha type: either the
 * bonus dialog or the gacha list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// ガチャの結果表示ダイアログを管理するクラス
/// </summary>
public class vhs_DialogGachaResult : vhs_DialogBase
{
	// -- 定数 ------------------------------

	/** 番号ラベル */
	const string _LABEL_ITEM = "Item_";

	/** プレハブとプレハブの間隔 */
	const float _BETWEEN_ITEM = 210.0f;

	/** 装備が AbilityId を乗算しているパラメータの数の定数値 */
	const int	_PARAM_NUM	= 5;

	/// <summary>
	/// Length in seconds of the slide-in tween that OnOpenScreen starts.
	/// </summary>
	private const float MOVE_FRAME				= 0.15f;

	/** おまけ付きガチャの種別 */
	private const int _GACHA_TYPE_WITH_BONUS = 5;


	// -- メンバ変数 --------------------------

	/** 装備アイテムアイコン */
	public GameObject _iconimage;

	/** 結果アイテムのプレハブ */
	public GameObject _prefabResultItem;

	/** 装備アイテムオブジェクト */
	private GameObject[] _item;

	/** 終了後表示ダイアログ */
	private List<staticdata.eventtheme> _data_event;

	/// <summary>
	/// Panel_Menu, found in CreateScreen and moved in OnOpenScreen. OnOpenScreen reads it, so
	/// CreateScreen must run first.
	/// </summary>
	private GameObject _basemenu;




	// -- パブリック関数 -----------------------

	/*
	 * 初期化処理
	 */
	public override void CreateScreen(Action<string> listener = null)
	{
		// 取得したアイテムの数を取得する
		int lotteryCount = vhs_GachaCheck.GetGachaCount();

		// 取得したアイテムのデータを取得する
		staticdata.item[] item =
			new staticdata.item[lotteryCount];
		// The count comes from vhs_GachaCheck rather than from the lottery array's length, and
		// only the first lotteryCount entries are read.
		for (int i = 0; i < item.Length; ++i) {
			item[i] =
				vhs_DataPool.root.GetSDItemID(
					DATAPOOL.root.gacha_exec_result.lottery[i].id);
		}

		// プレハブを生成してデータを設定する
		GameObject parentItem = 
			transform.Find("Anchor/Panel_Menu/Panel_Item").gameObject;
		_item = new GameObject[lotteryCount];
		for (int i = 0; i < _item.Length; ++i) {
			_item[i] =
				NGUITools.AddChild(parentItem, _prefabResultItem);
			NGUITools.SetLayer(_item[i], parentItem.layer);
			_item[i].name = _LABEL_ITEM + i.ToString("D2");
			// Result items are spaced 210 units apart going down: item 1 sits at y -210 and item 2
			// at y -420.
			_item[i].transform.localPosition =
				new Vector3(0.0f, i * _BETWEEN_ITEM * -1.0f, 0.0f);
			SetItemData(_item[i], item[i]);

			// NEWの表示の設定
			if (DATAPOOL.root.gacha_exec_result.lottery[i].is_new == 0) {
				_item[i].transform.Find("New").gameObject.SetActive(false);
			}

			// チュートリアルの更新
			vhs_DataPool.root.AddTutorialEquip(
				item[i].ID,
				string.Empty,
				0);
		}

		// チケットがオーバーフローしている場合、枠のサイズを変更する
		// 通常枠 160に、アイテム一つにつき210ずつ足したサイズ
		if (vhs_GachaCheck.GetOverFlag() == true) {
			// With overflow the base height is 220 instead of 160, which leaves room for the
			// ItemOver label. Two items give 220 + 420 = 640 in y.
			transform.Find("Anchor/Panel_Menu/Panel_Window/Sprite_Window").gameObject.transform.localScale =
				new Vector3(
					640.0f,
					220.0f + _BETWEEN_ITEM * _item.Length,
					1.0f);
			transform.Find("Anchor/Panel_Menu/Panel_Label/ItemOver").gameObject.transform.localPosition =
				new Vector3(0.0f, _BETWEEN_ITEM * _item.Length * -1.0f + 105.0f, 0.0f);
			// The OK button sits 90 units below the ItemOver label. Two items put the label at y
			// -315 and the button at -405.
			transform.Find("Anchor/Panel_Menu/Button/Button_OK").gameObject.transform.localPosition =
				new Vector3(0.0f, _BETWEEN_ITEM * _item.Length * -1.0f + 105.0f - 90.0f, 0.0f);
		}
		else {
			transform.Find("Anchor/Panel_Menu/Panel_Window/Sprite_Window").gameObject.transform.localScale =
				new Vector3(
					640.0f,
					160.0f + _BETWEEN_ITEM * _item.Length,
					1.0f);
			transform.Find("Anchor/Panel_Menu/Panel_Label/ItemOver").gameObject.SetActive(false);
			// Without the label the button sits only 30 units below that line. Two items give -420
			// + 105 - 30 = -345.
			transform.Find("Anchor/Panel_Menu/Button/Button_OK").gameObject.transform.localPosition =
				new Vector3(0.0f, _BETWEEN_ITEM * _item.Length * -1.0f + 105.0f - 30.0f, 0.0f);
		}

		// スクロールは、項目が複数あるときのみ変更
		if (_item.Length == 1) {
			// A single result gets no scrolling because its drag component is removed.
			Destroy(transform.Find("Anchor/Panel_Menu").GetComponent<UIDraggablePanel>());
		}

		_basemenu = transform.Find ("Anchor/Panel_Menu").gameObject;
		var tmpPanel = _basemenu.GetComponent<UIDraggablePanel>();
		if(tmpPanel != null)
		{
			tmpPanel.enabled = false;
		}
		var tmpPos = _basemenu.transform.localPosition;
		// A duration of 0 moves the panel at once to 540 units right of its place. OnOpenScreen
		// then slides it back by the same 540.
		TweenPosition.Begin(_basemenu, 0.0f, new Vector3(tmpPos.x + 540.0f, tmpPos.y, tmpPos.z));
		vhs_Controller.root.soundController.PlayJINGLE (11);
		base.CreateScreen(null);
	}

	protected override void OnOpenScreen ()
	{
		var tmpPos = _basemenu.transform.localPosition;
		var anime = TweenPosition.Begin (_basemenu, MOVE_FRAME, new Vector3(tmpPos.x - 540.0f, tmpPos.y, tmpPos.z));
		anime.method = UITweener.Method.EaseOut;
		// Dragging is re-enabled and base.OnOpenScreen is called only once the slide ends, so the
		// panel cannot be dragged while it moves.
		anime.onFinished = delegate(UITweener t)
		{
			var tmpPanel = _basemenu.GetComponent<UIDraggablePanel>();
			if(tmpPanel != null)
			{
				tmpPanel.enabled = true;
			}
			base.OnOpenScreen ();
		};
	}
	
	/*
	 * ボタン処理
	 * [引数] btnname          ボタンの名前
	 */
	protected override void ButtonClicked(string btnname)
	{
		switch (btnname) {
			case "Button_Ok":
				vhs_Controller.root.mainStatus.ReleaseMainMenuDisabled();
				vhs_Controller.root.mapController.ReleaseBg();

				int gachaId =
					DATAPOOL.root.gacha_exec_result.gacha_id;
				// まず最初にガチャマスタを取得し、おまけが存在するかどうか
				// を確認し、遷移方法を設定する
				staticdata.gacha gacha =
					vhs_DataPool.root.GetGachaDataFromID(
						gachaId);
				// ガチャのデータが取得できなかった場合
				if (gacha == null) {
					// とりあえずガチャリストには戻る
					vhs_Controller.root.screenController.SetScreen(
						vhs_ScreenController.SCREEN_ID.SCREEN_GACHALIST);
					return;
				}

				// Only bonus-type gachas (type 5) can open the bonus dialog, and only when the
				// result carries bonus entries. That dialog sets the next gacha id itself when its
				// OK is pressed.
				if (gacha.type == _GACHA_TYPE_WITH_BONUS) {
					// おまけが存在する場合
					if (0 < DATAPOOL.root.gacha_exec_result.bonus.Length) {
						vhs_Controller.root.dialogController.SetDialog(
							vhs_DialogController.DIALOG_ID.DIALOG_GACHA_OMAKE, null);
					}
					// おまけが存在しない場合
					else {
						vhs_DataGacha.root.SetNextStepGachaId(
							DATAPOOL.root.gacha_exec_result.gacha_id);
						vhs_Controller.root.screenController.SetScreen(
							vhs_ScreenController.SCREEN_ID.SCREEN_GACHALIST);
					}
				}
				// ガチャがおまけ付きのものでない場合
				else {
					// Other gacha types keep the same id for the return to the list. Bonus types
					// instead go through SetNextStepGachaId to find a gacha in the same list.
					vhs_DataGacha.root.lastGachaID =
						DATAPOOL.root.gacha_exec_result.gacha_id;
					vhs_Controller.root.screenController.SetScreen(
						vhs_ScreenController.SCREEN_ID.SCREEN_GACHALIST);
				}
				break;
		}
	}

	/*
	 * アイテムのデータを登録する
	 * [引数] item            各アイテムのプレハブ
	 * [引数] data            更新するアイテムのマスターデータ
	 */
	private void SetItemData(GameObject item, staticdata.item data)
	{
		// アイテム名の登録
		item.transform.Find("Label/Name").GetComponent<UILabel>().text =
			data.item_name;
		
		// アイテムアイコンの登録
		var imageBorder = item.transform.Find("Image").gameObject;
		var icon = NGUITools.AddChild(imageBorder, this._iconimage);
		NGUITools.SetLayer(icon, imageBorder.layer);
		var iconData = icon.GetComponent<vhs_IconImage>();
		iconData.Initialize(vhs_IconImage.TYPE.ITEM);
		iconData.SetButtonDisabled();
		iconData.SetImage(data.itemicon, 0);

		var isSpecial = vhs_DataPool.root.CheckSpecialEquipForFestival(data.ID, 0);
		iconData.SetSpecial(isSpecial);
		
		// パラメータの登録
		staticdata.equip dataEquip =
			vhs_DataPool.root.GetEquipFromID(data.ID);
		// Writes the equip's first five add values to Param_00 through Param_04.
		for (int i = 0; i < _PARAM_NUM; ++i) {
			item.transform.Find("Number/Param_" + i.ToString("D2")).GetComponent<vhs_Number>().UpdateNumber(
				dataEquip.add[i].num.ToString(),
				vhs_Number.NumberColor.BASECOLOR);
		}

		// アビリティの登録（０番しかないので、直接記述）
		if (dataEquip.ability[0] != 0) {
			staticdata.battleability ability =
				vhs_DataPool.root.GetAbilityDataFromID(
					dataEquip.ability[0]);

			item.transform.Find("Ability/Image").GetComponent<UITexture>().mainTexture =
				GetImageFromAssetBundle("icon_ability_" + 
				                               ability.abilityicon);
			item.transform.Find("Ability/Label").GetComponent<UILabel>().text =
				ability.abilityname;
		}
		// アビリティがなければ、アビリティ部分は透過させる
		else {
			item.transform.Find("Ability/Image").gameObject.SetActive(false);
		}
	}

	/*
	 * AssetBundle からイメージを取得して、Texture2Dを返却する
	 * [引数] name  素材名
	 * AssetBundle から画像を取得する際に使用するメソッドです。
	 */
	private Texture2D GetImageFromAssetBundle(string name)
	{
		// 素材名が同じアセットを探す
		AssetBundle assetBundle = 
			VGDownloader.DownloadManager.FindContainsAsset(name);
		// Returns null when no bundle contains the name, which leaves the ability image without a
		// texture.
		if(assetBundle != null)
		{
			// 素材名が同じアセットが見つかったら、それを返却する
			return assetBundle.Load(name, typeof(Texture2D)) as Texture2D;
		}
		
		return null;
	}
}
