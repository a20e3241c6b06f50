/*
 * Shows the description of the item in vhs_OpenDetail.data during a game: it puts the name into
 * the label's template text, sets the description and adds a disabled icon. Any button forwards
 * its name to the listener given to CreateScreen, then releases this dialog, so a listener is
 * needed.
 */
using UnityEngine;
/**
 * ゲーム中のアイテム解説ダイアログ
 */
public class vhs_DialogItemUse : vhs_DialogBase
{
	public static int _item_id;
	#region private members
	public GameObject _iconimage;
	#endregion private members
	/**
	 * ゲーム中のアイテム解説
	 */
	public override void CreateScreen(System.Action<string> listener = null)
	{
		staticdata.item data = vhs_OpenDetail.data;
		//アイテムの名前を設定
		string labelText = transform.Find("Anchor/Panel_Label/Label_Name").GetComponent<UILabel>().text;
		// The placeholder is replaced in the label's own text, so the wording around the name
		// comes from the prefab.
		labelText = labelText.Replace("$ITEM_NAME$",data.item_name);
		transform.Find("Anchor/Panel_Label/Label_Name").GetComponent<UILabel>().text = labelText;
		//アイテムの説明を設定
		transform.Find("Anchor/Panel_Label/Label_Text").GetComponent<UILabel>().text = data.item_text;
		//アイテムアイコン生成
		GameObject parent = transform.Find("Anchor/Panel_Item/Position").gameObject;
		GameObject go = NGUITools.AddChild(parent,_iconimage);
		// The icon takes the parent's layer so it is drawn with the dialog panel.
		NGUITools.SetLayer(go, parent.layer);
		vhs_IconImage icon = go.GetComponent<vhs_IconImage>();
		icon.Initialize(vhs_IconImage.TYPE.ITEM);
		icon.SetButtonDisabled();
		icon.SetImage(data.itemicon,0);
		// The listener passed here is the one ButtonClicked calls.
		base.CreateScreen(listener);
	}

	/**
	 * ボタン押下
	 */
	protected override void ButtonClicked(string btnname)
	{
		//コールバック
		_listener(btnname);
		//ダイアログを開放
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_ITEM_USE);
	}
}
