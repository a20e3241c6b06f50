/*
 * Builds a grid of job icon buttons from the data pool's job list, then sorts and redraws it by
 * the player's selected sort option. InitializeJobList must run before UpdateJobList. It fills
 * _jobdata, fixes _buttonnum and creates the parallel _button and _icon arrays that later steps
 * index by position. UpdateJobList sorts _jobdata in place and writes entry i into icon i, so
 * button names stay fixed while their contents follow the sort order. A long press parses the
 * index back out of a button name and hands that entry to vhs_DataCharacter before switching to
 * the job status screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class vhs_ScreenJobListBase : vhs_ScreenBase
{
	/// <summary>
	/// Count at or below which InitializeJobList removes the panel's UIDraggablePanel, so a short
	/// list cannot be dragged.
	/// </summary>
	public int _BUTTON_VIEW_NUM = 25;
	
	public GameObject	_prefabButton;
	/// <summary>
	/// ButtonLongPressed strips exactly this many characters before parsing the index, so button
	/// names must stay as this prefix followed by digits.
	/// </summary>
	protected string	_BUTTON_LABEL = "MENU_";
	protected bool _usemask = true;
	
	/// <summary>
	/// Ends up equal to the length of _jobdata, _button and _icon, and every loop here relies on
	/// that.
	/// </summary>
	protected int		_buttonnum;
	
	protected List<JobData>	_jobdata;
	
	/// <summary>
	/// Key used both to set and to read the selected option in vhs_DefineSort.
	/// </summary>
	protected int		_sorttype;
	
	protected GameObject	_panelMenu;
	protected GameObject[]		_button;
	protected vhs_IconImage[]	_icon;
	
	/// <summary>
	/// Stored as the detail screen's back target when an icon is long-pressed.
	/// </summary>
	protected vhs_ScreenController.SCREEN_ID	_nowscreen;
	/// <summary>
	/// Unique ids checked by CheckFormationFromMusumeUnique; when null, no icon is marked as
	/// formed.
	/// </summary>
	protected string[]	_formationids;
	/// <summary>
	/// Index into each entry's _abilitysortparam. SortData sets it just before SortForAbility runs,
	/// because the comparer reads the field rather than taking an argument.
	/// </summary>
	protected int		_abilitysorttype;
	
	public override void CreateScreen()
	{
		base.CreateScreen();
	}
	
	public virtual void InitializeJobList()
	{
		vhs_DefineSort.root.SetSortType(_sorttype);
		_formationids = vhs_DataPool.root.GetFormation();
			
		_jobdata = new List<JobData>();
		
		musume_t[]	joblist = vhs_DataPool.root.GetJobList();
		if(joblist != null)
		{
			_buttonnum = joblist.Length;
			for(int i = 0;i < _buttonnum;i++)
			{
				// Entries whose job_id has no static job are skipped, so _jobdata can be shorter
				// than joblist; this is why the count is reset below.
				staticdata.job staticjob = vhs_DataPool.root.GetJobFromID(joblist[i].job_id);
				if(staticjob == null) continue;
				
				int[] tmpparam = vhs_DataPool.root.GetMusumeParamsFromMusumeT(joblist[i]);
				JobData tmpdata = new JobData(joblist[i],staticjob,tmpparam);
				_jobdata.Add(tmpdata);
			}
		}
		
		// If joblist was null or every entry was skipped, this is 0. The arrays are then empty and
		// UpdateJobList returns at once.
		_buttonnum = _jobdata.Count;
		_button = new GameObject[_buttonnum];
		_icon = new vhs_IconImage[_buttonnum];
		
		_panelMenu = transform.Find("Camera/Anchor/Panel_Menu").gameObject;
		for(int i = 0;i < _buttonnum;i++)
		{
			_button[i] = NGUITools.AddChild(_panelMenu,_prefabButton);
			NGUITools.SetLayer(_button[i],_panelMenu.layer);
			// For example, index 7 becomes "MENU_007". Indices above 999 get more digits, and
			// int.Parse still reads them back.
			_button[i].name = _BUTTON_LABEL + i.ToString("D3");
			_icon[i] = _button[i].GetComponent<vhs_IconImage>();
			_icon[i].Initialize(vhs_IconImage.TYPE.JOB);
		}
		
		transform.Find("Camera/Anchor/Panel_Numbers/Numbers_Now").gameObject.GetComponent<vhs_Number>().UpdateNumber(_buttonnum.ToString(),vhs_Number.NumberColor.BASECOLOR);
		transform.Find("Camera/Anchor/Panel_Numbers/Numbers_Max").gameObject.GetComponent<vhs_Number>().UpdateNumber(vhs_DataPool.root.GetJobNumLimit().ToString(),vhs_Number.NumberColor.BASECOLOR);
		
		// For example, with 25 or fewer buttons the drag component is destroyed; with 26 it stays.
		if(_buttonnum <= _BUTTON_VIEW_NUM)
		{
			Destroy(_panelMenu.GetComponent<UIDraggablePanel>());
		}
	}
	
	public virtual void UpdateJobList()
	{
		if(_buttonnum == 0)
		{
			return;
		}
		
		// Sorting comes first so that icon i shows the sorted entry i. The icons themselves are
		// never reordered.
		SortData();
		
		vhs_IconImage.SORT sorttype = GetIconBg();
		for(int i = 0;i < _buttonnum;i++)
		{
			_icon[i].SetImage(_jobdata[i]._data.jobicon,0);
			// After a re-sort an icon can hold a different entry than before, so the non-formed
			// branch must also run; otherwise the old formed state would remain.
			if(CheckFormationFromMusumeUnique(_jobdata[i]._param.musume_unique))
			{
				_icon[i].SetFormed(_usemask);
			}
			else
			{
				_icon[i].ReleaseCursor();
			}
			_icon[i].SetSpecial(vhs_DataPool.root.CheckSpecialJobForFestival(_jobdata[i]._param.musume_unique,0));
			
			// The number shown matches the sort choice. For example, "grade" shows the grade, and
			// "acquisition" passes -1.
			int num = GetIconNumber(_jobdata[i]);
			_icon[i].SetNumber(sorttype,num);
		}
	}
	
	/// <summary>
	/// Linear scan with string ==, which is an ordinal comparison. A null uniqueid matches only a
	/// null element.
	/// </summary>
	public bool CheckFormationFromMusumeUnique(string uniqueid)
	{
		if(_formationids == null)
		{
			return false;
		}
		
		int max = _formationids.Length;
		for(int i = 0;i < max;i++)
		{
			if(_formationids[i] == uniqueid)
			{
				return true;
			}
		}
		
		return false;
	}
	
	public virtual void ButtonClicked(string btnname)
	{
		switch(btnname)
		{
		case "Button_Sort":
			// OnSort is the dialog callback and ignores its result. It only re-runs UpdateJobList,
			// which reads the new selection from vhs_DefineSort.
			vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_SORT,OnSort);
			break;
		}
	}
	
	public virtual void ButtonLongPressed(string btnname)
	{
		// For example, "MENU_012" yields 12. A name without digits after the prefix makes
		// int.Parse throw.
		int index = int.Parse(btnname.Substring(_BUTTON_LABEL.Length));
		
		// The panel's position and clip range are stored along with the entry and the back screen
		// before the screen switches.
		vhs_DataCharacter.root._jobPosition = _panelMenu.transform.localPosition;
		vhs_DataCharacter.root._jobClipRange = _panelMenu.GetComponent<UIPanel>().clipRange;
		vhs_DataCharacter.root._jobdetailScreen = vhs_ScreenController.SCREEN_ID.SCREEN_STATUS_JOB_MUSUME;
		vhs_DataCharacter.root._jobdetailBack = _nowscreen;
		vhs_DataCharacter.root._musume = _jobdata[index]._param;
		vhs_DataCharacter.root._musumejob = _jobdata[index]._data;
		vhs_DataCharacter.root._playername = string.Empty;
		
		vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_STATUS_JOB_MUSUME);
	}
	
	void OnSort(string result = "")
	{
		UpdateJobList();
	}
	
	/// <summary>
	/// An unrecognised option matches no case, so the current order is left as it is.
	/// </summary>
	public void SortData()
	{
		string actionname = vhs_DefineSort.root.GetSelected(_sorttype);
		switch(actionname)
		{
		case "acquisition":
			_jobdata.Sort(SortForACQUISITION);
			break;
		case "grade":
			_jobdata.Sort(SortForGRADE);
			break;
		case "physical":
			_jobdata.Sort(SortForPHYSICAL);
			break;
		case "fighting":
			_jobdata.Sort(SortForFIGHTING);
			break;
		case "intelligence":
			_jobdata.Sort(SortForINTELLIGENCE);
			break;
		case "charming":
			_jobdata.Sort(SortForCHARMING);
			break;
		case "elegant":
			_jobdata.Sort(SortForELEGANT);
			break;
		case "level":
			_jobdata.Sort(SortForLevel);
			break;
		case "abirity_buff":
			// The eight ability options differ only in the index 1 to 8 written here before
			// sorting.
			_abilitysorttype = 1;
			_jobdata.Sort(SortForAbility);
			break;
		case "abirity_debuff":
			_abilitysorttype = 2;
			_jobdata.Sort(SortForAbility);
			break;
		case "abirity_counter_buff":
			_abilitysorttype = 3;
			_jobdata.Sort(SortForAbility);
			break;
		case "abirity_counter_debuff":
			_abilitysorttype = 4;
			_jobdata.Sort(SortForAbility);
			break;
		case "abirity_xcounter_buff":
			_abilitysorttype = 5;
			_jobdata.Sort(SortForAbility);
			break;
		case "abirity_xcounter_debuff":
			_abilitysorttype = 6;
			_jobdata.Sort(SortForAbility);
			break;
		case "abirity_point_up":
			_abilitysorttype = 7;
			_jobdata.Sort(SortForAbility);
			break;
		case "abirity_money_up":
			_abilitysorttype = 8;
			_jobdata.Sort(SortForAbility);
			break;
		}
	}
	
	/// <summary>
	/// "acquisition" and "level" share the LEVEL background; unknown options fall back to ID.
	/// </summary>
	public vhs_IconImage.SORT GetIconBg()
	{
		string actionname = vhs_DefineSort.root.GetSelected(_sorttype);
		switch(actionname)
		{
		case "acquisition":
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
		default:
			return vhs_IconImage.SORT.ID;
		}
	}
	
	public int GetIconNumber(JobData jobdata)
	{
		// Must stay in step with GetIconBg, because the two results are passed together to
		// SetNumber.
		string actionname = vhs_DefineSort.root.GetSelected(_sorttype);
		switch(actionname)
		{
		case "acquisition":
			return -1;
		case "grade":
			return jobdata._data.grade;
		case "physical":
			return jobdata._paramvalue[0];
		case "fighting":
			return jobdata._paramvalue[1];
		case "intelligence":
			return jobdata._paramvalue[2];
		case "charming":
			return jobdata._paramvalue[3];
		case "elegant":
			return jobdata._paramvalue[4];
		case "level":
			return jobdata._param.level;
		case "abirity_buff":
		case "abirity_debuff":
		case "abirity_counter_buff":
		case "abirity_counter_debuff":
		case "abirity_xcounter_buff":
		case "abirity_xcounter_debuff":
		case "abirity_point_up":
		case "abirity_money_up":
			return jobdata._abilitytype;
		default:
			return 0;
		}
	}
	
	int SortForACQUISITION(JobData a,JobData b)
	{
		// b is compared against a, so larger job_stamp values come first. Ties are ordered by
		// musume_unique ascending, which keeps the result deterministic.
		int state = b._param.job_stamp.CompareTo(a._param.job_stamp);
		if(state == 0)
		{
			state = a._param.musume_unique.CompareTo(b._param.musume_unique);
		}
		return state;
	}
	
	int SortForGRADE(JobData a,JobData b)
	{
		// Grade descending, then static ID ascending, then musume_unique. For example, grades 3, 5
		// and 5 with IDs 9 and 2 on the two grade-5 entries order as (5,2), (5,9), (3,…).
		int state = b._data.grade.CompareTo(a._data.grade);
		if(state == 0)
		{
			state = a._data.ID.CompareTo(b._data.ID);
		}
		if(state == 0)
		{
			state = a._param.musume_unique.CompareTo(b._param.musume_unique);
		}
		return state;
	}
	
	int SortForPHYSICAL(JobData a,JobData b)
	{
		// The five stat comparers follow the grade pattern but use _paramvalue[0] to [4];
		// GetIconNumber reads the same indices.
		int state = b._paramvalue[0].CompareTo(a._paramvalue[0]);
		if(state == 0)
		{
			state = a._data.ID.CompareTo(b._data.ID);
		}
		if(state == 0)
		{
			state = a._param.musume_unique.CompareTo(b._param.musume_unique);
		}
		return state;
	}
	
	int SortForFIGHTING(JobData a,JobData b)
	{
		int state = b._paramvalue[1].CompareTo(a._paramvalue[1]);
		if(state == 0)
		{
			state = a._data.ID.CompareTo(b._data.ID);
		}
		if(state == 0)
		{
			state = a._param.musume_unique.CompareTo(b._param.musume_unique);
		}
		return state;
	}
	
	int SortForINTELLIGENCE(JobData a,JobData b)
	{
		int state = b._paramvalue[2].CompareTo(a._paramvalue[2]);
		if(state == 0)
		{
			state = a._data.ID.CompareTo(b._data.ID);
		}
		if(state == 0)
		{
			state = a._param.musume_unique.CompareTo(b._param.musume_unique);
		}
		return state;
	}
	
	int SortForCHARMING(JobData a,JobData b)
	{
		int state = b._paramvalue[3].CompareTo(a._paramvalue[3]);
		if(state == 0)
		{
			state = a._data.ID.CompareTo(b._data.ID);
		}
		if(state == 0)
		{
			state = a._param.musume_unique.CompareTo(b._param.musume_unique);
		}
		return state;
	}
	
	int SortForELEGANT(JobData a,JobData b)
	{
		int state = b._paramvalue[4].CompareTo(a._paramvalue[4]);
		if(state == 0)
		{
			state = a._data.ID.CompareTo(b._data.ID);
		}
		if(state == 0)
		{
			state = a._param.musume_unique.CompareTo(b._param.musume_unique);
		}
		return state;
	}
	
	int SortForLevel(JobData a,JobData b)
	{
		int state = b._param.level.CompareTo(a._param.level);
		if(state == 0)
		{
			state = a._data.ID.CompareTo(b._data.ID);
		}
		if(state == 0)
		{
			state = a._param.musume_unique.CompareTo(b._param.musume_unique);
		}
		return state;
	}
	
	int SortForAbility(JobData a,JobData b)
	{
		// Unlike the other comparers, this compares a against b, so smaller ability values come
		// first. Ties fall through to the full grade ordering.
		int state = a._abilitysortparam[_abilitysorttype].CompareTo(b._abilitysortparam[_abilitysorttype]);
		if(state != 0)
		{
			return state;
		}
		else
		{
			return SortForGRADE(a,b);
		}
	}
}
