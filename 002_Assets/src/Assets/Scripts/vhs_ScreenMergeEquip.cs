/*
 * Shows the preview screen for an equipment merge: the chosen base item, up to five material
 * items, the EXP gain, the coin cost and the parameter rises. All of its data comes from the
 * shared vhs_DataMerge.root record, whose base, material list and limit-break flag are filled in
 * by the base and material selection screens. CreateScreen builds the icons and calls
 * CalculateExp, which fills the EXP, level, limit-break, cost and caution fields that the gauges,
 * labels and confirm dialog then read. Pressing merge opens a confirm dialog; OnFinalCheck checks
 * the player's money and sends either a normal merge or a limit-break request, and OnMergeEquip
 * stores the result and moves to the event player screen.
 */
using UnityEngine;

public class vhs_ScreenMergeEquip : vhs_ScreenBase
{
	// 武具のアイコン名
	private const string _ICON_NAME = "Icon_";
	// 武具合成素材として使えるアイコン数の最大値
	private const int _MAX_ICON_SLOT_NUM = 5;
	// パラメータ項目数
	private const int _PARAM_MAX = 5;
	// 現在レベルの左端の位置
	private const float _OFFSET_POSX = 58.0f;

	// パネルアイコンPrefab
	public GameObject _prefabIcon;
	// 上昇矢印Prefab
	public GameObject _prefabArrow;
	// EXP加算オブジェクト
	public GameObject _numexpnext;
	// 現在EXPオブジェクト
	public GameObject _numexpnow;
	// 加算EXPオブジェクト
	public GameObject _numexpplus;
	// 消費金額オブジェクト
	public GameObject _nummoney;
	// 名称ラベルオブジェクト
	public GameObject _labelname;
	// 現在ゲージオブジェクト
	public GameObject _gaugenow;
	// 加算ゲージオブジェクト
	public GameObject _gaugeplus;
	// 最大レベルオブジェクト
	public GameObject _levelmax;
	// 特殊効果名称
	public 	GameObject _abilityname;
	// 特殊効果テキスト
	public	GameObject _abilitytext;
	// 特殊効果アイコン
	public	GameObject _abilityicon;
	// 項目値（数値）
	public	GameObject[]	_numparams;
	// 項目値（加算）
	public	GameObject[]	_upparams;
	// アイコン背景
	public	GameObject[]	_iconbg;
	// IconImage（ベース）
	private	vhs_IconImage	_iconB;
	// IconImage(素材)
	private	vhs_IconImage[]	_iconM;
	// 項目矢印
	private	vhs_UpArrow[]	_arrows;
	// ベースレベルの最小EXP
	private int		_expB;
	// ベースレベルの最大EXP
	private	int		_expT;
	// 加算EXP
	private	int		_expplus;
	// 現在EXP
	private	int		_expnow;
	// 加算後EXP
	private	int		_expnext;
	// 現在レベル
	private	int		_levelnow;
	// 加算後レベル
	private	int		_levelnext;
	// レベル最大か
	private	bool	_islevelmax;
	// 消費金額
	private int		_money;
	// 消費金額（3桁区切り）
	private string	_viewmoney;
	// 加算EXP（+付き）
	private string	_viewexp;
	// 限界突破素材として適用後の限界突破数
	private int		_lbnextlimit;
	// 限界突破適用後の生データの限界突破数
	private int		_lbnext;
	// 注意文用変数
	bool			_cautionhighgrade;
	/// <summary>
	/// These caution flags are only ever set to true, inside CalculateExp, so a single matching
	/// material is enough to raise one; ButtonClicked reads them when it builds the confirm dialog
	/// text.
	/// </summary>
	bool			_cautionlimitbreak;
	bool			_cautionsamematerial;
	
