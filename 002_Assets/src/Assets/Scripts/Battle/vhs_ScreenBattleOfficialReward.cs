/*
 * Shows the rewards of an official battle event as a scrolling list of rows, under four tabs:
 * rank, point, cheer and school level. CreateScreen ticks the starting tab and saves the list
 * panel's position and clip range. It then sends two network requests in a row, and
 * OnNetworkResult handles both replies. Only after the second reply does it build the rows and
 * call base.CreateScreen. UpdateButton turns the chosen category's static data into RewardData
 * entries, swaps the old rows for one new row per entry, and has UpdateItems fill each row. Tab
 * buttons change _typeReward and rebuild the list. An item icon's name carries its row and item
 * numbers, which ButtonClicked reads back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class vhs_ScreenBattleOfficialReward : vhs_ScreenBase
{
	//-------------------------------------------------定数--------------------------------------------------//

	private const string _ITEM_LABEL = "Item_";
	private const string _ICON_LABEL = "Icon_";
	private const string _ITEM_PASS  = "Camera/Anchor/Panel_Menu";

	private const string _SCROLL_PASS  = "Camera/Anchor/Button_Common/Scroll Bar";

	/// <summary>
	/// These values index _tabButton and also choose the branch in each switch, so the two uses
	/// must keep the same numbering; _REWARD_TYPE_MAX sizes the tab array.
	/// </summary>
	private const int _REWARD_TYPE_RANK			= 0;
	private const int _REWARD_TYPE_POINT		= 1;
	private const int _REWARD_TYPE_CHEER		= 2;
	private const int _REWARD_TYPE_SCHOOL_LV	= 3;
	private const int _REWARD_TYPE_MAX			= 4;

	/// <summary>
	/// Only the item at this index in each row gets an icon, and the index is also written into
	/// that icon's name.
	/// </summary>
	private const int _FEATURE_ITEM_INDEX = 0;
	//ボタンのオフセット
	private const float _BUTTON_OFFSET = 180;

	//外部変数-----------------------------------------------------------------
	public UnityEngine.GameObject _prefabButton;
	public UnityEngine.GameObject _prefabItem;
	
	//非公開変数-----------------------------------------------------------------
	private UnityEngine.GameObject[]	_button;
	private UnityEngine.GameObject		_parent;
	
	private int                     _selectindex;
	private List<staticdata.npcList> _npcList;
	private List<staticdata.npc>    _musumeList;

	
	private int _typeReward;
	
	private UnityEngine.GameObject[]	_tabButton;
	
	private Vector3 _baseLocalPosition;
	private Vector4 _baseClipRange;
	
	/// <summary>
	/// One reward row: _start and _end are the condition range, equal except for rank ranges, while
	/// _itemList and _numList are parallel lists of item id and count.
	/// </summary>
	private class RewardData
	{
		public int _start;	//報酬獲得開始条件
		public int _end;	//報酬獲得終了条件
		
		public List<int> _itemList;
		public List<int> _numList;
		
		//--------------------------------------------------------------------------
		/// <summary>
		/// コンストラクタ
		/// </summary>
		//--------------------------------------------------------------------------
		public RewardData()
		{
			_start = 0;
			_end = 0;
			_itemList = new List<int>();
			_numList  = new List<int>();
		}
	}
	
	/// <summary>
	/// The two requests are sent in this order, and _requestType tells the shared callback which
	/// reply has arrived.
	/// </summary>
	private const int _REQUEST_TYPE_GET_REWARD_DATA = 0;
	private const int _REQUEST_TYPE_GET_CHEER_ENUM = 1;
	private int _requestType;
	
	private List<RewardData> _RewardDataList;
	
	//-------------------------------------------------■■■--------------------------------------------------//

	public override void CreateScreen()
	{
		_typeReward = vhs_DataBattleOfficial.root.typeReward;
		//アイコンの取得と、初期化	
		_tabButton = new UnityEngine.GameObject[_REWARD_TYPE_MAX];
		_tabButton[_REWARD_TYPE_RANK] = transform.Find("Camera/Anchor/Panel_Button/Button_Rank").gameObject;
		_tabButton[_REWARD_TYPE_POINT] = transform.Find("Camera/Anchor/Panel_Button/Button_Point").gameObject;
		_tabButton[_REWARD_TYPE_CHEER] = transform.Find("Camera/Anchor/Panel_Button/Button_Cheering").gameObject;
		_tabButton[_REWARD_TYPE_SCHOOL_LV] = transform.Find("Camera/Anchor/Panel_Button/Button_SchoolLv").gameObject;
		// The stored type must be 0 to 3 or this indexing throws; it ticks the tab that matches
		// the list about to be built.
		_tabButton[_typeReward].GetComponent<UICheckbox>().isChecked = true;
		
		_parent = transform.Find(_ITEM_PASS).gameObject;
		// The starting position and clip range are saved so that ResetScrollPosition can put the
		// list back at the top whenever a tab is rebuilt.
		_baseLocalPosition = _parent.transform.localPosition;
		_baseClipRange = _parent.GetComponent<UIPanel>().clipRange;
		
		
		// 報酬取得
		_requestType = _REQUEST_TYPE_GET_REWARD_DATA;
		// Screen setup continues in OnNetworkResult, so base.CreateScreen is not called here.
		vhs_Controller.root.networkController.GetFestivalRewardData(OnNetworkResult);        
	}
	
	/// <summary>
	/// 画面を開くときに呼ばれる
	/// </summary>
	public override void OnOpenScreen()
	{
		// コネクトエラー時は画面を戻す
		if(_networkerror)
		{
			// After a connection error the opening is ended at once, without running the base
			// opening.
			vhs_Controller.root.screenController.FinishOpenScreen();
			return;
		}
		base.OnOpenScreen();
	}
	
	private void OnNetworkResult(string result)
	{
		// ネットワークエラー
		if (CheckNetworkError(result))
		{
			// Even on error the base screen is still created before control goes back to the
			// previous screen.
			base.CreateScreen();
			vhs_Controller.root.screenController.SetScreen(vhs_Controller.root.screenController.GetLastScreen());
			
			return;
		}
		switch (_requestType)
		{
		case _REQUEST_TYPE_GET_REWARD_DATA:
			// _requestType is set before the second request is sent, so that its reply falls into
			// the next case and not into this one again.
			_requestType = _REQUEST_TYPE_GET_CHEER_ENUM;
			vhs_Controller.root.networkController.GetFestivalCheerEnum(OnNetworkResult);
			break;
		case _REQUEST_TYPE_GET_CHEER_ENUM:
			UpdateButton();
			base.CreateScreen();
			break;
		}
	}
	
	/// <summary>
	/// 各ボタンをセットする
	/// </summary>
	private void UpdateButton()
	{
		// The scroll is reset first, so that a tab switch never leaves the new list scrolled part
		// way down.
		ResetScrollPosition();
		_RewardDataList = new List<RewardData>();
		
		switch(_typeReward)
		{
		case _REWARD_TYPE_POINT:
			_RewardDataList = SetEventPointRewardData();
			break;
		case _REWARD_TYPE_RANK:
			_RewardDataList = SetGroupRankingRewardData();
			break;
		case _REWARD_TYPE_CHEER:
			_RewardDataList = SetCheerStampRewardData();
			break;
		case _REWARD_TYPE_SCHOOL_LV:
			_RewardDataList = SetSchoolLevelRewardData();
			break;
		default:
			_RewardDataList = SetGroupRankingRewardData();
			break;
		}
		
		//既存のボタンはすべて消す
		if(_button != null)
		{
			// Rows from the previous tab are destroyed so that they do not overlap the new rows.
			for (int i = 0; i < _button.Length;i++)
			{
				Destroy(_button[i]);
			}
		}
		
		//報酬データの長さで確保
		_button = new UnityEngine.GameObject[_RewardDataList.Count];
		
		//ボタンを生成
		for (int ButtonCounter = 0; ButtonCounter < _button.Length; ButtonCounter++)
		{
			//プレハブからボタンを生成
			_button[ButtonCounter] = NGUITools.AddChild(_parent,_prefabButton);       
			// Rows stack downward 180 units apart, so row 2 sits at y = -360.
			_button[ButtonCounter].transform.localPosition = new Vector3(0, -_BUTTON_OFFSET * ButtonCounter, 0);
			// Row names are zero-padded to two digits, for example Item_07.
			_button[ButtonCounter].name = _ITEM_LABEL + ButtonCounter.ToString("D2");
		}    
		UpdateItems();
	}
	
	// 各項目情報の整理
	//   条件・報酬の項目を統一化
	
	private List<RewardData> SetEventPointRewardData()
	{
		List<RewardData> list = new List<RewardData>();
		List<staticdata.eventpointreward> sdList;
		staticdata.eventpointreward sd;
		sdList  = vhs_DataPool.root.getEventPointReward(vhs_DataBattleOfficial.root.data.phase);
		int rewardCounter;
		for(rewardCounter = 0; rewardCounter < sdList.Count; rewardCounter++)
		{
			RewardData	dat = new RewardData();
			sd = sdList[rewardCounter];
			
			dat._start = sd.needpoint;
			dat._end = sd.needpoint;
			// itemid and itemcnt are read in step, with the loop bounded by the length of itemid.
			for(int counter = sd.itemid.Length, count = 0;count < counter;count++)
			{
				dat._itemList.Add(sd.itemid[count]);
				dat._numList.Add(sd.itemcnt[count]);
			}
			
			list.Add(dat);
		}
		
		// 指定数遠い順に修正
		list.Sort(
			delegate(RewardData dat1, RewardData dat2)
			{
				// This sorts by required points, largest first: needs of 100, 500 and 300 come out
				// as 500, 300, 100.
				return dat2._start - dat1._start;
			}
		);
		
		return list;
	}
	
	private List<RewardData> SetGroupRankingRewardData()
	{
		List<RewardData> list = new List<RewardData>();
		List<staticdata.grouprankingreward> sdList;
		staticdata.grouprankingreward sd;
		sdList  = vhs_DataPool.root.getGroupRankingReward(vhs_DataBattleOfficial.root.data.phase);
		int rewardCounter;
		for(rewardCounter = 0; rewardCounter < sdList.Count; rewardCounter++)
		{
			RewardData	dat = new RewardData();
			sd = sdList[rewardCounter];
			
			dat._start = sd.start;
			dat._end = sd.end;
			for(int counter = sd.item.Length, count = 0;count < counter;count++)
			{
				dat._itemList.Add(sd.item[count].id);
				dat._numList.Add(sd.item[count].cnt);
			}
			
			list.Add(dat);
		}
		
		// 順位の高い順に並べる
		list.Sort(
			delegate(RewardData dat1, RewardData dat2)
			{
				// This sorts in ascending order, so the range that starts at rank 1 comes first.
				return dat1._start - dat2._start;
			}	
		);
		
		return list;
	}
	
	private List<RewardData> SetCheerStampRewardData()
	{
		List<RewardData> list = new List<RewardData>();
		List<staticdata.eventstampreward> sdList;
		staticdata.eventstampreward sd;
		sdList  = vhs_DataPool.root.getEventStampReward(vhs_DataBattleOfficial.root.data.phase);
		int rewardCounter;
		for(rewardCounter = 0; rewardCounter < sdList.Count; rewardCounter++)
		{
			RewardData	dat = new RewardData();
			sd = sdList[rewardCounter];
			
			dat._start = sd.needstamp;
			dat._end = sd.needstamp;
			// Each stamp reward holds exactly one item and its count.
			dat._itemList.Add(sd.itemid);
			dat._numList.Add(sd.itemcnt);
			
			list.Add(dat);
		}
		
		// 指定数遠い順に修正
		list.Sort(
			delegate(RewardData dat1, RewardData dat2)
			{
				return dat2._start - dat1._start;
			}
		);

		return list;
	}
	
	private List<RewardData> SetSchoolLevelRewardData()
	{
		List<RewardData> list = new List<RewardData>();
		staticdata.schoollevel[] sdList;
		
		sdList = vhs_DataPool.root.getSchoolLevelReward();
		
		int schoolCounter;
		for (schoolCounter = 0; schoolCounter < sdList.Length; schoolCounter++)
		{
			RewardData dat = new RewardData();

			dat._start = sdList[schoolCounter].ID;
			dat._end   = sdList[schoolCounter].ID;
			int count = sdList[schoolCounter].reward_item_id.Length;

			// A level with no reward ids gets no row at all.
			if(count == 0)				continue;	// 報酬項目がないため表示しない
			
			// 各アイテム情報整理
			int rewardCounter;
			for(rewardCounter = 0;rewardCounter < count;rewardCounter++)
			{
				// Zero ids are skipped, and item and count are added together, so the two lists
				// stay aligned.
				if(sdList[schoolCounter].reward_item_id[rewardCounter] == 0)	continue;
				dat._itemList.Add(sdList[schoolCounter].reward_item_id[rewardCounter]);
				dat._numList.Add(sdList[schoolCounter].reward_item_num[rewardCounter]);
			}

			// アイテムなしの場合データは取得しない
			if(dat._itemList.Count == 0)	continue;
			
			list.Add(dat);
		}
		
		// 指定数遠い順に修正
		list.Sort(
			delegate(RewardData dat1, RewardData dat2)
			{
				// Levels are ordered highest first.
				return dat2._start - dat1._start;
			}
		);

		return list;
	}

	/// <summary>
	/// 各アイテムのデータを生成してボタンへ登録する
	/// </summary>
	private void UpdateItems()
	{
		// The row count equals the entry count, because UpdateButton created the rows from this
		// same list.
		for (int ButtonCounter = 0; ButtonCounter < _RewardDataList.Count; ButtonCounter++)
		{
			UpdateRewardTitle(_button[ButtonCounter], _typeReward, _RewardDataList[ButtonCounter]);
			UpdateRewards(_button[ButtonCounter], _RewardDataList[ButtonCounter]);
			
			UpdateGetIcon(_button[ButtonCounter], _typeReward, _RewardDataList[ButtonCounter]);
			
			staticdata.item sd;
			GameObject iconParts = _button[ButtonCounter].transform.Find("Parts_Item").gameObject; 	// アイコン画像挿入場所
			//アイテムがない(ID=0)
			int itemID = _RewardDataList[ButtonCounter]._itemList[_FEATURE_ITEM_INDEX];
			if (itemID == 0) continue;
			
			sd = vhs_DataPool.root.GetSDItemID(itemID);

			if (sd == null) continue;
			GameObject itemIcon = NGUITools.AddChild(iconParts, _prefabItem);
			NGUITools.SetLayer(itemIcon, iconParts.layer);
			// The name takes the form Icon_RRII, for example Icon_0300 for row 3, item 0, and
			// ButtonClicked decodes it.
			itemIcon.name = _ICON_LABEL + ButtonCounter.ToString("D2") + _FEATURE_ITEM_INDEX.ToString("D2");
			vhs_IconImage icon = itemIcon.GetComponent<vhs_IconImage>();
			icon.Initialize(vhs_IconImage.TYPE.ITEM);
			icon.SetImage(sd.itemicon);
		}
    }

	
	//--------------------------------------------------------------------------
	/// <summary>
	/// ボタンが押された時のコールバック。UIで登録する必要アリ。
	/// </summary>
	/// <param name="btnname">Button name.</param>
	//--------------------------------------------------------------------------
	public void ButtonClicked(string btnname)
	{
		switch (btnname)
		{
		case "Button_Back":
			vhs_ScreenController.SCREEN_ID screen = vhs_Controller.root.screenController.GetLastScreen();
			vhs_Controller.root.screenController.SetScreen(screen);
			break;
		case "Button_Point":
			_typeReward = _REWARD_TYPE_POINT;
			UpdateButton();
			break;
		case "Button_Rank":
			_typeReward = _REWARD_TYPE_RANK;
			UpdateButton();
			break;
		case "Button_Cheering":
			_typeReward = _REWARD_TYPE_CHEER;
			UpdateButton();
			break;
		case "Button_SchoolLv":
			_typeReward = _REWARD_TYPE_SCHOOL_LV;
			UpdateButton();
			break;
		default:
			// アイテム詳細表示
			// 番号取得
			string buf1 = btnname.Substring(_ICON_LABEL.Length, 2);
			string buf2 = btnname.Substring((_ICON_LABEL + "00").Length, 2);
			int buttonCounter = int.Parse(buf1);
			int itemCounter = int.Parse(buf2);
			vhs_OpenDetail.OpenItemDetail(_RewardDataList[buttonCounter]._itemList[itemCounter], string.Empty);
			break;
		}
	}
	
	/// <summary>
	/// Hides every suffix part, writes the start number (and the end number for a range), then
	/// moves the tab's suffix to just after the digits using their measured width.
	/// </summary>
	private void UpdateRewardTitle(GameObject goTitle, int type, RewardData reward)
	{
		GameObject goSchoolLevel = goTitle.transform.Find("Parts_Label/Label_SchoolLevel").gameObject;
		GameObject goInterval = goTitle.transform.Find("Parts_Window/Sprite_Interval").gameObject;
		GameObject goNum = goTitle.transform.Find("Parts_Window/Sprite_Num").gameObject;
		GameObject goPoint = goTitle.transform.Find("Parts_Label/Label_Pt").gameObject;
		GameObject goRank = goTitle.transform.Find("Parts_Window/Sprite_Rank").gameObject;
		
		GameObject goNumberStart = goTitle.transform.Find("Parts_Numbers/Numbers_Start").gameObject;
		GameObject goNumberEnd = goTitle.transform.Find("Parts_Numbers/Numbers_End").gameObject;
		vhs_Number numberStart = goNumberStart.GetComponent<vhs_Number>();
		vhs_Number numberEnd = goNumberEnd.gameObject.GetComponent<vhs_Number>();
		
		float width = 0;
		goSchoolLevel.SetActive(false);
		goInterval.SetActive(false);
		goNum.SetActive(false);
		goPoint.SetActive(false);
		goRank.SetActive(false);
		
		numberStart.UpdateNumber(string.Empty + reward._start);
		bool intervalFlg = false;
		// The end number and the interval mark appear only when start and end differ, which only
		// rank data produces.
		if (reward._start != reward._end)
		{
			numberEnd.UpdateNumber(string.Empty + reward._end);
			intervalFlg = true;
		}
		
		switch (type)
		{
		case _REWARD_TYPE_RANK:
			width = numberStart.getWidth();
			if (intervalFlg)
			{
				goInterval.SetActive(true);
				Vector3 posIn = goInterval.transform.localPosition;
				goInterval.transform.localPosition = new Vector3(posIn.x + width, posIn.y, posIn.z);
				// 32 units of space are kept for the interval sprite before the end number is
				// placed.
				width = width + 32;
				
				Vector3 posIe = goNumberEnd.transform.localPosition;
				goNumberEnd.transform.localPosition = new Vector3(posIe.x + width, posIe.y, posIe.z);
				width = width + numberEnd.getWidth();
			}
			goRank.SetActive(true);
			Vector3 posR = goRank.transform.localPosition;
			goRank.transform.localPosition = new Vector3(posR.x + width, posR.y, posR.z);
			
			break;
		case _REWARD_TYPE_POINT:
			width = numberStart.getWidth();
			goPoint.SetActive(true);
			Vector3 posP = goPoint.transform.localPosition;
			goPoint.transform.localPosition = new Vector3(posP.x + width, posP.y, posP.z);
			break;
		case _REWARD_TYPE_CHEER:
			width = numberStart.getWidth();
			goNum.SetActive(true);
			Vector3 posC = goNum.transform.localPosition;
			goNum.transform.localPosition = new Vector3(posC.x + width, posC.y, posC.z);
			break;
		case _REWARD_TYPE_SCHOOL_LV:
			goSchoolLevel.SetActive(true);
			UILabel buf = goSchoolLevel.GetComponent<UILabel>();
			// The width is estimated from the label's x scale times its character count plus 10,
			// so a scale of 20 with 3 characters moves the number 70 units right.
			width = 10 + goSchoolLevel.transform.localScale.x * buf.text.Length;
			
			Vector3 posS = numberStart.transform.localPosition;
			numberStart.transform.localPosition = new Vector3(posS.x + width, posS.y, posS.z);
			break;
		default:
			break;
		}
		
	}
	
	private void UpdateRewards(GameObject button, RewardData reward)
	{
		
		List<int> itemList = reward._itemList;
		List<int> numList  = reward._numList;
		// Each row has three reward slots, numbered 0 to 2 in the child names; all four parts
		// start hidden.
		GameObject[]  itemname = new GameObject[_FEATURE_ITEM_INDEX + 3];
		GameObject[]  itemnum = new GameObject[_FEATURE_ITEM_INDEX + 3];
		GameObject[]  itemPoint = new GameObject[_FEATURE_ITEM_INDEX + 3];
		GameObject[]  itemReward = new GameObject[_FEATURE_ITEM_INDEX + 3];
		for (int itemcounter = 0;itemcounter < itemname.Length;itemcounter++)
		{
			itemname[itemcounter] = button.transform.Find("Parts_Label/Label_RewardName" + itemcounter).gameObject;
			itemnum[itemcounter] = button.transform.Find("Parts_Label/Label_RewardNum" + itemcounter).gameObject;
			itemPoint[itemcounter] = button.transform.Find("Parts_Icon/Texture_PointIcon" + itemcounter).gameObject;
			itemReward[itemcounter] = button.transform.Find("Parts_Numbers/Numbers_Reward" + itemcounter).gameObject;
			
			itemname[itemcounter].SetActive(false);
			itemnum[itemcounter].SetActive(false);
			itemPoint[itemcounter].SetActive(false);
			itemReward[itemcounter].SetActive(false);
		}

		// Item n fills slot n, and its count comes from the same position in _numList.
		for (int itemcounter = 0; itemcounter < itemList.Count; itemcounter++)
		{
			staticdata.item sd = vhs_DataPool.root.GetSDItemID (itemList[itemcounter]);
			// An item missing from the item table leaves its slot hidden.
			if(sd == null) continue;
			string name;
			int flg = sd.ID;
			itemname[itemcounter].SetActive(true);
			itemnum[itemcounter].SetActive(true);
			

			itemname[itemcounter].GetComponent<UILabel>().text = sd.item_name;
			// The count is shown after a fixed prefix string, with thousands separators added.
			name = vhs_DataDialogCommon.STRING_NUM_TIMES_J + vhs_TextFunction.AddComma(numList[itemcounter]);
			itemnum[itemcounter].GetComponent<UILabel>().text = name;
			
		}
	}

	
	private void UpdateGetIcon(GameObject button, int type, RewardData reward)
	{
		// Rank rows return before the get icon is looked up, so it is neither shown nor hidden for
		// them.
		if(type == _REWARD_TYPE_RANK)return;
		GameObject goGetIcon = button.transform.Find("Parts_Icon/Icon_ItemGet").gameObject;
		goGetIcon.SetActive(false);
		
		int standard = 0;
		switch (type)
		{
		case _REWARD_TYPE_POINT:
			standard = vhs_DataBattleOfficial.root.eventEnumResult.win_point;
			break;
		case _REWARD_TYPE_CHEER:
			standard = DATAPOOL.root.cheer_enum_result.accpet_total_num;
			break;
		case _REWARD_TYPE_SCHOOL_LV:
			standard = vhs_DataPool.root.GetSchoolLevel();
			break;
		}
		
		// The row is marked as earned once the player's value reaches its threshold: with
		// win_point 350, the 100 and 300 rows are marked but the 500 row is not.
		if (reward._start <= standard)
		{
			goGetIcon.SetActive(true);
		}
		
	}
	
	private void ResetScrollPosition()
	{
		_parent.transform.localPosition = _baseLocalPosition;
		_parent.GetComponent<UIPanel>().clipRange = _baseClipRange;
	}
}
