/*
 * Detail dialog for one part-time job outing, built from the job that vhs_DataSearch.root.data
 * holds. It draws the name, the reward money, the AP cost and one empty item slot per random
 * reward entry. It then shows exactly one of the Accept, Return and Reward buttons for the shared
 * status. Accepting spends AP, adds money and sets status 1 through the start dialog. Returning
 * sets status 2 through two confirm dialogs. Reward opens the result dialog, which resets the
 * status.
 */
#define jp
using System;
using LitJson;

using UnityEngine;
using Mobage;

/*スクリプトの開始*/
public class vhs_DialogSearchDetail : vhs_DialogBase
{
	const string _ITEM_SLOT = "Anchor/Panel_Item/";
	const string _ITEM_NAME = "Item_";
	const int _MAX_ITEM_SLOT_NUM = 10;					// アイテム最大スロット数
	
	/// <summary>
	/// These values must match the ones vhs_DialogSearchResult writes back to
	/// vhs_DataSearch.root.status.
	/// </summary>
	const int _SEARCH_STATUS_NONE = 0;					// なにもなし
	const int _SEARCH_STATUS_START = 1;					// 外出開始
	const int _SEARCH_STATUS_REWARD = 2;				// 外出から帰ってきた
	
	public GameObject _prefabItem;						// アイテムのプレハブ
	GameObject _buttonAccept;							// 依頼ボタン	
	GameObject _buttonReturn;							// 中止ボタン	
	GameObject _buttonReward;							// 報酬ボタン
	
	staticdata.parttimejob _data;						// バイトデータ
	
	private vhs_ItemImage[] _items;

	public override void CreateScreen(Action<string> listener = null)
	{
		// Expects vhs_DataSearch.root.data to be set before the dialog opens; every label below
		// reads from it.
		_data = vhs_DataSearch.root.data;
		
		_buttonAccept = transform.Find("Anchor/Common_Button/Button_Accept").gameObject;
		_buttonReturn = transform.Find("Anchor/Common_Button/Button_Return").gameObject;
		_buttonReward = transform.Find("Anchor/Common_Button/Button_Reward").gameObject;
		
		// 名前
		transform.Find("Anchor/Panel_Label/Label_Name").gameObject.GetComponent<UILabel>().text = _data.parttime;
		
		// 報酬金
		transform.Find("Anchor/Panel_Label/Label_Money").gameObject.GetComponent<UILabel>().text = vhs_TextFunction.AddComma(_data.view.money);
		
		// AP
		transform.Find("Anchor/Panel_Label/Label_Ap").gameObject.GetComponent<UILabel>().text = _data.consume_ap.ToString();
		
		GameObject goItemSlot = transform.Find(_ITEM_SLOT).gameObject;
		// One slot is made per byrandom entry, named Item_00, Item_01 and so on. Each starts
		// blank, and with no entries no slot is made.
		if(_data.byrandom != null){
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
		// ボタンの状態を更新
		UpdateButton();
		
		base.CreateScreen(listener);
	}
	
	// ボタンの状態を更新
	private void UpdateButton()
	{
		// Status values outside 0 to 2 leave all three buttons as they were.
		switch(vhs_DataSearch.root.status)
		{
		case _SEARCH_STATUS_NONE:
			_buttonAccept.SetActive(true);
			_buttonReturn.SetActive(false);
			_buttonReward.SetActive(false);
			break;
		case _SEARCH_STATUS_START:
			_buttonAccept.SetActive(false);
			_buttonReturn.SetActive(true);
			_buttonReward.SetActive(false);
			break;
		case _SEARCH_STATUS_REWARD:
			_buttonAccept.SetActive(false);
			_buttonReturn.SetActive(false);
			_buttonReward.SetActive(true);
			break;
		}
	}
	
	public override void CloseScreen()
	{
		OnCloseScreen();
	}
	
	protected override void ButtonClicked(string btnname)
	{
		switch(btnname)
		{
		case "Button_Back":
			// Before an outing, Back only closes this dialog; once one has started it goes to the
			// map screen.
			if(vhs_DataSearch.root.status == _SEARCH_STATUS_NONE){
				// 一覧に戻る
				vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_SEARCH_DETAIL);
			}else{
				// マップに戻る
				vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_MAP);
			}
			break;
		case "Button_Accept":
			// AP少ないので回復ダイアログ
			if(vhs_DataPool.root.ap < _data.consume_ap){
				vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.AP_SHORTAGE, null);
				vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON, OnApShortage);
				return;
			}
			// APなくなるカラね。通信処理前に書いておく
			vhs_Controller.root.mainStatus.StopAutoUpdate();
			vhs_DataPool.root.ap = vhs_DataPool.root.ap - _data.consume_ap;
			vhs_DataPool.root.money = vhs_DataPool.root.money + _data.view.money;
			// 今はストレスを変化させていないので、とりあえずここでローカルをいじる
			vhs_DataPool.root.stress = vhs_DataPool.root.stress;
			
			// 通信処理
			OnNetworkResult("complete");
			break;
		case "Button_Return":
			// 外出を中止しますか？
			vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.SEARCH_RETURN, null);
			vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON, OnSearchReturn);
			break;
		case "Button_Reward":
			vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_SEARCH_DETAIL);
			vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_SEARCH_RESULT, null);
			break;
		}
	}
	
	// 通信処理
	private void OnNetworkResult(string result)
	{
		// アルバイトに行っちゃうので、AP減らす
		vhs_Controller.root.mainStatus.UpdateAp(-_data.consume_ap);
		
		vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.SEARCH_START, null);
		vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON, OnSearchStart);
	}
	// 外出開始アニメーション確認
	public void OnSearchStart(string buttonname)
	{
		// 実際はアニメーション後
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);
		// Status 1 swaps the Accept button for Return.
		vhs_DataSearch.root.status = _SEARCH_STATUS_START;
		UpdateButton();
	}
	// 外出確認
	public void OnSearchReturn(string buttonname)
	{
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);
		// Any button other than Button_Cancel goes on to the returned dialog.
		switch(buttonname)
		{
		case "Button_Ok":
			break;
		case "Button_Cancel":
			return;
		}
		vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.SEARCH_RETURNED, null);
		vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON, OnSearchReturned);
	}
	// 外出返した確認
	public void OnSearchReturned(string buttonname)
	{
		// 実際はアニメーション後
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);
		// Status 2 shows only the Reward button.
		vhs_DataSearch.root.status = _SEARCH_STATUS_REWARD;
		UpdateButton();
	}
	// ダイアログからの返答(AP不足)
	public void OnApShortage(string buttonname)
	{
		switch(buttonname)
		{
		case "Button_Cancel":
			break;
		case "Button_Ok":					// OKが押されたらAPを回復する
			// Ok sets AP to 100 and updates the status bar; the shortage dialog closes whichever
			// button was pressed.
			vhs_DataPool.root.ap = 100;
			vhs_Controller.root.mainStatus.UpdateAp(100);
			break;
		}
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);
	}

}
/*スクリプトの終わり*/