	/// <summary>
	/// 初期化時
	/// </summary>
	public override void CreateScreen()
	{
		// 通常強化と限界突破の場合でPlacetypeを入れ替える
		if(vhs_DataMerge.root._limitbreak == true)
		{
			vhs_Controller.root.mainStatus.SetBoard("place_menu_limit_break");
		}
		else
		{
			vhs_Controller.root.mainStatus.SetBoard("place_strengthening");
		}
		
		vhs_Controller.root.screenController.PlaceBoardEnabled(true);
		
		// ベースアイテムのパラメータを反映
		_numparams[0].GetComponent<vhs_Number>().UpdateNumber(vhs_DataMerge.root._equipbase._paramvalue[0].ToString(), vhs_Number.NumberColor.BASECOLOR);
		_numparams[1].GetComponent<vhs_Number>().UpdateNumber(vhs_DataMerge.root._equipbase._paramvalue[1].ToString(), vhs_Number.NumberColor.BASECOLOR);
		_numparams[2].GetComponent<vhs_Number>().UpdateNumber(vhs_DataMerge.root._equipbase._paramvalue[2].ToString(), vhs_Number.NumberColor.BASECOLOR);
		_numparams[3].GetComponent<vhs_Number>().UpdateNumber(vhs_DataMerge.root._equipbase._paramvalue[3].ToString(), vhs_Number.NumberColor.BASECOLOR);
		_numparams[4].GetComponent<vhs_Number>().UpdateNumber(vhs_DataMerge.root._equipbase._paramvalue[4].ToString(), vhs_Number.NumberColor.BASECOLOR);
		// 武具名称
		_labelname.GetComponent<UILabel>().text = vhs_DataMerge.root._equipbase._data.equipbname;
		
		// ベースのアイコン表示
		GameObject parent = transform.Find("Camera/Anchor/Panel_Icon/Icon_Base").gameObject;
		// AddChild places the icon under the slot object, and SetLayer moves it onto the slot's
		// layer so the NGUI camera of that panel draws it; the name "Icon_Base" is the button name
		// that ButtonClicked matches.
		GameObject obj = NGUITools.AddChild(parent, _prefabIcon);
		NGUITools.SetLayer(obj, parent.layer);
		obj.name = "Icon_Base";
		_iconB = obj.GetComponent<vhs_IconImage>();
		// コライダーを無効にしておく
		_iconB.SetButtonDisabled();
		// アイテムのアイコンを設定
		_iconB.Initialize(vhs_IconImage.TYPE.ITEM);
		// 画像の設定
		_iconB.SetImage(vhs_DataMerge.root._equipbase._data.itemicon);
		// 現在のレベルを表示
		_iconB.SetNumber(vhs_IconImage.SORT.LEVEL, vhs_DataMerge.root._equipbase._param.level);

		// SetLimit gets the base item's current limit-break count, which the icon shows as its
		// limit-break frame.
		_iconB.SetLimit(vhs_DataMerge.root._equipbase._param.limit_num);

		// 特殊効果
		_abilityname.GetComponent<UILabel>().text = vhs_TextFunction.ABILITY_NONE;
		_abilitytext.GetComponent<UILabel>().text = "";
		_abilityicon.SetActive(false);
		// Only the first ability slot is read, and 0 means no ability. The labels were set to the
		// no-ability text just above, so an ID that GetAbilityDataFromID cannot resolve to data
		// leaves that text in place.
		int abilityid = vhs_DataMerge.root._equipbase._data.ability[0];
		if(abilityid != 0)
		{
			staticdata.battleability data = vhs_DataPool.root.GetAbilityDataFromID(abilityid);
			if(data != null)
			{
				_abilityname.GetComponent<UILabel>().text = data.abilityname;
				_abilitytext.GetComponent<UILabel>().text = data.text;
				_abilityicon.SetActive(true);
				string name = "icon_ability_" + data.abilityicon;
				// The ability texture is fetched by the name "icon_ability_" plus the ability's
				// icon value, through the loader that the download manager hands out.
				_abilityicon.GetComponent<UITexture>().mainTexture = (Texture)VGDownloader.DownloadManager.GetTextureLoader()(name, "");
			}
		}
		
		// 素材のアイコン表示
		int num = vhs_DataMerge.root._equipmaterial.Count;
		// One icon per selected material, placed under the slot objects Icon_00, Icon_01 and so
		// on; the "D2" format must stay in step with the "Icon_00" to "Icon_04" cases in
		// ButtonClicked.
		_iconM = new vhs_IconImage[num];
		for(int i = 0; i < num; ++i)
		{
			// 生成場所
			parent = transform.Find("Camera/Anchor/Panel_Icon/Icon_" + i.ToString("D2")).gameObject;
			
			// 限界突破時ポジション調整
			if(vhs_DataMerge.root._limitbreak == true)
			{
				// In limit-break mode each used slot is moved 58 units to the right; the same
				// shift is given to the slot backgrounds below, so icons and backgrounds stay
				// lined up.
				parent.transform.localPosition = new Vector3(parent.transform.localPosition.x + _OFFSET_POSX, parent.transform.localPosition.y, parent.transform.localPosition.z);
			}
			
			obj = NGUITools.AddChild(parent, _prefabIcon);
			NGUITools.SetLayer(obj, parent.layer);
			// The icon takes the same name as its slot (for example "Icon_03"), which is the
			// string ButtonClicked receives when it is tapped.
			obj.name = _ICON_NAME + i.ToString("D2");
			_iconM[i] = obj.GetComponent<vhs_IconImage>();
			// コライダーを無効にしておく
			_iconM[i].SetButtonDisabled();
			// アイテムのアイコンを設定
			_iconM[i].Initialize(vhs_IconImage.TYPE.ITEM);
			// 画像の設定
			_iconM[i].SetImage(vhs_DataMerge.root._equipmaterial[i]._data.itemicon);
			// 現在のレベルを表示
			_iconM[i].SetNumber(vhs_IconImage.SORT.LEVEL, vhs_DataMerge.root._equipmaterial[i]._param.level);
			
			_iconM[i].SetLimit(vhs_DataMerge.root._equipmaterial[i]._param.limit_num);
		}
		
		// 限界突破時レイアウト変更
		if(vhs_DataMerge.root._limitbreak == true)
		{
			// All five backgrounds are shifted, and then the fifth is hidden, so in limit-break
			// mode only four background slots are shown.
			for(int i = 0; i < _MAX_ICON_SLOT_NUM; ++i)
			{
				_iconbg[i].transform.localPosition = new Vector3(_iconbg[i].transform.localPosition.x + _OFFSET_POSX, _iconbg[i].transform.localPosition.y, _iconbg[i].transform.localPosition.z);
			}
			// 最後のアイコン背景を切る
			_iconbg[4].SetActive(false);
		}
		
		// EXPを計算
		CalculateExp();
		// CalculateExp has to run before this point, because the max-level flag, the EXP bounds
		// and the display strings used below are only filled in there.
		if(_islevelmax == true)
		{
			_levelmax.SetActive(true);
			_numexpnext.SetActive(false);
			// ゲージの量は変わらない
			_gaugenow.GetComponent<UISlider>().sliderValue = 1.0f;
			// ゲージの量は変わらない
			_gaugeplus.GetComponent<UISlider>().sliderValue = 0.0f;
		}
		else
		{
			_levelmax.SetActive(false);
			// The number shown is the EXP still needed to reach the next level. For example, with
			// the next level starting at 200 and a current EXP of 150, it shows 50. Both gauges
			// measure from the current level's start EXP: with a start of 100 and 150 EXP now, the
			// current gauge is at 0.5.
			_numexpnext.GetComponent<vhs_Number>().UpdateNumber((_expT - _expnow).ToString(), vhs_Number.NumberColor.BASECOLOR);
			// ゲージは現在のレベルでの最小経験値から開始して次の経験値が100%
			_gaugenow.GetComponent<UISlider>().sliderValue = (float)(_expnow - _expB) / (float)(_expT - _expB);
			// ゲージは現在のレベルでの最小経験値から開始して次の経験値が100%
			_gaugeplus.GetComponent<UISlider>().sliderValue = (float)(_expnext - _expB) / (float)(_expT - _expB);
		}
		// 現在EXP
		_numexpnow.GetComponent<vhs_Number>().UpdateNumber(_expnow.ToString(), vhs_Number.NumberColor.BASECOLOR);
		// 加算EXP
		_numexpplus.GetComponent<vhs_Number>().UpdateNumber(_viewexp, vhs_Number.NumberColor.BASECOLOR);
		// 消費金額
		_nummoney.GetComponent<vhs_Number>().UpdateNumber(_viewmoney, vhs_Number.NumberColor.BASECOLOR);
		
		// 上昇数値の矢印/加算数値	
		int[] nextparam = vhs_DataEquip.root.CalcEquipParams(vhs_DataMerge.root._equipbase._data, _levelnext);
		// 配列の確保
		_arrows = new vhs_UpArrow[_PARAM_MAX];
		// An arrow is made under each of the five plus-value labels. Each arrow is kept in
		// _arrows, but only those whose parameter will rise get a "+" value and the alpha tween.
		for(int i = 0; i < _PARAM_MAX; ++i)
		{
			// 矢印を生成
			GameObject go = (GameObject)Instantiate(_prefabArrow, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity);
			go.transform.parent = _upparams[i].transform;
			// NGUIのLAYERを設定
			NGUITools.SetLayer(go, _upparams[i].layer);
			
			// 位置とスケールを設定
			go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			// The fixed local offset places the arrow to the left of its plus-value label;
			// localScale is reset to 1 first so the parent's scale does not change the arrow's
			// size.
			go.transform.localPosition = new Vector3(-60.0f, -10.0f, 1.0f);

			vhs_UpArrow arrow = go.GetComponent<vhs_UpArrow>();
			// 初期化
			arrow.Initialize(go);
			// 参照を確保
			_arrows[i] = arrow;
			// 上がっているか確認
			if(vhs_DataMerge.root._equipbase._paramvalue[i] < nextparam[i])
			{
				// UILabelの設定
				_upparams[i].GetComponent<vhs_Number>().UpdateNumber("+" + (nextparam[i] - vhs_DataMerge.root._equipbase._paramvalue[i]).ToString(), vhs_Number.NumberColor.BASECOLOR);
				// nextparam comes from CalcEquipParams at the predicted level _levelnext. For
				// example, a current value of 120 and a predicted value of 135 shows "+15"; equal
				// or lower values leave the label and arrow untouched.
				arrow.SetTweenAlphaAction();
			}
		}
		
		int lbnum = vhs_DataMerge.root._equipbase._param.limit_num;
		int lbmaxnum = vhs_DataMerge.root._equipbase._data.limit_add_num;
		
		int lvmax = vhs_DataMerge.root._equipbase._data.maxlv;
		int lbaddlv = vhs_DataMerge.root._equipbase._data.limit_add_lv;
		// An item with no limit-break capacity (limit_add_num 0) gets an empty limit-break label
		// instead of a count.
		if(lbmaxnum == 0)
		{
			// ラベル　限界突破
			transform.Find("Camera/Anchor/Panel_Label/Label_LimitBreak").GetComponent<UILabel>().text = string.Empty;
		}
		else
		{
			// ラベル　限界突破
			transform.Find("Camera/Anchor/Panel_Label/Label_LimitBreak").GetComponent<UILabel>().text = vhs_TextFunction.GetLimitBreak(lbnum, lbmaxnum);
		}
		
		// ラベル　限界突破ポイント
		if(vhs_DataMerge.root._limitbreak == true)
		{
			// Both level labels get the clamped count _lbnextlimit, so a preview never shows more
			// limit breaks than the item allows.
			transform.Find("Camera/Anchor/Panel_Label/Label_LimitLevel").GetComponent<UILabel>().text = vhs_TextFunction.GetLimitBreakLevel(lvmax, lbnum, _lbnextlimit, lbaddlv, lbmaxnum);
		}
		else
		{
			transform.Find("Camera/Anchor/Panel_Label/Label_LimitLevel").GetComponent<UILabel>().text = vhs_TextFunction.GetLimitLevel(lvmax, lbnum, _lbnextlimit, lbaddlv, lbmaxnum);
		}
		// 素材が無ければ合成ボタンを無効にする
		if(num == 0)
		{
			// With no materials, CalculateExp gave 0 EXP and 0 cost, so the merge button is turned
			// off.
			transform.Find("Camera/Anchor/Panel_Button/Button_Merge").GetComponent<UIButton>().isEnabled = false;
		}

		// The base class setup runs last, after every icon, label and gauge has been filled in.
		base.CreateScreen();
	}
	
