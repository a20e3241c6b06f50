/*
 * Shows the player's owned equipment as a grid of icon buttons that can be sorted and long-pressed
 * for details. EquipData wraps one owned item with its static data, its computed stats and one
 * ability sort key per slot, all worked out in its constructor. Initialize builds the list and one
 * button per item, then UpdateItems sorts the list and redraws each icon from the entry at the
 * same index. The sort key picked in vhs_DefineSort drives three switches kept in step: SortData
 * picks the comparator, GetIconBg the icon background, and GetIconNumber the number drawn on it.
 */
#define jp
using System;
using System.Collections.Generic;
using LitJson;

using UnityEngine;
using Mobage;

/*スクリプトの開始*/
public class EquipData : System.ICloneable
{
	/// <summary>
	/// Owned-item record; the constructor accepts null here and then takes stats from the static
	/// data's base values instead.
	/// </summary>
	public costume_t _param;				// アイテムパラメータ
	public staticdata.equip _data;		// アイテムデータ
	public staticdata.battleability _abilitydata;	// アビ
	public int _abilitytype;	// アビリティタイプ
	/// <summary>
	/// Final stat values indexed by DEFINE.COMMON_PARAM, read by the stat comparators and by
	/// GetIconNumber.
	/// </summary>
	public int[] _paramvalue = new int[(int)DEFINE.COMMON_PARAM_MAX];		// 装備時パラメータ

	/// <summary>
	/// Ability sort keys read by SortForAbility, with _abilitysorttype as the index; a smaller key
	/// sorts earlier.
	/// </summary>
	public int[] _abilitysortparam = new int[(int)DEFINE.ABILITY_TYPE_MAX];	// ソート用配列

	public EquipData(costume_t param, staticdata.equip data)
	{
		_param = param;
		_data = data;
		
		// 補正後の装備ステータス算出
		if(param == null){
			for(int i = 0;i < (int)DEFINE.COMMON_PARAM_MAX;i++)
			{
		 		_paramvalue[i] = _data.add[i].num;
		 	}
		}else{
			// -1 stands for no current job and is passed on to CalcEquipParams in that form.
			int musumeType = -1;
			if(vhs_DataCharacter.root._musumejob != null){
				musumeType = vhs_DataCharacter.root._musumejob.job_type;
			}
			_paramvalue = vhs_DataEquip.root.CalcEquipParams(data,_param.level, musumeType);
		}
		_abilitytype = (int)DEFINE.ABILITY_TYPE.NONE;
		// Only the first ability ID is looked up; if no ability is found the type stays NONE.
		_abilitydata = vhs_DataPool.root.GetAbilityDataFromID(_data.ability[0]);
		if(_abilitydata != null){
			_abilitytype = _abilitydata.ability_type;
			_abilitysortparam[_abilitytype] = (int)DEFINE.ABILITY_TYPE_SORT.OTHER;
		}
		int notitem = (int)DEFINE.ABILITY_TYPE_SORT.NONE;
		int nonsort = (int)DEFINE.ABILITY_TYPE_SORT.OTHER;
		int nontype = (int)DEFINE.ABILITY_TYPE.NONE;
		// Example: an ability of type 3 sets slot 3 to NONE and every other slot to 3. With no
		// ability, every slot becomes OTHER except a slot whose index equals the NONE value.
		for(int i = 0;i < _abilitysortparam.Length;i++)
		{
			_abilitysortparam[i] = nonsort;
			if(_abilitytype != nontype){
				_abilitysortparam[i] = _abilitytype;
			}
			if(i == _abilitytype){
				_abilitysortparam[i] = notitem;
			}
		}
	}
	public EquipData(){}

	//複製を作成する
	public object Clone(){
		// The arrays are assigned by reference, so the clone and the original share _paramvalue
		// and _abilitysortparam.
		return new EquipData(){
			_param = this._param,
			_data = this._data,
			_paramvalue = this._paramvalue,
			_abilitydata = this._abilitydata,
			_abilitytype = this._abilitytype,
			_abilitysortparam = this._abilitysortparam
		};
	}
}

