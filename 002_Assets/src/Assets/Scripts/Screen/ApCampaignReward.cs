/*
 * Lists the campaign's rewards as scrollable rows, sorted by ID, under the Panel_Menu object.
 * CreateScreen records the panel's starting scroll state, copies and sorts the reward data, then
 * calls UpdateButton. UpdateButton rebuilds one row per reward and calls UpdateItems, which fills
 * each row's labels, received mark and item icon. Icon names encode the row index, and
 * ButtonClicked parses that index back out to open the reward's item detail.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class vhs_ScreenApCampaignReward : vhs_ScreenBase 
{
	#region const

	private const string _ITEM_LABEL		= "Item_";
	private const string _ICON_LABEL		= "Icon_";

	/// <summary>
	/// プレハブ取得パス
	/// </summary>
	private const string _ITEM_PASS			= "Camera/Anchor/Panel_Menu";

	private const string _SCROLL_PASS		= "Camera/Anchor/Button_Common/Scroll Bar";

	/// <summary>
	/// 表示する時の特別アイテムの表示位置
	/// </summary>
	private const int _FEATURE_ITEM_INDEX			= 0;

	/// <summary>
	/// ボタンのオフセット値(Y)
	/// </summary>
	private const float _BUTTON_OFFSET				= 180f;

	#endregion

	#region editor

	/// <summary>
	/// ボタンのプレハブ
	/// </summary>
	public GameObject _prefabButton;

	/// <summary>
	/// アイテムのプレハブ
	/// </summary>
	public GameObject _prefabItem;

	#endregion

	#region private_member

	/// <summary>
	/// ボタンのゲームオブジェクトリスト
	/// </summary>
	private GameObject[] _button;

	/// <summary>
	/// 親オブジェクト(panel_Menu)
	/// </summary>
	private GameObject _parent;

	/// <summary>
	/// 選択されたアイテムのインデックス
	/// </summary>
	private int _selectindex;

	/// <summary>
	/// 元の位置に戻す用変数
	/// </summary>
	private Vector3 _baseLocalPosition;
	/// <summary>
	/// 元の範囲に戻す用変数
	/// </summary>
	private Vector4 _baseClipRange;

	/// <summary>
	/// 報酬情報リスト
	/// </summary>
	private staticdata.apreward [] _rewardData;

	/// <summary>
	/// ソート用のリスト
	/// </summary>
	private List<staticdata.apreward> _listRewardData;
	#endregion

	#region public_method

	/// <summary>
	/// スクリーン生成(Dirty対応)
	/// </summary>
	public override void CreateScreen(){
		// The panel's position and clip range are captured before any rows exist, so
		// ResetScrollPosition can return the scroll view to this state on every rebuild.
		_parent						= this.transform.Find(_ITEM_PASS).gameObject;
		_baseLocalPosition			= _parent.transform.localPosition;
		_baseClipRange				= _parent.GetComponent<UIPanel>().clipRange;
		// Reads the same shared result that vhs_ScreenApCampaignTop stores after its
		// GetApCampaignEnum request.
		_rewardData					= DATAPOOL.root.themebattle_quest_enum_result.apreward_found;

		// リストを作成
		_listRewardData = new List<staticdata.apreward>();
		for( int i=0; i<_rewardData.Length; i++)
		{
			_listRewardData.Add( _rewardData[i]);
		}
		// リストを「IDの昇順」にソート
		_listRewardData.Sort(delegate(staticdata.apreward a, staticdata.apreward b) 
		{
			// Subtraction comparer: a negative result puts a first, so IDs 7, 2, 5 sort to 2, 5,
			// 7. From here on, list positions rather than IDs are the row and icon indices.
			return a.ID - b.ID;
		});

		/* ボタン作成 */
		UpdateButton();

		// Base screen setup runs only after all rows and icons exist.
		base.CreateScreen();
	}

	#endregion

	#region private_method

	/// <summary>
	/// 表示のアップデート
	/// </summary>
	private void UpdateButton(){
		// The scroll view is reset before old rows are destroyed, so a rebuilt list starts at the
		// top.
		ResetScrollPosition();

		/* 古いボタンの破棄 */
		if(_button != null){
			for (int i=0; i<_button.Length; i++) {
				// Only needed on a rebuild; on the first call _button is still null.
				Destroy(_button[i]);
			}
		}
		
		/* ボタン作成 */
		_button = new GameObject[_listRewardData.Count];
		for(int i=0; i<_button.Length; i++){
			_button[i] = NGUITools.AddChild(_parent, _prefabButton);
			// Each row sits 180 units below the previous one: index 2 lands at y = -360.
			_button[i].transform.localPosition = new Vector3(0f, -_BUTTON_OFFSET*i, 0f);
			// Index 7 becomes Item_07.
			_button[i].name = _ITEM_LABEL + i.ToString("D2");
		}
		
		// アイテム更新
		UpdateItems();
	}
	
	/// <summary>
	/// アイテム更新
	/// </summary>
	private void UpdateItems(){
		// next_apreward marks the first reward not yet received. Every listed reward with a
		// smaller ID counts as received, so if the next ID is 5, IDs 1 to 4 show the received
		// icon.
		staticdata.apreward rewardData	=DATAPOOL.root.themebattle_quest_enum_result.next_apreward;
		for(int i=0; i<_listRewardData.Count; i++)
		{
			UpdateRewards( _button[i], _listRewardData[i]);
			// d.ID が rewardData.ID より前なら受け取ったと表示する
			UpdateGetIcon(_button[i], (_listRewardData[i].ID<rewardData.ID ? true : false));
			
			// アイテムアイコンを決める
			GameObject add		= _button[i].transform.Find("Parts_Item").gameObject;
			int reward_id		= _listRewardData[i].reward_id;
			
			// A reward_id of 0 or an unknown item leaves the Parts_Item slot empty. The labels
			// were already set by UpdateRewards.
			if (reward_id==0) 
			{
				continue;
			}
			staticdata.item item = vhs_DataPool.root.GetSDItemID(reward_id);
			if(item == null){
				continue;
			}
			
			GameObject srcItem	= NGUITools.AddChild(add, _prefabItem);
			NGUITools.SetLayer(srcItem, add.layer);
			// The name is Icon_, then the row index, then the feature index, so row 3 gives
			// Icon_0300. ButtonClicked reads the two digits after Icon_ as the row index, so this
			// format must stay in step with it.
			srcItem.name = _ICON_LABEL + i.ToString("D2") + _FEATURE_ITEM_INDEX.ToString("D2");
			
			vhs_IconImage _icon_image = srcItem.GetComponent<vhs_IconImage>();
			_icon_image.Initialize(vhs_IconImage.TYPE.ITEM);
			_icon_image.SetImage(item.itemicon,_FEATURE_ITEM_INDEX);
		}
	}
	
	/// <summary>
	/// ボタンを押された時の処理
	/// </summary>
	/// <param name="btnname">押されたボタンの名前</param>
	public void ButtonClicked(string btnname){
		// Back returns to whichever screen GetLastScreen reports. Every other name is treated as
		// an icon name.
		switch( btnname){
		case "Button_Back":
			vhs_ScreenController.SCREEN_ID id = vhs_Controller.root.screenController.GetLastScreen();
			vhs_Controller.root.screenController.SetScreen(id);
			break;
		default:
			// For Icon_0300, the two characters after the prefix are "03", so row 3's reward_id
			// opens the item detail. A name not in this form makes Substring or int.Parse throw.
			string name			= btnname.Substring( _ICON_LABEL.Length, 2);
			int index			= int.Parse(name);
			vhs_OpenDetail.OpenItemDetail(_listRewardData[index].reward_id, string.Empty);
			break;
		}

	}

	/// <summary>
	/// 報酬更新
	/// </summary>
	/// <param name="button">ボタンのオブジェクト</param>
	/// <param name="reward">報酬データ</param>
	private void UpdateRewards(GameObject button, staticdata.apreward reward)
	{
		// Name and count start hidden and are only shown when the reward's item is found. On an
		// unknown reward_id the method returns early, and the condition label keeps its prefab
		// text.
		GameObject obj_item_name		= button.transform.Find("Parts_Label/Label_RewardName").gameObject;
		GameObject obj_item_num			= button.transform.Find("Parts_Label/Label_RewardNum").gameObject;
		
		// 初期化
		obj_item_name.SetActive(false);
		obj_item_num.SetActive(false);

		staticdata.item item_sd				= vhs_DataPool.root.GetSDItemID(reward.reward_id);

		if( item_sd == null)
		{
			// 本来エラーだが、とりあえず何もしない
			return;
		}

		// データが正常値なら表示
		obj_item_name.SetActive(true);
		obj_item_num.SetActive(true);

		// アイテム名
		obj_item_name.GetComponent<UILabel>().text	= item_sd.item_name;
		// The count text is the shared prefix from vhs_DataDialogCommon followed by the
		// comma-grouped number, so 1200 shows as 1,200.
		string item_num							= vhs_DataDialogCommon.STRING_NUM_TIMES_J + vhs_TextFunction.AddComma( reward.reward_num);
		obj_item_num.GetComponent<UILabel>().text	= item_num;

		// 報酬条件
		GameObject obj_condition		= button.transform.Find("Parts_Label/Label_RewardCondition").gameObject;
		// The label's own prefab text is the template holding $CONDITION_TEXT$. Each row is a new
		// prefab instance, so the placeholder is still present when it is read here.
		string condition_str			= obj_condition.GetComponent<UILabel>().text;

		string condition				= string.Empty;
		int win_num						= reward.theme_win;
		int perfevt_num					= reward.theme_perfect;

		if(0 < win_num)
		{
			condition += button.transform.Find("Parts_Label/Label_ConditionText_Win").gameObject.GetComponent<UILabel>().text;
			// The win and perfect templates both use $WIN_NUM$. The win part is replaced before
			// the perfect text is appended, so the later Replace only touches the perfect part.
			// For 3 wins and 1 perfect, the result is the win text with 3, then " & ", then the
			// perfect text with 1.
			condition = condition.Replace( "$WIN_NUM$", "" + win_num);
		}

		if(0 < perfevt_num)
		{
			if(0 < win_num)
			{
				condition += " & ";
			}
			
			condition += button.transform.Find("Parts_Label/Label_ConditionText_Perfect").gameObject.GetComponent<UILabel>().text;
			condition = condition.Replace( "$WIN_NUM$", "" + perfevt_num);
		}

		condition_str				= condition_str.Replace( "$CONDITION_TEXT$", condition);
		// ブランクの場合は強制的に何も表示させない
		if(condition == string.Empty)
		{
			// When both requirements are zero, the whole label is blanked instead of showing the
			// template's surrounding text.
			condition_str = string.Empty;
		}
		obj_condition.GetComponent<UILabel>().text		= condition_str;
	}
	

	/// <summary>
	/// 「受け取り済み」のアイコン表示をする
	/// </summary>
	/// <param name="button">ボタンのオブジェクト</param>
	private void UpdateGetIcon(GameObject button, bool isGet)
	{
		GameObject obj_icon			= button.transform.Find("Parts_Icon/Icon_ItemGet").gameObject;
		// Called for every row on each update, so rows that are not yet received have the mark
		// turned off explicitly.
		obj_icon.SetActive(isGet);
	}

	/// <summary>
	/// スクロールバーの初期化
	/// </summary>
	private void ResetScrollPosition()
	{
		// Restores the values captured in CreateScreen. It relies on _parent having been found
		// first.
		_parent.transform.localPosition				= _baseLocalPosition; 
		_parent.GetComponent<UIPanel>().clipRange	= _baseClipRange;
	}

	#endregion
}