	/// <summary>
	/// EXPを計算
	/// </summary>
	private void CalculateExp()
	{
	    // データを初期化
	    int growthtable = vhs_DataMerge.root._equipbase._data.growthtable;
	    int etype = vhs_DataMerge.root._equipbase._data.equiptype;
	    int lvmax = vhs_DataMerge.root._equipbase._data.maxlv;
	    _levelnow = vhs_DataMerge.root._equipbase._param.level;
	    // _islevelmax sets the rest of the preview. At max level the target EXP is the current
	    // level's start and the level stays the same. Otherwise the level is predicted from
	    // _expnow + _expplus, and if that reaches maxlv it is capped there, with the EXP set to
	    // the start of that level.
	    _islevelmax = (_levelnow >= lvmax) ? true : false;
		// ベース武器の限界突破数を入れておく
		_lbnext = vhs_DataMerge.root._equipbase._param.limit_num;

		// 現在レベルの開始EXP
	    _expB = vhs_DataPool.root.GetEquipExpFromLevel(_levelnow, growthtable);
	    // 次レベル(最大なら現在レベル)
	    int nextlevel = (_islevelmax == true) ? _levelnow : _levelnow + 1;
	    // 次レベルの開始EXP
	    _expT = vhs_DataPool.root.GetEquipExpFromLevel(nextlevel, growthtable);
	    // 現在EXP
	    _expnow = vhs_DataMerge.root._equipbase._param.exp;
	    // 加算EXPを計算
	    _expplus = 0;
	    // 消費通貨を計算：(500 + (武具レベル - 1) × 250) × 素材の数
	    _money = 0;
	    // Each material adds mixbonus plus a level bonus of mixbonus × level / 10 (integer
	    // division), and the level bonus is raised by 150% when the equipment type matches the
	    // base. The cost is worked out after the loop as (500 + (base level − 1) × 250) × material
	    // count.
	    for(int i = 0; i < vhs_DataMerge.root._equipmaterial.Count; ++i)
	    {
	        // 追加経験値
	        int bonus = vhs_DataMerge.root._equipmaterial[i]._data.mixbonus;
	        int lvmul = vhs_DataMerge.root._equipmaterial[i]._param.level;
	        // 10で割ってます
	        int subbonus = (bonus * lvmul) / 10;
	        if(vhs_DataMerge.root._equipmaterial[i]._data.equiptype == etype)
	        {
	            // 同じ種類なら150%
	            subbonus = (subbonus * 150) / 100;
	        }
	        // Example: mixbonus 100 at level 5 gives a level bonus of 500 / 10 = 50, raised to 75
	        // for a matching type, for 175 in total. A mixbonus of 7 at level 1 gives a level
	        // bonus of 0, so the total is 7.
	        int totalbonus = bonus + subbonus;
	        _expplus += totalbonus;
		
			// 限界突破素材として使用された時
			if(vhs_DataMerge.root._limitbreak == true)
			{
				// Every material with the same data ID as the base counts as one more limit break;
				// the total may go past the item's limit here and is clamped after the loop.
				if(vhs_DataMerge.root._equipbase._data.ID == vhs_DataMerge.root._equipmaterial[i]._data.ID)
				{
					_lbnext++;
				}
			}
			
			// レアリティで出すか出さないか
	        if(vhs_DataMerge.root._equipmaterial[i]._data.grade >= 3)
	        {
				// A grade of 3 or more raises the high-grade caution.
				_cautionhighgrade = true;
			}
			// 限界突破済みの素材がある時
			if(vhs_DataMerge.root._equipmaterial[i]._param.limit_num > 0)
	        {
				_cautionlimitbreak = true;
	        }
			// 同じ装備の時
			if(vhs_DataMerge.root._equipbase._data.ID == vhs_DataMerge.root._equipmaterial[i]._data.ID)
	        {
				_cautionsamematerial = true;
			}
	    }
		
		// 加算後LimitBreak数を更新する
		_lbnextlimit = _lbnext;
		// 上限を超えていたら制限して入れる
		if(_lbnextlimit > vhs_DataMerge.root._equipbase._data.limit_add_num)
		{
			// Example: a base at 1 limit break with limit_add_num 2, given three matching
			// materials, reaches _lbnext 4, and the displayed count is clamped to 2.
			_lbnextlimit = vhs_DataMerge.root._equipbase._data.limit_add_num;
		}

	    // 加算後EXP
	    _expnext = _expnow + _expplus;
	    // 消費通貨を計算して入れる
		// (500 + (武具レベル - 1) × 250) × 素材の数
		_money = (500 + (_levelnow - 1) * 250) * vhs_DataMerge.root._equipmaterial.Count;

		// 加算後EXPが最大未満か
		if(_islevelmax == true)
		{
			// 初期値(最小の残量を入れておく)
			_expnext = _expB;
			// レベルはそのままで良い
			_levelnext = _levelnow;
		} 
		else
		{
			// 加算後のレベルを予測して入れる
			_levelnext = vhs_DataPool.root.GetEquipLevelFromExp(_expnext, growthtable);
			// 加算後レベルが最大に達したら
			if(_levelnext >= lvmax)
			{
				// レベルを最大値で固定する！
				_levelnext = lvmax;
				// 経験値を最大レベルの経験値にする!
				_expnext = vhs_DataPool.root.GetEquipExpFromLevel(_levelnext, growthtable);
			}
		}

	   	// EXPを文字列に変換
		_viewexp = string.Empty;
		if(_expplus > 0)
		{
			// The EXP string stays empty when nothing is gained, so the plus-EXP number shows no
			// "+0".
			_viewexp = "+" + _expplus.ToString();
		}
		
		// 金額を変換
		_viewmoney = string.Empty;
		// Example: a base at level 3 with two materials costs (500 + 2 × 250) × 2 = 2000, which is
		// shown with a leading minus after AddComma formats it; with no materials the cost is 0
		// and the string stays empty.
		if(_money > 0)
		{
			_viewmoney = "-" + vhs_TextFunction.AddComma(_money);
		}
	}
	
