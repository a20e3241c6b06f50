/*
 * Top cheer screen: shows the audience count, the current battle bonus, the gap to the next bonus
 * threshold, and a badge on the cheer button with the held count of item 501. CreateScreen fills
 * what is already in vhs_DataBattleOfficial's eventEnumResult, hides all bonus labels, then
 * requests friend support data. A successful reply adds the next-threshold text before the base
 * screen is completed; a failed one completes it and returns to the previous screen. Each update
 * method turns on only the labels that apply.
 */
using System;
using UnityEngine;

public class vhs_ScreenBattleOfficialCheerTop : vhs_ScreenBase
{
	private vhs_Number _numAudience;
	private GameObject _goLabelBonusMax;
	private GameObject _goLabelBonusText;
	private GameObject _goLabelNextBonusText;
	private GameObject _goBgCheerBonus;

	private vhs_NumberBadge _badgeHelp;

	public GameObject _prefabBadge;

	public override void CreateScreen ()
	{
		_numAudience = transform.Find ("Camera/Anchor/Panel_Numbers/Numbers_AudienceNum").gameObject.GetComponent<vhs_Number> ();
		_goLabelBonusMax = transform.Find ("Camera/Anchor/Panel_Label/Label_BonusMax").gameObject;
		_goLabelBonusText = transform.Find ("Camera/Anchor/Panel_Label/Label_BonusText").gameObject;
		_goLabelNextBonusText = transform.Find ("Camera/Anchor/Panel_Label/Label_NextBonusText").gameObject;
		_goBgCheerBonus = transform.Find ("Camera/Anchor/Panel_Window/Background_CheerBonus").gameObject;

		// The badge prefab is added under the Badge_Help node and moved to that node's layer, so
		// it is drawn together with the button.
		GameObject go = transform.Find ("Camera/Anchor/Panel_Button/Button_Cheer/Badge_Help").gameObject;
		GameObject newGo = NGUITools.AddChild (go, _prefabBadge);
		NGUITools.SetLayer (newGo, go.layer);
		_badgeHelp = newGo.GetComponent<vhs_NumberBadge> ();
		_badgeHelp.initialization ();
		_badgeHelp.SetActivity (true);

		// All bonus labels and the background start hidden; UpdateAudienceBonus and
		// UpdateNextAudienceBonus show only those that apply.
		_goLabelBonusMax.SetActive (false);
		_goLabelBonusText.SetActive (false);
		_goLabelNextBonusText.SetActive (false);
		_goBgCheerBonus.SetActive (false);

		UpdateAudienceNum (vhs_DataBattleOfficial.root.eventEnumResult.cheer_num);
		UpdateAudienceBonus (vhs_DataBattleOfficial.root.eventEnumResult.cheer_battlebonus);

		int num = vhs_DataPool.root.GetItemNumFromID (501);
		_badgeHelp.UpdateBadge (num);

		vhs_Controller.root.networkController.GetFriendSupportData (OnNetworkResult);
	}

	public override void OnOpenScreen ()
	{
		if (_networkerror) {
			vhs_Controller.root.screenController.FinishOpenScreen ();
			return;
		}
		base.OnOpenScreen ();
	}

	private void OnNetworkResult (string result)
	{
		if (CheckNetworkError (result)) {
			base.CreateScreen ();
			vhs_Controller.root.screenController.SetScreen (vhs_Controller.root.screenController.GetLastScreen ());
			return;
		}

		// Runs only after a successful friend support reply, just before the base screen is
		// completed.
		UpdateNextAudienceBonus (vhs_DataBattleOfficial.root.eventEnumResult.cheer_num);
		base.CreateScreen ();
	}

	public void ButtonClicked (string btnname)
	{
		switch (btnname) {
		case "Button_Back":
			vhs_Controller.root.screenController.SetScreen (vhs_ScreenController.SCREEN_ID.SCREEN_BATTLE_OFFICIAL_TOP);
			break;
		case "Button_Cheer":
			vhs_Controller.root.screenController.SetScreen (vhs_ScreenController.SCREEN_ID.SCREEN_BATTLE_OFFICIAL_CHEER_HELP_LIST);
			break;
		}
		
	}


	public override void OnCloseScreen ()
	{
	}

	private void UpdateAudienceNum (int num)
	{
		_numAudience.UpdateNumber ("" + num, vhs_Number.NumberColor.BASECOLOR);
	}

	/// <summary>
	/// A bonus of 0 shows nothing, leaving text and background hidden. Otherwise $RATE$ in the
	/// label text is replaced: bonus 10 puts 10 in its place.
	/// </summary>
	private void UpdateAudienceBonus (int bonus)
	{
		if (bonus == 0)
			return;

		UILabel label = _goLabelBonusText.GetComponent<UILabel> ();
		string str = label.text;

		str = str.Replace ("$RATE$", "" + bonus);
		label.text = str;

		_goBgCheerBonus.SetActive (true);
		_goLabelBonusText.SetActive (true);
	}

	/// <summary>
	/// A null lookup means there is no further threshold, so only the max label is shown. Otherwise
	/// needNum = support_num - num: a threshold of 50 with 38 now gives 12, shown with that
	/// threshold's battlebonus as the rate.
	/// </summary>
	private void UpdateNextAudienceBonus (int num)
	{
		staticdata.friendsupport nextFriendSupportData = vhs_DataPool.root.GetNextFriendSupportFromNum (num);
		if (nextFriendSupportData == null) {
			_goLabelBonusMax.SetActive (true);
			return;
		}
		
		UILabel label = _goLabelNextBonusText.GetComponent<UILabel> ();
		string str = label.text;

		int needNum = nextFriendSupportData.support_num - num;
		int rate = nextFriendSupportData.battlebonus;
		
		str = str.Replace ("$NUM$", "" + needNum);
		str = str.Replace ("$RATE$", "" + rate);
		
		label.text = str;

		_goLabelNextBonusText.SetActive (true);
	}
}
