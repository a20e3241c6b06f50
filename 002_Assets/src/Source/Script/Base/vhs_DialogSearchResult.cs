/*
 * Result dialog for a finished outing. It builds one blank item slot per random reward entry of
 * the shared job data. On Ok or Back it resets the shared status to none, so the next detail
 * dialog offers Accept again.
 */
#define jp
using System;
using LitJson;

using UnityEngine;
using Mobage;

/*スクリプトの開始*/
public class vhs_DialogSearchResult : vhs_DialogBase
{
	const string _ITEM_SLOT = "Anchor/Panel_Item/";
	const string _ITEM_NAME = "Item_";
	const int _MAX_ITEM_SLOT_NUM = 10;					// アイテム最大スロット数
	
	public GameObject _prefabItem;						// アイテムのプレハブ
	
	staticdata.parttimejob _data;						// バイトデータ
	
	private vhs_ItemImage[] _items;
	
	public override void CreateScreen(Action<string> listener = null)
	{
		_data = vhs_DataSearch.root.data;
		GameObject goItemSlot = transform.Find(_ITEM_SLOT).gameObject;
		if(_data.byrandom != null)
		{
			int nItemNum = _data.byrandom.Length;
			_items = new vhs_ItemImage[nItemNum];
			for(int i = 0; i < nItemNum; i++)
			{
				GameObject newObject = NGUITools.AddChild(goItemSlot,_prefabItem);
				NGUITools.SetLayer(newObject, goItemSlot.layer);
				newObject.name = _ITEM_NAME + i.ToString("D2");
				_items[i] = newObject.GetComponent<vhs_ItemImage>();
				_items[i].Initialize(string.Empty, 0);
			}
		}
		
		base.CreateScreen(listener);
	}
	
	protected override void ButtonClicked(string btnname)
	{
		switch(btnname)
		{
		case "Button_Ok":
		case "Button_Back":
			// 0 is the none status, so the detail dialog next shows only Accept.
			vhs_DataSearch.root.status = 0;
			vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_SEARCH_RESULT);
			break;
		}
	}
}
/*スクリプトの終わり*/
