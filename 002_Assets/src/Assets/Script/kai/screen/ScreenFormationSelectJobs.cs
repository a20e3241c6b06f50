/*
 * Lets the player pick up to four members for the formation at
 * vhs_DataFormation.root.formationindex. CreateScreen copies the current members from slots 1 to 4
 * into _select, button presses toggle entries in _select, and UpdateJobList redraws each icon from
 * it. Decide writes _select back into slots 1 to 4 and returns to the formation menu.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class vhs_ScreenFormationSelectJobs : vhs_ScreenJobListBase
{
	private const int _FORM_MAX = 4;
	/// <summary>
	/// Unique ids of the selected members in pick order; a member's position in this list is the
	/// number shown on its icon.
	/// </summary>
	private List<string> _select;

	public override void CreateScreen()
	{
		_select = new List<string>();

		//copy current select
		int index = vhs_DataFormation.root.formationindex;
		string[] formation = vhs_DataPool.root.GetFormationUID(index);
		// Slot 0 is not copied, so only slots 1 to 4 are editable here; empty slots are skipped.
		for (int i = 1; i < 5; i++)
		{
			if (formation[i] != string.Empty)
			{
				_select.Add (formation [i]);
			}
		}
		
		InitializeJobList();
		UpdateJobList();
		
		base.CreateScreen();
	}

	public override void UpdateJobList()
	{
		base.UpdateJobList ();

		for(int i = 0, l = _buttonnum; i < l; i++)
		{
			int num = NumberOf(_jobdata[i]._param.musume_unique);
			// Selected icons show their 1-based order. When four are selected, the other icons
			// show 0; otherwise their cursor is released.
			if(num != 0)
			{
				_icon[i].SetSelectNumber(num);
			}
			else if(_select.Count == _FORM_MAX)
			{
				_icon[i].SetSelectNumber(0);
			}
			else
			{
				_icon[i].ReleaseCursor();
			}
		}
	}

	private int NumberOf(string id)
	{
		// IndexOf gives -1 for an absent id, so this returns 0 for an unselected member and 1 to 4
		// for a selected one.
		return _select.IndexOf(id) + 1;
	}

	public void ButtonClicked(string btnname)
	{
		switch(btnname)
		{
		case "Button_Back":
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_FORMATIONMENU);
			break;
			
		case "Button_Sort":
			base.ButtonClicked(btnname);
			break;
		case "Button_All":
			_select = new List<string>();
			UpdateJobList();
			break;

		case "Button_Decide":
			UpdateFormationParam();
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_FORMATIONMENU);
			break;
						
		default:
			if (vhs_Controller.root.tutorialController.CheckTutorial ()) {
				if (btnname.Equals("MENU_000")
				||	btnname.Equals("MENU_001")
				||	btnname.Equals("MENU_002")
				||	btnname.Equals("MENU_003")) {
					vhs_Controller.root.tutorialController.NextTutorial("");
				}
			}

			int count = _select.Count;
			int index = int.Parse(btnname.Substring(_BUTTON_LABEL.Length));
			string muid = _jobdata[index]._param.musume_unique;
			// Pressing a selected member removes it, which shifts the later numbers down by one;
			// an unselected member is added only while fewer than four are chosen.
			if(_select.Contains(muid))
			{
				_select.Remove(muid);
			}
			else if(count < _FORM_MAX)
			{
				_select.Add(muid);
			}
			UpdateJobList();
			break;
		}
	}

	private void UpdateFormationParam()
	{
		int index = vhs_DataFormation.root.formationindex;
		// All four slots are cleared first, so slots past the new selection count end up empty;
		// for example, two picks fill slots 1 and 2 and leave slots 3 and 4 empty.
		vhs_DataPool.root.UpdateFormation(index, 1, string.Empty);
		vhs_DataPool.root.UpdateFormation(index, 2, string.Empty);
		vhs_DataPool.root.UpdateFormation(index, 3, string.Empty);
		vhs_DataPool.root.UpdateFormation(index, 4, string.Empty);
		for(int i = 0; i < _select.Count; i++)
		{
			int num = i + 1;
			string musume_uid = _select[i];
			vhs_DataPool.root.UpdateFormation(index, num, musume_uid);
		}
	}
}