public class vhs_BaseEquip : vhs_ScreenBase
{
	public GameObject _prefabButton;					// ボタンのプレハブ
	
	protected GameObject[] _button;						// ボタン
	protected vhs_IconImage[] _icon;					// アイコン
	/// <summary>
	/// Button name prefix; ButtonLongPressed strips it to get the list index back.
	/// </summary>
	protected string _ITEM_LABEL = "Item_";				// アイテムボタン名
	/// <summary>
	/// Up to this many items, the list is shown without a drag panel.
	/// </summary>
	protected int _VIEW_NUM = 20;						// 表示アイテム数
	protected bool _usemask = false;					// マスク時の吹き出し
	protected int _sorttype = 1;						// ソートタイプ
	/// <summary>
	/// Only items whose equiptype equals this value are listed; -1 lists every type.
	/// </summary>
	protected int _equiptype = -1;						// 装備タイプ(-1で全て)
	protected int _buttonnum;							// ボタン数
	protected int _abilitysorttype;						// アビリティソート
	
	// アイテムのパラメータ
	public List<EquipData> _equipdata;				// アイテムパラメータ
	
	public override void CreateScreen()
	{
		base.CreateScreen();
	}
	
	public virtual void Initialize()
	{
		// Registers this screen's sort type first, because SortData, GetIconBg and GetIconNumber
		// all read the selection through it.
		vhs_DefineSort.root.SetSortType(_sorttype);
		// 装備パラメータの作成
		_equipdata = new List<EquipData>();
		costume_t[] param = vhs_DataPool.root.GetEquipParams();	//装備状態を取る
		if(param != null)
		{
			for(int i = 0;i < param.Length;i++)
			{
				// Owned items whose ID has no static data are skipped, so the list can be shorter
				// than the owned array.
				staticdata.equip equipdata = vhs_DataEquip.root.GetEquipDataFromID(param[i].item_id);	// アイテムデータを取る
				if(equipdata == null)continue;
				if(_equiptype != -1 && equipdata.equiptype != _equiptype)continue;// 装備タイプが違う場合は外す
				_equipdata.Add(new EquipData(param[i], equipdata));
			}
		}
		
		// アイテムボタンの作成
		_buttonnum = _equipdata.Count;
		// There is one button per listed item, so button i always draws _equipdata[i].
		_button = new GameObject[_buttonnum];
		_icon = new vhs_IconImage[_buttonnum];
		GameObject goMenu = transform.Find("Camera/Anchor/Panel_Menu").gameObject;
		for(int i = 0;i < _buttonnum;i++)
		{
			_button[i] = NGUITools.AddChild(goMenu, _prefabButton);
			NGUITools.SetLayer(_button[i], goMenu.layer);
			// D3 pads the index to three digits: index 7 becomes "Item_007".
			_button[i].name = _ITEM_LABEL + i.ToString("D3");
			_icon[i] = _button[i].GetComponent<vhs_IconImage>();
			_icon[i].Initialize(vhs_IconImage.TYPE.ITEM);
		}
		

		// 数字関連更新
		Transform numberTransform;
		numberTransform = transform.Find("Camera/Anchor/Panel_Numbers/Numbers_Now");
		// The current count is drawn only if the number object exists; Numbers_Max below follows
		// the same rule.
		if(numberTransform != null) numberTransform.GetComponent<vhs_Number>().UpdateNumber(_buttonnum.ToString(), vhs_Number.NumberColor.BASECOLOR);
		
		int numlimit = vhs_DataPool.root.GetEquipNumLimit();
		numberTransform = transform.Find("Camera/Anchor/Panel_Numbers/Numbers_Max");
		if(numberTransform != null) numberTransform.GetComponent<vhs_Number>().UpdateNumber(numlimit.ToString(), vhs_Number.NumberColor.BASECOLOR);
		numberTransform = null;
		
		//最低20個は綺麗な表示を行う。
		//_VIEW_NUM個以下であればスクロールバーを外す
		if(_buttonnum <= _VIEW_NUM){
			// Removing the draggable panel stops scrolling when every item fits, for example at 20
			// items or fewer.
			UnityEngine.Object.Destroy(goMenu.GetComponent<UIDraggablePanel>());
		}
	}
	
