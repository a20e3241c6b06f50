/*
 * Fills the equipment detail dialog from vhs_OpenDetail.equipdata. CreateScreen writes the five
 * parameter numbers, the name and the item icon, then either an experience gauge with limit texts
 * or a plain description, then the ability rows, and finally hands off to the base dialog. The
 * branch depends on vhs_OpenDetail.uniqueid: a non-empty id shows level, limit, experience and
 * limit texts, while an empty one hides the gauge parts. CalculateExp fills the experience fields
 * that CreateScreen reads right after calling it. The sort button state is saved on create and
 * restored in CloseScreen, so the two calls must pair.
 */
using UnityEngine;
using System;

public class vhs_DialogEquipDetail : vhs_DialogBase
{
	//Material
	public GameObject _prefabIcon;
	private vhs_IconImage _iconB;

	public GameObject _prefabArrow;

	//Num
	public GameObject[] _numparams;
	public GameObject _numexpnext;
	public GameObject _numexpnow;
	public GameObject _labelname;

	public GameObject _gaugenow;
	public GameObject _gaugeplus;
	public GameObject _levelmax;

	//exp
	private int _expB;
	/// <summary>
	/// Experience at the start of the next level, or the same value as _expB when the level is at
	/// its maximum.
	/// </summary>
	private int _expT;
	private int _expplus;
	private int _expnow;
	private int _expnext;

	private int _levelnow;
	private int _levelnext;
	private bool _islevelmax;
	private string _viewexp;

	//const
	private const string _ICON_NAME = "Icon_";
	/// <summary>
	/// SetAbilityData ignores any ability number above this, so only the first ability row is ever
	/// filled.
	/// </summary>
	private const int _MAX_ABILITY_NUM = 1;
	private const int _PARAM_MAX = 5;

	//Effectable
	private GameObject[] _goAbilityBg;
	private GameObject[] _goAbilityName;
	private GameObject[] _goAbilityText;
	private GameObject[] _goParams;

	private vhs_UpArrow[] _arrowList;

	//Sort
	private bool _isviewsort;

