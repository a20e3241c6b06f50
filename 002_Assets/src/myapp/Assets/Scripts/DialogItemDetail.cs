/*
 * Builds the item detail dialog from the item record in vhs_OpenDetail.data. It fills the name and
 * description labels and adds an icon under the Position node, with the icon's button turned off.
 * Base setup runs only after that. Button_Ok releases the dialog by its DIALOG_ITEM_DETAIL ID.
 */
using System;
using UnityEngine;

//***********************************************************
// 詳細で飛んできた時にアイテムチェックでやるので、
// ここは簡単
//***********************************************************
public class vhs_DialogItemDetail : vhs_DialogBase
{
	public static int _item_id;

	public GameObject _iconimage;

	//***********************************************************
	// ダイアログを作成するときに呼ばれます
	//***********************************************************
	public override void CreateScreen(Action<string> listener=null)
	{
		// The item is read from the static vhs_OpenDetail.data, so that field must hold the target
		// item before this dialog is created.
		staticdata.item item = vhs_OpenDetail.data;

		UILabel title = transform.Find("Anchor/Panel_Label/Label_Name").GetComponent<UILabel>();
		title.text = item.item_name;

		UILabel text = transform.Find("Anchor/Panel_Label/Label_Text").GetComponent<UILabel>();
		text.text = item.item_text;

		// アイコンを作成
		GameObject parent = transform.Find("Anchor/Panel_Item/Position").gameObject;
		GameObject iconobj = NGUITools.AddChild(parent, _iconimage);
		// Puts the new icon on the parent's layer, so it is drawn by the same camera as the rest
		// of the dialog.
		NGUITools.SetLayer(iconobj, parent.layer);
		vhs_IconImage icon = iconobj.GetComponent<vhs_IconImage>();
		icon.Initialize(vhs_IconImage.TYPE.ITEM);
		icon.SetButtonDisabled();
		icon.SetImage(item.itemicon, 0);

		// Called last, so the base setup runs on a dialog whose labels and icon are already in
		// place.
		base.CreateScreen(listener);
	}

	//***********************************************************
	// ボタンを押したときに呼ばれます
	//***********************************************************
	protected override void ButtonClicked(string btnname)
	{
		switch (btnname)
		{
			// Okを押されたらダイアログを閉じます
			case "Button_Ok":
				vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_ITEM_DETAIL);
				break;
		}
	}
}