	// アイテムの更新
	public virtual void UpdateItems()
	{
		// With no items there is nothing to sort or draw.
		if(_buttonnum == 0)
		{
			return;
		}
		// Sorting comes before drawing, so icon i always shows the item now at list position i.
		SortData();

		vhs_IconImage.SORT backIcon = GetIconBg();
		for (int i = 0;i < _buttonnum;i++)
		{
			_icon[i].SetImage(_equipdata[i]._data.itemicon, 0);	// アイコンの設定
			// An item counts as equipped when its musume_unique is neither empty nor null. It is
			// marked as the current character's when the IDs match, and as someone else's
			// otherwise.
			if(_equipdata[i]._param.musume_unique != string.Empty && _equipdata[i]._param.musume_unique != null){
				if(vhs_DataCharacter.root._musume != null && vhs_DataCharacter.root._musume.musume_unique == _equipdata[i]._param.musume_unique){
					_icon[i].SetEquipMyself(false);	// 装備中
				}else{
					_icon[i].SetEquipOthers(_usemask);
				}
			}else{
				_icon[i].ReleaseEquip();
				_icon[i].ReleaseCursor();
			}
			bool special = vhs_DataPool.root.CheckSpecialEquipForFestival(_equipdata[i]._data.ID, (int)DEFINE.SPECIAL_FESTIVAL_EVENT);	// イベントによる特別扱いチェック
			_icon[i].SetSpecial(special);		// 特殊演出をかける
			// The limit-break count comes from the owned record.
			_icon[i].SetLimit(_equipdata[i]._param.limit_num);	// 限界突破
			int iconNumber = GetIconNumber(_equipdata[i]);		// 数字の処理分け
			_icon[i].SetNumber(backIcon, iconNumber);
			// マスク時の相性を表示
			bool isCompatibility = false;
			if(vhs_DataCharacter.root._musumejob != null){
				// The item is marked compatible when the current job type is found anywhere in its
				// recommend_job list.
				for(int j = 0;j < _equipdata[i]._data.recommend_job.Length;j++){
					if(vhs_DataCharacter.root._musumejob.job_type == _equipdata[i]._data.recommend_job[j]){
						isCompatibility = true;
					}
				}
			}
			_icon[i].SetCompatibility(isCompatibility);
		}
	}
	