	public override void CreateScreen(Action<string> listener = null)
	{
		// Remembers whether the sort button was active, so CloseScreen re-enables it only in that
		// case, and disables it while the dialog is open.
		_isviewsort = vhs_Controller.root.screenController.GetSortButtonActive();
		vhs_Controller.root.screenController.SortButtonEnabled(false);

		EquipData equip = vhs_OpenDetail.equipdata;

		//NumParams
		for(int i = 0; i< _PARAM_MAX; i++)
		{
			_numparams[i].GetComponent<vhs_Number>().UpdateNumber(equip._paramvalue[i].ToString(), vhs_Number.NumberColor.BASECOLOR);
		}

		//name
		_labelname.GetComponent<UILabel>().text = equip._data.equipbname;

		//B
		GameObject panelB = transform.Find("Anchor/Panel_Icon/" + _ICON_NAME + "Base").gameObject;
		GameObject goB = NGUITools.AddChild(panelB, _prefabIcon);
		NGUITools.SetLayer(goB, panelB.layer);
		_iconB = goB.GetComponent<vhs_IconImage>();
		_iconB.Initialize(vhs_IconImage.TYPE.ITEM);
		_iconB.SetImage(equip._data.itemicon, 0);

		//Level
		if (vhs_OpenDetail.uniqueid != string.Empty) {
			_iconB.SetNumber (vhs_IconImage.SORT.LEVEL, equip._param.level);
		}

		// Special
		bool isSpecial = vhs_DataPool.root.CheckSpecialEquipForFestival (equip._data.ID, 0);
		_iconB.SetSpecial (isSpecial);

		//Limit
		if (vhs_OpenDetail.uniqueid != string.Empty) {
			_iconB.SetLimit(equip._param.limit_num);
		}

		_iconB.SetButtonDisabled ();

		//exp
		if (vhs_OpenDetail.uniqueid != string.Empty) {
			// CalculateExp must run before the gauge code below, which reads _islevelmax, _expB,
			// _expT, _expnow and _expnext.
			CalculateExp ();
			// At max level the gauge is drawn full and the remaining-experience number is hidden;
			// this also avoids dividing by _expT - _expB, which is zero then.
			if (_islevelmax) {
				_levelmax.SetActive (true);
				_numexpnext.SetActive (false);
				_gaugenow.GetComponent<UISlider>().sliderValue = 1.0f;
				_gaugeplus.GetComponent<UISlider>().sliderValue = 0.0f;
			}
			else {
				_levelmax.SetActive (false);
			
				_numexpnext.GetComponent<vhs_Number> ().UpdateNumber ((_expT - _expnow).ToString (), vhs_Number.NumberColor.BASECOLOR);
				// Fraction of the current level already earned; for example, _expB 100, _expT 200
				// and _expnow 150 give 0.5.
				_gaugenow.GetComponent<UISlider>().sliderValue = (float)(_expnow - _expB) / (float)(_expT - _expB);
				_gaugeplus.GetComponent<UISlider>().sliderValue = (float)(_expnext - _expB) / (float)(_expT - _expB);
			}
				
			_numexpnow.GetComponent<vhs_Number> ().UpdateNumber (_expnow.ToString (), vhs_Number.NumberColor.BASECOLOR);
			transform.Find ("Anchor/Panel_Merge/Information_Bg").gameObject.SetActive (false);
			transform.Find ("Anchor/Panel_Label/Label_Information").gameObject.SetActive (false);

			int limlv = equip._param.limit_num;
			int limadd = equip._data.limit_add_num;
			int maxlv = equip._data.maxlv;
			int lvadd = equip._data.limit_add_lv;

			// A zero limit_add_num hides the limit-break label; the limit-level label is set in
			// either case.
			if (limadd == 0) {
				transform.Find ("Anchor/Panel_Label/Label_LimitBreak").gameObject.SetActive (false);
			} else {
				transform.Find ("Anchor/Panel_Label/Label_LimitBreak").GetComponent<UILabel> ().text = vhs_TextFunction.GetLimitBreak (limlv, limadd);
			}
			transform.Find ("Anchor/Panel_Label/Label_LimitLevel").GetComponent<UILabel> ().text = vhs_TextFunction.GetLimitLevel (maxlv, limlv, 0, lvadd, limadd);
		} else {
			// Without a unique id the experience gauge parts are hidden and the equipment's
			// description text is shown instead.
			transform.Find ("Anchor/Panel_Merge/Gauge_Now").gameObject.SetActive (false);
			transform.Find ("Anchor/Panel_Merge/Gauge_Plus").gameObject.SetActive (false);
			transform.Find ("Anchor/Panel_Merge/Level_Max").gameObject.SetActive (false);
			transform.Find ("Anchor/Panel_Merge/Sprite_GaugeExp").gameObject.SetActive (false);
			transform.Find ("Anchor/Panel_Label/Label_Information").GetComponent<UILabel> ().text = equip._data.text;
			transform.Find ("Anchor/Panel_Label/Label_LimitBreak").gameObject.SetActive (false);
		}

		//ability
		for (int i = 0; i < equip._data.ability.Length; i++)
		{
			// Ability rows are numbered from 1, matching the two-digit object names such as
			// "Sprite_Ability01".
			SetAbilityData(i + 1 , equip._data.ability[i]);
		}

		base.CreateScreen(listener);
	}