	/// <summary>
	/// ボタン押下時の処理
	/// </summary>
	public void ButtonClicked(string btnname)
	{
		// The button name is the tapped object's name, so the icon cases depend on the names given
		// in CreateScreen.
		switch(btnname)
		{
		case "Button_Back":
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_MERGE_EQUIP_BASE);
			break;
		case "Button_Material":
			// 素材選択
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_MERGE_EQUIP_MATERIAL);
			break;
		case "Button_Merge":
			// 確認ダイアログ
			string caution = "\n\n";
			if(_cautionhighgrade == true)
			{
				caution = vhs_DataDialogCommon.CAUTION_HIGH_GRADE;
			}
			// 限界突破でない時のみ同じ武具文章を出す
			if((vhs_DataMerge.root._limitbreak == false) && (_cautionsamematerial == true))
			{
				caution = vhs_DataDialogCommon.CAUTION_SAME_MATERIAL;
			}
			if(_cautionlimitbreak == true)
			{
				caution = vhs_DataDialogCommon.CAUTION_LIMIT_BREAK;
			}
			// These placeholders in the CHECK_MERGE_EQUIP text are replaced with the caution text,
			// the raw EXP gain and the comma-formatted cost.
			vhs_DataDialogCommon.ReplaceTable[] replacetable = {
				new vhs_DataDialogCommon.ReplaceTable("$CAUTION$", caution),
				new vhs_DataDialogCommon.ReplaceTable("$EXP$", _expplus.ToString()),
				new vhs_DataDialogCommon.ReplaceTable("$MONEY$", vhs_TextFunction.AddComma(_money)),
			};
			vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.CHECK_MERGE_EQUIP, replacetable);
			// The dialog reports the pressed button name back to OnFinalCheck.
			vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON, OnFinalCheck);
			break;
		case "Icon_Base":
			SetEquipDetail(vhs_DataMerge.root._equipbase);
			break;
		case "Icon_00":
		case "Icon_01":
		case "Icon_02":
		case "Icon_03":
		case "Icon_04":
			// The slot number is the part after "Icon_": "Icon_03".Substring(5) gives "03", which
			// parses to 3 and indexes the material list.
			int n = int.Parse(btnname.Substring(_ICON_NAME.Length));
			SetEquipDetail (vhs_DataMerge.root._equipmaterial[n]);
			break;
		}
	}
	
	/// <summary>確認ダイアログのボタン押下時処理</summary>
	public void OnFinalCheck(string buttonname)
	{
		// The confirm dialog is closed first, whichever button was pressed.
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);
		switch(buttonname)
		{
		case "Button_Cancel":
			// キャンセル処理
			break;
		case "Button_Back":
			break;
		// Any button other than cancel or back counts as a confirmation.
		default:
			// 残金がお値段以下なら
			if(vhs_DataPool.root.GetMoney() < _money)
			{
				// 通貨の名称を取得
				string moneyname = vhs_DataPool.root.GetItemNameFromId(999);
				vhs_DataDialogCommon.ReplaceTable[] replacetable = {
					new vhs_DataDialogCommon.ReplaceTable("$MONEY_NAME$", moneyname),
				};
				vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.MONEY_SHORTAGE, replacetable);
				// When money is short, the shortage dialog is opened and no network request is
				// sent.
				vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON, OnMoneyShortage);
				break;
			}

			// 武具合成を実行する
			string baseUniqueId = vhs_DataMerge.root._equipbase._param.costume_unique;
			// The request always carries five material slots; slots beyond the chosen materials
			// stay as empty strings.
			string[] materialUniqueId = new string[_MAX_ICON_SLOT_NUM];
			for(int i = 0; i < _MAX_ICON_SLOT_NUM; i++)
			{
				materialUniqueId[i] = string.Empty;
			}
			for(int i = 0; i < vhs_DataMerge.root._equipmaterial.Count; i++)
			{
				// Materials go in the order they were selected, which is also the order of the
				// icons on screen.
				materialUniqueId[i] = vhs_DataMerge.root._equipmaterial[i]._param.costume_unique;
			}
			// 通常強化か限界突破かで呼び分ける
			if(vhs_DataMerge.root._limitbreak == false)
			{
				// 通常強化
				vhs_Controller.root.networkController.MergeEquip(baseUniqueId, materialUniqueId, OnMergeEquip);
			}
			else
			{
				// 限界突破
				vhs_Controller.root.networkController.LimitBreakEquip(baseUniqueId, materialUniqueId, OnMergeEquip);
			}
			// Both request kinds return to OnMergeEquip.
			break;
		}
	}
	
	/// <summary>合成通信の結果</summary>
	private void OnMergeEquip(string result)
	{
		// 確認、汎用エラーチェック
		if(CheckNetworkError(result) == true)
		{
			// CheckNetworkError returning true means the response was already handled as an error,
			// so nothing more is done.
			return;
		}
		// 合成結果の取得
		costume_t resultdata = vhs_DataPool.root.GetMergeEquipResult(vhs_DataMerge.root._equipbase._param.costume_unique);
		if(resultdata == null)
		{
			// If no result is found for the base's unique ID, the main status auto-update is
			// started, the miss is logged and the screen stays where it is.
			vhs_Controller.root.mainStatus.StartAutoUpdate(1.0f);
			Debug.Log("OnMergeEquip: result == null ");
			// After a good result, the character menu is turned off, the result item and its
			// parameters at the new level are stored in _equipresult, and control passes to the
			// event player with the MERGE_EQUIP type.
			return;
		}
		// キャラクターメニューを無効
		vhs_Controller.root.mainStatus.SetMainMenuDisabled(vhs_MainStatus.MENU.CHARACTER);

		// 演出画面の種類を設定
		vhs_DataEventPlayer.root.type = vhs_ScreenEventPlayer.TYPE.MERGE_EQUIP;
		// 演出で表示したいアイテムの結果
		vhs_DataMerge.root._equipresult._param = resultdata;
		// パラメータを計算
		vhs_DataMerge.root._equipresult._paramvalue = vhs_DataPool.root.CalcEquipParams(
			vhs_DataMerge.root._equipresult._param.item_id, 
			resultdata.level);
		// 演出画面遷移
		vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_EVENTPLAYER);
	}
	
	private void SetEquipDetail(EquipData data)
	{
	}
	
	public void OnMoneyShortage(string buttonname)
	{
		// Any button on the shortage dialog just closes it and leaves the preview as it was.
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);
	}
}