	// アイテムボタンが押されたとき
	public virtual void ButtonClicked(string btnname)
	{
		switch(btnname)
		{
		case "Button_Sort":
			// The sort dialog calls OnSort when it closes, which sorts again and redraws.
			vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_SORT, OnSort);
			break;
		}
	}
	
	// アイテムボタンが長押しされた
	public virtual void ButtonLongPressed(string btnname)
	{
		int i;
		// Example: "Item_007" minus the "Item_" prefix parses to 7, the item now at that sorted
		// position.
		i = int.Parse(btnname.Substring(_ITEM_LABEL.Length));
		vhs_OpenDetail.OpenItemDetail(_equipdata[i]._param.item_id, _equipdata[i]._param.costume_unique);
	}
	
	//ソートの選択が終わったら裏からの通知
	public virtual void OnSort(string result = "")
	{
		UpdateItems();
	}
	
	///////////////////////////
	//// otherFunction
	// ソート処理
  	public void SortData()
    {
		// A key not listed below leaves the list in its current order.
		string sorttype = vhs_DefineSort.root.GetSelected(_sorttype);
		switch(sorttype)
		{
		case "acquisition":
			_equipdata.Sort(SortForACQUISITION);
			break;
		case "grade":
			_equipdata.Sort(SortForGRADE);
			break;

		case "physical":
			_equipdata.Sort(SortForPHYSICAL);
			break;
			
		case "fighting":
			_equipdata.Sort(SortForFIGHTING);
			break;
			
		case "intelligence":
			_equipdata.Sort(SortForINTELLIGENCE);
			break;
			
		case "charming":
			_equipdata.Sort(SortForCHARMING);
			break;
			
		case "elegant":
			_equipdata.Sort(SortForELEGANT);
			break;

		case "level":
			_equipdata.Sort(SortForLevel);
			break;

		// _abilitysorttype must be set before Sort, because SortForAbility reads it for every
		// comparison.
		case "abirity_buff":
			_abilitysorttype = (int)DEFINE.ABILITY_TYPE_SORT.BUFF;
			_equipdata.Sort(SortForAbility);
			break;
		case "abirity_debuff":
			_abilitysorttype = (int)DEFINE.ABILITY_TYPE_SORT.DEBUFF;
			_equipdata.Sort(SortForAbility);
			break;
		case "abirity_counter_buff":
			_abilitysorttype = (int)DEFINE.ABILITY_TYPE_SORT.COUNTER_BUFF;
			_equipdata.Sort(SortForAbility);
			break;
		case "abirity_counter_debuff":
			_abilitysorttype = (int)DEFINE.ABILITY_TYPE_SORT.COUNTER_DEBUFF;
			_equipdata.Sort(SortForAbility);
			break;
		case "abirity_xcounter_buff":
			_abilitysorttype = (int)DEFINE.ABILITY_TYPE_SORT.XCOUNTER_BUFF;
			_equipdata.Sort(SortForAbility);
			break;
		case "abirity_xcounter_debuff":
			_abilitysorttype = (int)DEFINE.ABILITY_TYPE_SORT.XCOUNTER_DEBUFF;
			_equipdata.Sort(SortForAbility);
			break;
		case "abirity_point_up":
			_abilitysorttype = (int)DEFINE.ABILITY_TYPE_SORT.POINT_UP;
			_equipdata.Sort(SortForAbility);
			break;
		case "abirity_money_up":
			_abilitysorttype = (int)DEFINE.ABILITY_TYPE_SORT.MONEY_UP;
			_equipdata.Sort(SortForAbility);
			break;
		}
	}
	
    // IconImageのソートタイプ
    public vhs_IconImage.SORT GetIconBg()
    {
		string sorttype = vhs_DefineSort.root.GetSelected(_sorttype);
		switch(sorttype)
		{
		case "acquisition":
			// Acquisition order sorts by stamp but draws the level background and the level
			// number.
			return vhs_IconImage.SORT.LEVEL;

		case "grade":
			return vhs_IconImage.SORT.GRADE;

		case "physical":
			return vhs_IconImage.SORT.PHYSICAL;
			
		case "fighting":
			return vhs_IconImage.SORT.FIGHTING;
			
		case "intelligence":
			return vhs_IconImage.SORT.INTELLIGENCE;
			
		case "charming":
			return vhs_IconImage.SORT.CHARMING;
			
		case "elegant":
			return vhs_IconImage.SORT.ELEGANT;

		case "level":
			return vhs_IconImage.SORT.LEVEL;

		case "abirity_buff":
		case "abirity_debuff":
		case "abirity_counter_buff":
		case "abirity_counter_debuff":
		case "abirity_xcounter_buff":
		case "abirity_xcounter_debuff":
		case "abirity_point_up":
		case "abirity_money_up":
            return vhs_IconImage.SORT.ABILITY;
		}
        // Unknown keys fall back to the ID background, and GetIconNumber returns 0 for them.
        return vhs_IconImage.SORT.ID;
    }

    // IconImageに表示するの数字を返す
    public int GetIconNumber(EquipData equipdata)
    {
		string sorttype = vhs_DefineSort.root.GetSelected(_sorttype);
		switch(sorttype)
		{
		case "acquisition":
			return equipdata._param.level;

		case "grade":
			return equipdata._data.grade;

		case "physical":
			return equipdata._paramvalue[(int)DEFINE.COMMON_PARAM.PHYSICAL];
			
		case "fighting":
			return equipdata._paramvalue[(int)DEFINE.COMMON_PARAM.FIGHTING];
			
		case "intelligence":
			return equipdata._paramvalue[(int)DEFINE.COMMON_PARAM.INTELLIGENCE];
			
		case "charming":
			return equipdata._paramvalue[(int)DEFINE.COMMON_PARAM.CHARMING];
			
		case "elegant":
			return equipdata._paramvalue[(int)DEFINE.COMMON_PARAM.ELEGANT];
			
		case "level":
			return equipdata._param.level;
			
		case "abirity_buff":
		case "abirity_debuff":
		case "abirity_counter_buff":
		case "abirity_counter_debuff":
		case "abirity_xcounter_buff":
		case "abirity_xcounter_debuff":
		case "abirity_point_up":
		case "abirity_money_up":
			return equipdata._abilitytype;

		}
        return 0;
    }

	/// <summary>
	/// Tie-breaker for every comparator: ascending static ID, then ascending costume_unique.
	/// </summary>
	private int SortForDefault(EquipData a, EquipData b)
	{
		int retval;
		retval = a._data.ID.CompareTo(b._data.ID);
		if(retval == 0){
			retval = a._param.costume_unique.CompareTo(b._param.costume_unique);
		}
		return retval;
	}
	private int SortForACQUISITION(EquipData a, EquipData b)
	{
		int retval;
		// Larger stamp first, since b is compared to a.
		retval = b._param.stamp.CompareTo(a._param.stamp);
		if(retval != 0)return retval;
		return SortForDefault(a,b);
	}
	private int SortForGRADE(EquipData a, EquipData b)
	{
		int retval;
		// Descending: grades 5 and 3 give 3.CompareTo(5) = -1, so grade 5 comes first. The stat
		// and level comparators below follow the same pattern.
		retval = b._data.grade.CompareTo(a._data.grade);
		if(retval != 0)return retval;
		return SortForDefault(a,b);
	}
	private int SortForPHYSICAL(EquipData a, EquipData b)
	{
		int retval;
		retval = b._paramvalue[(int)DEFINE.COMMON_PARAM.PHYSICAL].CompareTo(a._paramvalue[(int)DEFINE.COMMON_PARAM.PHYSICAL]);
		if(retval != 0)return retval;
		return SortForDefault(a,b);
	}
	private int SortForFIGHTING(EquipData a, EquipData b)
	{
		int retval;
		retval = b._paramvalue[(int)DEFINE.COMMON_PARAM.FIGHTING].CompareTo(a._paramvalue[(int)DEFINE.COMMON_PARAM.FIGHTING]);
		if(retval != 0)return retval;
		return SortForDefault(a,b);
	}
	private int SortForINTELLIGENCE(EquipData a, EquipData b)
	{
		int retval;
		retval = b._paramvalue[(int)DEFINE.COMMON_PARAM.INTELLIGENCE].CompareTo(a._paramvalue[(int)DEFINE.COMMON_PARAM.INTELLIGENCE]);
		if(retval != 0)return retval;
		return SortForDefault(a,b);
	}
	private int SortForCHARMING(EquipData a, EquipData b)
	{
		int retval;
		retval = b._paramvalue[(int)DEFINE.COMMON_PARAM.CHARMING].CompareTo(a._paramvalue[(int)DEFINE.COMMON_PARAM.CHARMING]);
		if(retval != 0)return retval;
		return SortForDefault(a,b);
	}
	private int SortForELEGANT(EquipData a, EquipData b)
	{
		int retval;
		retval = b._paramvalue[(int)DEFINE.COMMON_PARAM.ELEGANT].CompareTo(a._paramvalue[(int)DEFINE.COMMON_PARAM.ELEGANT]);
		if(retval != 0)return retval;
		return SortForDefault(a,b);
	}
	private int SortForLevel(EquipData a, EquipData b)
	{
		int retval;
		retval = b._param.level.CompareTo(a._param.level);
		if(retval != 0)return retval;
		return SortForDefault(a,b);
	}
	private int SortForAbility(EquipData a, EquipData b)
	{
		int retval;
		// Ascending on the chosen key, so an item whose own ability type equals that slot (key
		// NONE) can come ahead of the rest.
		retval = a._abilitysortparam[_abilitysorttype].CompareTo(b._abilitysortparam[_abilitysorttype]);
		if(retval != 0)return retval;
		// Ties fall back to grade descending and then the default ID order.
		return SortForGRADE(a,b);
	}
}
/*スクリプトの終わり*/