	/// <summary>
	/// Reads the level and experience of vhs_OpenDetail.equipdata into the fields the gauge uses.
	/// _islevelmax is true when the level is at or above maxlv; then _expT equals _expB and
	/// _expnext is set to _expB. Otherwise _levelnext is looked up from _expnext and clamped to
	/// maxlv, and _expnext is reset to that level's starting experience when clamped. _viewexp gets
	/// a "+N" text only when _expplus is positive.
	/// </summary>
	private void CalculateExp() {

		EquipData equip = vhs_OpenDetail.equipdata;

		int growthtable = equip._data.growthtable;
		int equipclass = equip._data.equipclass;
		int maxlevel = equip._data.maxlv;

		_levelnow = equip._param.level;
		_islevelmax = _levelnow >= maxlevel ? true : false;

		_expB = vhs_DataPool.root.GetEquipExpFromLevel (_levelnow, growthtable);
		// Looks up the next level's threshold, except at max level, where the current level is
		// reused.
		int level = _islevelmax ? _levelnow : _levelnow + 1;
		_expT = vhs_DataPool.root.GetEquipExpFromLevel (level, growthtable);

		_expnow = equip._param.exp;
		_expplus = 0;
		_expnext = _expnow + _expplus;

		//levelnext
		if (_islevelmax)			
		{
			_expnext = _expB;
		} else {

			//level
			_levelnext = vhs_DataPool.root.GetEquipLevelFromExp (_expnext, growthtable);
			if (_levelnext >= maxlevel) {
				_levelnext = maxlevel;
				_expnext = vhs_DataPool.root.GetEquipExpFromLevel (_levelnext, growthtable);
			}
		}

		//text
		_viewexp = string.Empty;
		if (_expplus > 0) {
			_viewexp = "+" + _expplus.ToString ();
		}
	}

	/// <summary>
	/// Both Back and Ok close this dialog; other button names do nothing.
	/// </summary>
	protected override void ButtonClicked(string btnname)
	{
		switch(btnname)
		{
		case "Button_Back":
		case "Button_Ok":
			vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_EQUIP_DETAIL);
			break;
		}
	}

	/*!
	 * @~English
	 * @brief set ability status
	 * @param[in] num ability number
	 * @param[in] id equip ability id
	 * @~Japanese
	 * @brief セットアビリティステータス
	 * @param[in] num アビリティ数
	 * @param[in] id 装備アビリティID
	 */
	public void SetAbilityData(int num, int id)
	{
		// Returns before any Transform.Find, so higher numbers touch no objects.
		if (num > _MAX_ABILITY_NUM) {
			return;
		}

		// Object names carry the number as two digits, so 1 becomes "01".
		GameObject abilitybg = transform.Find ("Anchor/Panel_Merge/Sprite_Ability" + num.ToString ("D2")).gameObject;
		GameObject abilityname = transform.Find ("Anchor/Panel_Label/Label_AbilityName" + num.ToString ("D2")).gameObject;
		GameObject abilitytext = transform.Find ("Anchor/Panel_Label/Label_AbilityText" + num.ToString ("D2")).gameObject;
		GameObject abilityicon = transform.Find ("Anchor/Panel_Icon/Ability_Icon_" + num.ToString ("D2")).gameObject;
		staticdata.battleability abilitydata = vhs_DataPool.root.GetAbilityDataFromID (id);

		// An id with no ability data shows the "none" name and hides the text and the icon.
		if (abilitydata == null) {
			abilityname.GetComponent<UILabel> ().text = vhs_TextFunction.ABILITY_NONE;
			abilitytext.SetActive (false);
			abilityicon.SetActive (false);
			return;
		}

		abilityname.GetComponent<UILabel>().text = abilitydata.abilityname;
		abilitytext.GetComponent<UILabel>().text = abilitydata.text;

		// The icon texture is fetched through the download manager's texture loader by the name
		// "icon_ability_" plus the ability's icon field.
		string name = "icon_ability_" + abilitydata.abilityicon;
		abilityicon.GetComponent<UITexture> ().mainTexture = VGDownloader.DownloadManager.GetTextureLoader().Invoke(name, string.Empty);
    }

	public override void CloseScreen()
	{
		if (_isviewsort) {
			vhs_Controller.root.screenController.SortButtonEnabled(true);
		}
		base.OnCloseScreen ();
	}
}
