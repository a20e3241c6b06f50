/*
 * Shows the result of an equipment merge and animates the experience gauge from the pre-merge
 * level and exp in _equipbase up to the final values in _equipresult. CreateScreen draws the
 * starting state, and FinishOpenScreen plays the success event, whose callback sets _isUpdate.
 * Update then advances the gauge each frame. When the gauge fills, it pauses for a level-up event,
 * and OnPlayLevelUpEquip moves to the next level and resumes. When the final exp is reached, or
 * when Skip jumps straight there, OK appears. OK then decides whether to return to the merge
 * screen with the rebuilt item or to the character top screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class vhs_DialogMergeEquipResult : vhs_DialogBase {
	private const string _ICON_NAME = "Icon_";

	private const int _MAX_ABILITY_NUM = 3;

	private const int _PARAM_MAX = 5;

	/// <summary>
	/// Added to the gauge fraction on every animated frame, so the gauge goes from empty to full in
	/// about 50 frames.
	/// </summary>
	private const float _ADD_EXP_RATE = 0.02f;
	public GameObject _prefabIcon;
	public GameObject _prefabArrow;

	/// <summary>
	/// Shows the exp still needed to reach _expT; it is hidden once the item reaches max level.
	/// </summary>
	public GameObject _numexpnext;
	public GameObject _numexpnow;

	public GameObject _labelname;

	public GameObject _gaugenow;
	public GameObject _gaugeplus;

	public GameObject _levelmax;

	public GameObject[] _numparams;
	public GameObject[] _upparams;

	public GameObject _buttonok;
	public GameObject _buttonskip;

	private vhs_IconImage _iconB;
	private vhs_UpArrow[] _arrows;

	/// <summary>
	/// Gates the per-frame animation in Update. The event callbacks set it; reaching the final exp,
	/// reaching a level boundary or pressing Skip clears it.
	/// </summary>
	private bool _isUpdate;

	/// <summary>
	/// _expB and _expT are the exp thresholds of _levelnow and of the next level (equal at max
	/// level); _exprate is where _expnow sits between them, from 0 to 1.
	/// </summary>
	private int _expB;
	private int _expT;
	private int _expnow;
	private float _exprate;

	private int _levelnow;
	private int _levelnext;
	private bool _islevelmax;

	public override void CreateScreen(Action<string> listener = null) {
		// The display starts from the pre-merge level and exp and is animated toward the values in
		// _equipresult.
		_levelnow = vhs_DataMerge.root._equipbase._param.level;
		_expnow = vhs_DataMerge.root._equipbase._param.exp;

		UpdateExp();

		_labelname.GetComponent<UILabel>().text = vhs_DataMerge.root._equipresult._data.equipbname;

		GameObject icon = transform.Find("Anchor/Panel_Icon/Icon_Base").gameObject;
		GameObject prefab = NGUITools.AddChild(icon, _prefabIcon);
		NGUITools.SetLayer(prefab, icon.layer);
		prefab.name = "Icon_Base";
		_iconB = prefab.GetComponent<vhs_IconImage>();
		_iconB.SetButtonDisabled();
		_iconB.Initialize(vhs_IconImage.TYPE.ITEM);
		_iconB.SetImage(vhs_DataMerge.root._equipresult._data.itemicon, 0);
		// The icon starts at the base level and is raised as each level-up event finishes.
		_iconB.SetNumber(vhs_IconImage.SORT.LEVEL, vhs_DataMerge.root._equipbase._param.level);

		_iconB.SetLimit(vhs_DataMerge.root._equipresult._param.limit_num);

		_gaugeplus.SetActive(false);
		_levelmax.SetActive(false);

		int baselimitbreak = vhs_DataMerge.root._equipbase._param.limit_num;
		int keylimitbreak = vhs_DataMerge.root._equipresult._param.limit_num;
		int addlimitbreak = vhs_DataMerge.root._equipresult._data.limit_add_num;
		int maxlv = vhs_DataMerge.root._equipresult._data.maxlv;
		int limmitadd = vhs_DataMerge.root._equipresult._data.limit_add_lv;
		// A limit_add_num of 0 leaves the limit-break label blank.
		if (addlimitbreak == 0) {
			transform.Find("Anchor/Panel_Label/Label_LimitBreak").GetComponent<UILabel>().text = string.Empty;
		}else {
			transform.Find("Anchor/Panel_Label/Label_LimitBreak").GetComponent<UILabel>().text = vhs_TextFunction.GetLimitBreak(keylimitbreak, addlimitbreak);
		}
		// The level-cap label uses a different formatter when _limitbreak is set; both take the
		// same five values.
		if (vhs_DataMerge.root._limitbreak) {
			transform.Find("Anchor/Panel_Label/Label_LimitLevel").GetComponent<UILabel>().text = vhs_TextFunction.GetLimitBreakLevel(maxlv, baselimitbreak, keylimitbreak, limmitadd, addlimitbreak);
		}else {
			transform.Find("Anchor/Panel_Label/Label_LimitLevel").GetComponent<UILabel>().text = vhs_TextFunction.GetLimitLevel(maxlv, baselimitbreak, keylimitbreak, limmitadd, addlimitbreak);
		}

		GameObject labelAbilityName = transform.Find("Anchor/Panel_Label/Label_AbilityName01").gameObject;
		GameObject labelAbilityText = transform.Find("Anchor/Panel_Label/Label_AbilityText01").gameObject;
		GameObject abilityIcon = transform.Find("Anchor/Panel_Icon/Ability_Icon_01").gameObject;

		int abilityid = vhs_DataMerge.root._equipresult._data.ability[0];
		staticdata.battleability abilitydata = vhs_DataPool.root.GetAbilityDataFromID(abilityid);
		// Only the first ability slot is shown. An id with no data shows the no-ability text and
		// hides the description and icon.
		if (abilitydata == null) {
			labelAbilityName.GetComponent<UILabel>().text = vhs_TextFunction.ABILITY_NONE;
			labelAbilityText.SetActive(false);
			abilityIcon.SetActive(false);
		}else {
			labelAbilityName.GetComponent<UILabel>().text = abilitydata.abilityname;
			labelAbilityText.GetComponent<UILabel>().text = abilitydata.text;
			string iconname = "icon_ability_" + abilitydata.abilityicon;
			abilityIcon.GetComponent<UITexture>().mainTexture = (Texture)VGDownloader.DownloadManager.GetTextureLoader().Invoke(iconname, string.Empty);
		}

		// One arrow per stat is created here under its _upparams slot, because SetParameters
		// animates _arrows and is called next.
		_arrows = new vhs_UpArrow[_PARAM_MAX];
		for (int i=0; i<_PARAM_MAX; i++) {
			GameObject uparrow = (GameObject)Instantiate(_prefabArrow, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity);
			uparrow.transform.parent = _upparams[i].transform;
			uparrow.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			uparrow.transform.localPosition = new Vector3(-60.0f, -10.0f, 1.0f);
			_arrows[i] = uparrow.GetComponent<vhs_UpArrow>();
			_arrows[i].Initialize(uparrow);
		}

		SetParameters();

		_numexpnow.GetComponent<vhs_Number>().UpdateNumber(_expnow.ToString(), vhs_Number.NumberColor.BASECOLOR);
		_numexpnext.GetComponent<vhs_Number>().UpdateNumber((_expT-_expnow).ToString(), vhs_Number.NumberColor.BASECOLOR);
		_gaugenow.GetComponent<UISlider>().sliderValue = _exprate;

		// OK stays hidden until the animation reaches the final exp or max level, or Skip is
		// pressed.
		_buttonok.SetActive(false);

		base.CreateScreen(listener);
	}

	protected override void FinishOpenScreen() {
		base.FinishOpenScreen();

		vhs_Controller.root.screenEffect.FadeOutWhiteMask(null);

		// The success-merge event's callback, OnPlaySuccessMerge, is what starts the gauge
		// animation.
		vhs_DataEventPlayer.root._eventtype = vhs_DialogEventPlayer.DEPTYPE.SUCCESSMERGE;
		vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_EVENT_PLAYER, OnPlaySuccessMerge);
	}

	private void OnPlaySuccessMerge(string result) {
		_isUpdate = true;
	}

	private void Update() {
		if (!_isUpdate) {
			return;
		}

		// Example: _expB 100, _expT 200, base exp 120 gives a starting rate of 0.2; the next frame
		// gives rate 0.22 and _expnow 122.
		_exprate += _ADD_EXP_RATE;
		if (_exprate >= 1.0f) {
			_exprate = 1.0f;
		}
		_expnow = _expB + (int)((_expT - _expB) * _exprate);
		// This stops once the merged item's final exp is passed: _expnow is clamped and the
		// fraction recomputed from it. Example: with a final exp of 150, rate 0.52 gives 152,
		// which clamps to 150 at rate 0.5.
		if (_expnow > vhs_DataMerge.root._equipresult._param.exp) {
			_expnow = vhs_DataMerge.root._equipresult._param.exp;
			_exprate = (float)(_expnow - _expB) / (float)(_expT - _expB);
			_isUpdate = false;
			_buttonok.SetActive(true);
			_buttonskip.SetActive(false);
		}
		_numexpnow.GetComponent<vhs_Number>().UpdateNumber(_expnow.ToString(), vhs_Number.NumberColor.BASECOLOR);
		_numexpnext.GetComponent<vhs_Number>().UpdateNumber((_expT - _expnow).ToString(), vhs_Number.NumberColor.BASECOLOR);
		_gaugenow.GetComponent<UISlider>().sliderValue = _exprate;

		// A full gauge means a level boundary was reached without passing the final exp. The
		// animation pauses and plays the level-up event, which continues in OnPlayLevelUpEquip.
		if (_exprate >= 1.0f) {
			_isUpdate = false;
			vhs_EventController.root.PlayLevelUpEquip(OnPlayLevelUpEquip);
		}
	}

	/// <summary>
	/// _expnow still equals the old _expT, so UpdateExp rebases the gauge on the new level and the
	/// animation resumes. At max level the gauge is pinned full, the next-exp readout is hidden and
	/// OK replaces Skip.
	/// </summary>
	private void OnPlayLevelUpEquip(string result = "") {
		_levelnow += 1;
		UpdateExp();

		SetParameters();

		_iconB.SetNumber(vhs_IconImage.SORT.LEVEL, _levelnow);
		_iconB.LevelupNumber();

		if (_islevelmax) {
			_levelmax.SetActive(true);

			_numexpnext.SetActive(false);
			_gaugenow.GetComponent<UISlider>().sliderValue = 1.0f;

			_buttonok.SetActive(true);
			_buttonskip.SetActive(false);
		}else {
			_isUpdate = true;
		}
	}

	/// <summary>
	/// Recomputes the five stats at _levelnow from the base equipment data. For each stat above the
	/// stored pre-merge value, it shows the gain and animates that stat's arrow. A stat that has
	/// not grown is left as it was, so earlier gains stay shown.
	/// </summary>
	private void SetParameters() {
		int[] parameter = vhs_DataEquip.root.CalcEquipParams(vhs_DataMerge.root._equipbase._data, _levelnow, -1);
		_numparams[0].GetComponent<vhs_Number>().UpdateNumber(parameter[0].ToString(), vhs_Number.NumberColor.BASECOLOR);
		_numparams[1].GetComponent<vhs_Number>().UpdateNumber(parameter[1].ToString(), vhs_Number.NumberColor.BASECOLOR);
		_numparams[2].GetComponent<vhs_Number>().UpdateNumber(parameter[2].ToString(), vhs_Number.NumberColor.BASECOLOR);
		_numparams[3].GetComponent<vhs_Number>().UpdateNumber(parameter[3].ToString(), vhs_Number.NumberColor.BASECOLOR);
		_numparams[4].GetComponent<vhs_Number>().UpdateNumber(parameter[4].ToString(), vhs_Number.NumberColor.BASECOLOR);

		for (int i=0; i<_PARAM_MAX; i++) {
			if (vhs_DataMerge.root._equipbase._paramvalue[i] < parameter[i]) {
				_upparams[i].GetComponent<vhs_Number>().UpdateNumber("+" + (parameter[i] - vhs_DataMerge.root._equipbase._paramvalue[i]).ToString(), vhs_Number.NumberColor.BASECOLOR);
				_arrows[i].SetTweenAlphaAction();
			}
		}
	}

	/// <summary>
	/// Uses the result item's growthtable as the lookup key for both thresholds. At max level _expT
	/// is the current level's value, the same as _expB.
	/// </summary>
	private void UpdateExp() {
		int expt = vhs_DataMerge.root._equipresult._data.growthtable;
		int equipclass = vhs_DataMerge.root._equipresult._data.equipclass;
		int maxlv = vhs_DataMerge.root._equipresult._data.maxlv;

		_islevelmax = (_levelnow >= maxlv) ? true : false;

		_expB = vhs_DataPool.root.GetEquipExpFromLevel(_levelnow, expt);

		int temp = (_islevelmax) ? _levelnow : _levelnow + 1;
		_expT = vhs_DataPool.root.GetEquipExpFromLevel(temp, expt);

		_exprate = (float)(_expnow - _expB) / (float)(_expT - _expB);
	}

	public void ButtonClicked(string btnname) {
		switch(btnname) {
			// Skip sets the final level and exp directly, then refreshes stats, the icon level and
			// either the max-level state or the exp readouts. No level-up event plays.
			case "Button_Skip":
				_isUpdate = false;
				_buttonskip.SetActive(false);
				_buttonok.SetActive(true);

				_levelnow = vhs_DataMerge.root._equipresult._param.level;
				_expnow = vhs_DataMerge.root._equipresult._param.exp;

				UpdateExp();

				SetParameters();

				_iconB.SetNumber(vhs_IconImage.SORT.LEVEL, _levelnow);

				if (_islevelmax) {
					_levelmax.SetActive(true);

					_numexpnext.SetActive(false);
					_gaugenow.GetComponent<UISlider>().sliderValue = 1.0f;

					_buttonok.SetActive(true);
					_buttonskip.SetActive(false);
				}else {
					_numexpnow.GetComponent<vhs_Number>().UpdateNumber(_expnow.ToString(), vhs_Number.NumberColor.BASECOLOR);
					_numexpnext.GetComponent<vhs_Number>().UpdateNumber((_expT - _expnow).ToString(), vhs_Number.NumberColor.BASECOLOR);
					_gaugenow.GetComponent<UISlider>().sliderValue = _exprate;
				}
				break;
			case "Button_Ok":
				vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_MERGE_EQUIP_RESULT);
				vhs_Controller.root.mainStatus.ReleaseMainMenuDisabled();
				vhs_Controller.root.mainStatus.SetMainMenuSelected(vhs_MainStatus.MENU.CHARACTER);

				// The material list is reset before leaving the dialog.
				vhs_DataMerge.root._equipmaterial = new List<EquipData>();

				int maxlv = vhs_DataMerge.root._equipresult._data.maxlv;
				int limmitadd = vhs_DataMerge.root._equipresult._data.limit_add_lv;
				int baselimitbreak = vhs_DataMerge.root._equipresult._param.limit_num;
				int addlimitbreak = vhs_DataMerge.root._equipresult._data.limit_add_num;

				// After a limit-break merge, the flow ends at the character top once limit_num
				// equals limit_add_num.
				if (vhs_DataMerge.root._limitbreak) {
					if (baselimitbreak == addlimitbreak) {
						vhs_DataMerge.root._equipbase = null;
						vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_CHARACTERTOP);
						return;
					}
				}else {
					// Example: maxlv 50, limit_add_lv 5, limit_add_num 4 give a base cap of 30;
					// limit_num 2 raises it to 40, and a result at level 40 or more goes to the
					// character top.
					int basemaxlv = maxlv - limmitadd * addlimitbreak;
					int currentmaxlv = basemaxlv + baselimitbreak * limmitadd;

					if (vhs_DataMerge.root._equipresult._param.level >= currentmaxlv) {
						vhs_DataMerge.root._equipbase = null;
						vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_CHARACTERTOP);
						return;
					}
				}

				// Rebuilds the base from fresh equip params, matched by costume_unique. If no
				// entry or equip data is found, _equipbase stays null and the character top screen
				// opens. Otherwise the merge screen reopens with the rebuilt item.
				vhs_DataMerge.root._equipbase = null;

				costume_t[] result = vhs_DataPool.root.GetEquipParams();
				if (result != null) {
					for (int i=0; i<result.Length; i++) {
						if (result[i].costume_unique == vhs_DataMerge.root._equipresult._param.costume_unique) {
							staticdata.equip equip_t = vhs_DataEquip.root.GetEquipDataFromID(result[i].item_id);
							if (equip_t != null) {
								vhs_DataMerge.root._equipbase = new EquipData(result[i], equip_t);
							}
							break;
						}
					}
				}
				if (vhs_DataMerge.root._equipbase == null) {
					vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_CHARACTERTOP);
				}else {
					vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_MERGE_EQUIP);
				}
				break;
		}
	}
}
