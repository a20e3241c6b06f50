/*
 * Shows the result of a job merge. It compares the five stats in _musumebase with those in
 * _musumeresult and shows the name, image, grade, first ability and remaining merge count. OK
 * either clears the merge state and returns to the job menu, or makes a copy of the result the new
 * base and reopens the merge screen.
 */
using System;
using UnityEngine;

public class vhs_DialogMergeJobResult : vhs_DialogBase {

	private const int _PARAM_MAX = 5;

	public GameObject _prefabArrow;

	public GameObject[] _numparams;
	public GameObject[] _upparams;

	public GameObject _nummerge;

	public GameObject _labelname;
	public GameObject _image;
	
	public GameObject _abilityname;
	public GameObject _abilitytext;
	public GameObject _abilityicon;

	/// <summary>
	/// _paramB holds the pre-merge stats and _paramA the post-merge stats; both arrays have five
	/// entries.
	/// </summary>
	private int[] _paramB;
	private int[] _paramA;

	public override void CreateScreen(Action<string> listener = null) {
		_labelname.GetComponent<UILabel>().text = vhs_DataMerge.root._musumeresult._param.name;

		UpdateMergeParam();
		// The loop runs over _numparams.Length, which must not exceed five. Every stat shows its
		// new value, and only increased stats get a "+gain" label and a new animated arrow.
		for (int i=0; i<_numparams.Length; i++) {
			_numparams[i].GetComponent<vhs_Number>().UpdateNumber(_paramA[i].ToString(), vhs_Number.NumberColor.BASECOLOR);

			if (_paramA[i] > _paramB[i]) {
				_upparams[i].GetComponent<vhs_Number>().UpdateNumber("+" + (_paramA[i] - _paramB[i]).ToString(), vhs_Number.NumberColor.BASECOLOR);

				GameObject uparrow = NGUITools.AddChild(_upparams[i], _prefabArrow);
				NGUITools.SetLayer(uparrow, _upparams[i].layer);
				uparrow.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				uparrow.transform.localPosition = new Vector3(-60.0f, -10.0f, 1.0f);
				vhs_UpArrow arrow = uparrow.GetComponent<vhs_UpArrow>();
				arrow.Initialize(uparrow);
				arrow.SetTweenAlphaAction();
			}
		}

		// These are cleared first, so the ability area stays blank when the base's first ability
		// id is 0 or has no data.
		_abilityname.GetComponent<UILabel>().text = string.Empty;
		_abilitytext.GetComponent<UILabel>().text = string.Empty;
		_abilityicon.SetActive(false);

		int abilityid = vhs_DataMerge.root._musumebase._data.ability[0];
		if (abilityid != 0) {
			staticdata.battleability abilitydata = vhs_DataPool.root.GetAbilityDataFromID(abilityid);
			if (abilitydata != null) {
				_abilityname.GetComponent<UILabel>().text = abilitydata.abilityname;
				_abilitytext.GetComponent<UILabel>().text = abilitydata.text;
				_abilityicon.SetActive(true);
				string iconname = "icon_ability_" + abilitydata.abilityicon;
				_abilityicon.GetComponent<UITexture>().mainTexture = (Texture)VGDownloader.DownloadManager.GetTextureLoader().Invoke(iconname, string.Empty);
			}
		}
		
		string name2 = "st_" + vhs_DataMerge.root._musumeresult._data.jobst;
		_image.GetComponent<UITexture>().mainTexture = (Texture)VGDownloader.DownloadManager.GetTextureLoader().Invoke(name2, "character_image");
		
		int grade = vhs_DataMerge.root._musumeresult._data.grade;
		// Example: grade 3 gives the sprite name jobstar_03.
		transform.Find("AnchorB/Panel_Merge/Grade").GetComponent<UISprite>().spriteName = "jobstar_" + grade.ToString("D2");

		int left = GetLeftMerge();
		_nummerge.GetComponent<vhs_Number>().UpdateNumber(left.ToString(), vhs_Number.NumberColor.BASECOLOR);

		base.CreateScreen(listener);
	}

	/// <summary>
	/// Example: mix_limit 5 and job_grow 2 leave 3. The result can be zero or negative.
	/// </summary>
	private int GetLeftMerge() {
		int limit = vhs_DataMerge.root._musumeresult._data.mix_limit;
		int used = vhs_DataMerge.root._musumeresult._param.job_grow;
		return limit - used;
	}

	private void UpdateMergeParam() {
		_paramB = new int[_PARAM_MAX];
		_paramA = new int[_PARAM_MAX];
		_paramB[0] = vhs_DataMerge.root._musumebase._param.param_1;
		_paramB[1] = vhs_DataMerge.root._musumebase._param.param_2;
		_paramB[2] = vhs_DataMerge.root._musumebase._param.param_3;
		_paramB[3] = vhs_DataMerge.root._musumebase._param.param_4;
		_paramB[4] = vhs_DataMerge.root._musumebase._param.param_5;
		_paramA[0] = vhs_DataMerge.root._musumeresult._param.param_1;
		_paramA[1] = vhs_DataMerge.root._musumeresult._param.param_2;
		_paramA[2] = vhs_DataMerge.root._musumeresult._param.param_3;
		_paramA[3] = vhs_DataMerge.root._musumeresult._param.param_4;
		_paramA[4] = vhs_DataMerge.root._musumeresult._param.param_5;
	}
	
	protected override void FinishOpenScreen() {
		base.FinishOpenScreen();
		
		vhs_Controller.root.screenEffect.FadeOutWhiteMask(null);
		
		vhs_DataEventPlayer.root._eventtype = vhs_DialogEventPlayer.DEPTYPE.SUCCESSMERGE;
		// The success-merge event is played with no callback; nothing here waits for it.
		vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_EVENT_PLAYER, null);
	}

	protected override void ButtonClicked(string btnname) {
		switch(btnname) {
			case "Button_Ok":
				vhs_Controller.root.mainStatus.ReleaseMainMenuDisabled();
				vhs_Controller.root.mainStatus.SetMainMenuSelected(vhs_MainStatus.MENU.JOB);
				vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_MERGE_JOB_RESULT);

				// With no merges left, the merge state is cleared and the job menu opens.
				// Otherwise a clone of the result becomes the base, so the next merge starts from
				// the merged stats with no materials.
				if (GetLeftMerge() <= 0) {
					vhs_DataMerge.root._musumebase = null;
					vhs_DataMerge.root._musumematerial = null;
					vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_JOBMENU);
				}else {
					vhs_DataMerge.root._musumebase = (JobData)vhs_DataMerge.root._musumeresult.Clone();
					vhs_DataMerge.root._musumematerial = null;
					vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_MERGE_JOB);
				}
				break;
		}
	}
}
