/*
 * Detail screen for a musume and her job, built from the data in vhs_DataCharacter.root.
 * CreateScreen fills in the name, job picture, grade star, parameters, ability text, story text
 * and equip icons, then creates a vhs_Avatar and passes OnDownloadAvatar as its callback.
 * OnDownloadAvatar applies the saved motion, opens a first tab and only then runs the base screen
 * setup. The three tab methods share _lasttab, so pressing the tab that is already open does
 * nothing. Buttons go back to the screen stored in _jobdetailBack, cycle through motions, or store
 * the chosen equip slot and open the equip screen; when a friend's player name is set, the equip
 * icons do not respond.
 */
using UnityEngine;

public class vhs_ScreenJobDetail : vhs_ScreenBase
{
	private const int _TAB_STATUS = 0;
	private const int _TAB_ABILITY = 1;
	private const int _TAB_STORY = 2;
	
	/// <summary>
	/// Number of avatar motions; Button_Motion cycles from 0 to 6 and then wraps back to 0.
	/// </summary>
	private const int _MOTION_NUM = 7;
	
	/// <summary>
	/// Prefix of each equip icon's object name; the slot number is parsed from the text after it,
	/// so "Button_IconImage_03" gives 3.
	/// </summary>
	private const string _BUTTON_LABEL = "Button_IconImage_";
	
	private const string _ICON_GOOD = "icon_good";
	private const string _ICON_EVIL = "icon_evil";
	
	private const int _STATUS_NOW = 0;
	private const int _STATUS_JOB = 1;
	private const int _STATUS_COL = 2;
	private const int _STATUS_OTH = 3;
	
	private const int _STATUS_MUSUME = 0;
	private const int _STATUS_JOB_MUSUME = 1;
	private const int _STATUS_COLLECTION_MUSUME = 2;
	
	private const int _EQUIP_NUM = 3;
	
	public GameObject _iconimage;
	
	private vhs_Avatar _avatar;
	
	private string[] _VALUE2RANK = {string.Empty,"D","C","B","A","S"};
	
	/// <summary>
	/// Current motion index, restored from vhs_LocalData when the screen is created and saved again
	/// on every change.
	/// </summary>
	private int	_motion;
	
	private bool _isCollection;
	private int _status;
	
	private musume_t	_musume;
	private staticdata.job		_musumejob;
	
	private bool	_isFriend;
	
	GameObject[] _tabs = new GameObject[3];
	/// <summary>
	/// Holds -1 until the first tab is opened, so the first call to SetStatus or SetAbility always
	/// runs.
	/// </summary>
	int _lasttab = -1;
	
	GameObject _panelStatus;
	GameObject _panelAbility;
	GameObject _panelStory;
	GameObject _panelGrade;
	UILabel	_labeljobname;
	GameObject _panelLabelStory;
	GameObject _panelLabelAbility;
	GameObject _panelEquip;
	GameObject _panelEquipLabel;
	GameObject _panelEquipBg;
	GameObject _panelLwf;
	GameObject _labelJob;
	GameObject _labelRank;
	GameObject _statusBg;
	GameObject _statusNum;
	
	GameObject[] _equipicons;
	
	public override void CreateScreen()
	{
		_panelStatus = transform.Find("Camera/Anchor/Panel_Menu/Go_Status").gameObject;
		_panelAbility = transform.Find("Camera/Anchor/Panel_Menu/Go_Ability").gameObject;
		_panelStory = transform.Find("Camera/Anchor/Panel_Menu/Go_Story").gameObject;
		_panelGrade = transform.Find("Camera/Anchor/Panel_Menu/Go_Grade").gameObject;
		
		_labeljobname = transform.Find("Camera/Anchor/Panel_Menu/Go_Common/Panel_Label/Label_Job").GetComponent<UILabel>();
		
		_motion = vhs_LocalData.root.GetLastMotion();
		
		_musume = vhs_DataCharacter.root._musume;
		_musumejob = vhs_DataCharacter.root._musumejob;
		
		// When the musume belongs to the local player (same uid), she is fetched again from the
		// data pool by musume_unique, so the pool's entry is the one shown.
		if(_musume != null && _musume.uid == vhs_DataPool.root.GetUID())
		{
			_musume = vhs_DataPool.root.GetMusumeFromMusumeUniqueID(_musume.musume_unique);
		}
		
		// Picks the board: place_detail_book when there is no musume, place_status when a player
		// name was passed in, place_equip when the job number is 0, and place_graduate otherwise.
		if(_musume == null)
		{
			vhs_Controller.root.mainStatus.SetBoard("place_detail_book");
		}
		else if(vhs_DataCharacter.root._playername != string.Empty)
		{
			vhs_Controller.root.mainStatus.SetBoard("place_status");
		}
		else if(_musumejob.jobnumber == 0)
		{
			vhs_Controller.root.mainStatus.SetBoard("place_equip");
		}
		else
		{
			vhs_Controller.root.mainStatus.SetBoard("place_graduate");
		}
		vhs_Controller.root.screenController.PlaceBoardEnabled(true);
		
		if(_musume != null)
		{
			transform.Find("Camera/Anchor/Panel_Menu/Go_Common/Panel_Label/Label_Name").GetComponent<UILabel>().text = _musume.name;
		}
		else
		{
			transform.Find("Camera/Anchor/Panel_Menu/Go_Common/Panel_Label/Label_Name").GetComponent<UILabel>().text = string.Empty;
		}
		
		// Uses the job picture by default; the player's own musume with job number 0 uses the
		// player's musume image instead.
		string imageid = "st_" + _musumejob.jobst;
		if(_musume != null && _musume.uid == vhs_DataPool.root.GetUID() && _musumejob.jobnumber == 0)
		{
			imageid = vhs_DataPool.root.GetMusumeImage();
		}
		transform.Find("Camera/AnchorC/Panel_Image/Texture").GetComponent<UITexture>().mainTexture = VGDownloader.DownloadManager.GetTextureLoader()(imageid,string.Empty);
		
		// The friend panel is shown only when a player name was passed in, and hidden otherwise.
		if(vhs_DataCharacter.root._playername != string.Empty)
		{
			transform.Find("Camera/Anchor/Panel_Menu/Go_Friend/Panel_Label/Label_Name").GetComponent<UILabel>().text = vhs_DataCharacter.root._playername;
		}
		else
		{
			transform.Find("Camera/Anchor/Panel_Menu/Go_Friend").gameObject.SetActive(false);
		}
		
		if(_musume != null)
		{
			SetEquip();
		}
		
		// The grade icon name is the grade padded to two digits, so grade 3 gives "jobstar_03";
		// job number 0 hides the grade panel.
		if(_musumejob.jobnumber != 0)
		{
			string iconname = "jobstar_" + _musumejob.grade.ToString("D2");
			transform.Find("Camera/Anchor/Panel_Menu/Go_Grade/Panel/Icon_Grade").GetComponent<UITexture>().mainTexture = VGDownloader.DownloadManager.GetTextureLoader()(iconname,"icon_grade");
			transform.Find("Camera/Anchor/Panel_Menu/Go_Grade/Panel/Icon_Grade").GetComponent<UITexture>().MakePixelPerfect();
		}
		else
		{
			transform.Find("Camera/Anchor/Panel_Menu/Go_Grade/Panel").gameObject.SetActive(false);
		}
		
		if(_musume != null)
		{
			// Compares the base parameters with the current ones; each of the five values turns
			// blue when the current value is higher, so base 40 and current 52 shows 52 in blue.
			int[] param = vhs_DataPool.root.GetMusumeBaseParamsFromMusumeUniqueID(_musume.musume_unique);
			int[] nowparam = vhs_DataPool.root.GetMusumeParamsFromMusumeT(_musume);
			
			for(int i = 0;i < 5;i++)
			{
				vhs_Number.NumberColor color = vhs_Number.NumberColor.WHITE;
				if(nowparam[i] > param[i])
				{
					color = vhs_Number.NumberColor.BLUE;
				}
				transform.Find("Camera/Anchor/Panel_Menu/Go_Status/Panel_Numbers/Numbers_Param" + i).GetComponent<vhs_Number>().UpdateNumber(nowparam[i].ToString(),color);
			}
			
			// Each pair of values adds up to 100: param_1001 = 70 shows 70 and 30, and param_1004
			// works the same way for the second pair.
			int good = _musume.param_1001;
			int evil = 100 - good;
			transform.Find("Camera/Anchor/Panel_Menu/Go_Status/Panel_Numbers/Numbers_Good").GetComponent<vhs_Number>().UpdateNumber(good.ToString(),vhs_Number.NumberColor.BASECOLOR);
			transform.Find("Camera/Anchor/Panel_Menu/Go_Status/Panel_Numbers/Numbers_Evil").GetComponent<vhs_Number>().UpdateNumber(evil.ToString(),vhs_Number.NumberColor.BASECOLOR);
			int toru = _musume.param_1004;
			int toyaka = 100 - toru;
			transform.Find("Camera/Anchor/Panel_Menu/Go_Status/Panel_Numbers/Numbers_Otenba").GetComponent<vhs_Number>().UpdateNumber(toru.ToString(),vhs_Number.NumberColor.BASECOLOR);
			transform.Find("Camera/Anchor/Panel_Menu/Go_Status/Panel_Numbers/Numbers_Oshitoyaka").GetComponent<vhs_Number>().UpdateNumber(toyaka.ToString(),vhs_Number.NumberColor.BASECOLOR);
		}
		
		if(_musumejob.jobnumber != 0)
		{
			// The ability icon and text are filled in only for job numbers other than 0, and only
			// when ability data is found.
			staticdata.battleability jobability = vhs_DataPool.root.GetAbilityDataFromJobData(_musumejob);
			if(jobability != null)
			{
				Debug.Log("icon_ability_:" + jobability.abilityicon);
				string iconid = "icon_ability_" + jobability.abilityicon;
				transform.Find("Camera/Anchor/Panel_Menu/Go_Ability/Panel_Icon/Ability").GetComponent<UITexture>().mainTexture = VGDownloader.DownloadManager.GetTextureLoader()(iconid,string.Empty);
				transform.Find("Camera/Anchor/Panel_Menu/Go_Ability/Panel_Label/Label_Ability").gameObject.GetComponent<UILabel>().text = jobability.text;
			}
		}
		
		transform.Find("Camera/Anchor/Panel_Menu/Go_Story/Panel_Label/Label_Story").GetComponent<UILabel>().text = _musumejob.jobtext;
		
		// The avatar is added as a child of the Position node; its parts come from the musume when
		// one is set, and from the collection data for the job ID otherwise.
		GameObject position = transform.Find("Camera/Anchor/Panel_Menu/Go_Common/Panel_Lwf/Position").gameObject;
		GameObject lwf = NGUITools.AddChild(position);
		_avatar = lwf.AddComponent<vhs_Avatar>();
		string[] avatartarts = null;
		if(_musume != null)
		{
			avatartarts = vhs_DataMiniChara.root.GetMiniCharaPartsFromMusume(_musume);
		}
		else
		{
			avatartarts = vhs_DataPool.root.GetMusumeAvatarPartsForCollection(_musumejob.ID);
		}
		
		_avatar.Initialize(string.Empty,avatartarts,OnDownloadAvatar,true);
	}
	
	/// <summary>
	/// Finishes building the screen once the avatar reports back: opens the status tab for a musume
	/// or the ability tab when there is none, plays sound effect 3, and then calls base
	/// CreateScreen.
	/// </summary>
	void OnDownloadAvatar(string result)
	{
		_avatar.ChangeMotion(_motion);
		
		if(_musume != null)
		{
			SetStatus();
		}
		else
		{
			SetAbility();
		}
		
		vhs_Controller.root.soundController.PlaySE(3,false,1f);
		
		base.CreateScreen();
	}
	
	/// <summary>
	/// Shows the status and grade panels with the job name as the header.
	/// </summary>
	void SetStatus()
	{
		if(_lasttab == _TAB_STATUS)
		{
			return;
		}
		_lasttab = _TAB_STATUS;

		_panelStatus.SetActive(true);
		_panelAbility.SetActive(false);
		_panelStory.SetActive(false);
		_panelGrade.SetActive(true);
		
		_labeljobname.text = _musumejob.jobname;
	}
	
	/// <summary>
	/// Hides the grade panel and shows the ability name as the header; if the job has no ability
	/// data, the previous header text stays.
	/// </summary>
	void SetAbility()
	{
		if(_lasttab == _TAB_ABILITY)
		{
			return;
		}
		_lasttab = _TAB_ABILITY;

		_panelStatus.SetActive(false);
		_panelAbility.SetActive(true);
		_panelStory.SetActive(false);
		_panelGrade.SetActive(false);
		
		staticdata.battleability jobability = vhs_DataPool.root.GetAbilityDataFromJobData(_musumejob);
		
		if(jobability != null)
		{
			_labeljobname.text = jobability.abilityname;
		}
	}
	
	/// <summary>
	/// Shows the story and grade panels with the job name as the header.
	/// </summary>
	void SetStory()
	{
		if(_lasttab == _TAB_STORY)
		{
			return;
		}
		_lasttab = _TAB_STORY;

		_panelStatus.SetActive(false);
		_panelAbility.SetActive(false);
		_panelStory.SetActive(true);
		_panelGrade.SetActive(true);
		
		_labeljobname.text = _musumejob.jobname;
	}
	
	/// <summary>
	/// Builds one icon per slot under Icon_00, Icon_01 and so on, and names each with _BUTTON_LABEL
	/// so that clicks reach ButtonClicked. An icon stays blank when the costume array is null or
	/// too short, when the entry is null or has item_id 0, or when no equip data is found.
	/// </summary>
	void SetEquip()
	{
		GameObject[] _equipicons = new GameObject[vhs_DefineJobDetail._EQUIP_NUM];
		avatar_costume_t[] equips = _musume.avatar_costume;
		for(int i = 0;i < _EQUIP_NUM;i++)
		{
			GameObject target = transform.Find("Camera/Anchor/Panel_Menu/Go_Common/Panel_Equip/Icon_" + i.ToString("D2")).gameObject;
			
			_equipicons[i] = NGUITools.AddChild(target,_iconimage);
			NGUITools.SetLayer(_equipicons[i],target.layer);
			_equipicons[i].name = _BUTTON_LABEL + i.ToString("D2");
			_equipicons[i].GetComponent<vhs_IconImage>().Initialize(vhs_IconImage.TYPE.ITEM);
			
			if(equips == null) continue;
			
			// Maps the slot to a costume array index through _SLOT2INDEX, which keeps the same
			// number for all six slots.
			int index = vhs_DefineJobDetail._SLOT2INDEX[i];
			
			if(equips.Length <= index) continue;
			
			if(equips[index] == null || equips[index].item_id == 0) continue;
			
			staticdata.equip equipdata = vhs_DataEquip.root.GetEquipDataFromID(equips[index].item_id);
			if(equipdata == null) continue;
			
			_equipicons[i].GetComponent<vhs_IconImage>().SetImage(equipdata.itemicon,0);
			_equipicons[i].GetComponent<vhs_IconImage>().SetLimit(equips[index].limit_num);
			// Marks the icon as special when the data pool flags this item as a festival equip.
			bool tmp = vhs_DataPool.root.CheckSpecialEquipForFestival(equips[index].item_id,0);
			_equipicons[i].GetComponent<vhs_IconImage>().SetSpecial(tmp);
			_equipicons[i].GetComponent<vhs_IconImage>().SetLongPress(true);
		}
	}
	
	public void ButtonClicked(string btnname)
	{
		switch(btnname)
		{
		// Goes back to the stored screen; for the job list and job delete screens, it sets
		// _useBackup first.
		case "Button_Back":
			switch(vhs_DataCharacter.root._jobdetailBack)
			{
			case vhs_ScreenController.SCREEN_ID.SCREEN_JOBLIST:
			case vhs_ScreenController.SCREEN_ID.SCREEN_JOBDELETE:
				vhs_DataCharacter.root._useBackup = true;
				break;
			}
			
			vhs_Controller.root.screenController.SetScreen(vhs_DataCharacter.root._jobdetailBack);
			break;
		case "Button_Motion":
			// The motion index wraps: 6 + 1 = 7 reaches _MOTION_NUM and goes back to 0, and the
			// new index is saved for the next visit.
			_motion++;
			if(_motion >= _MOTION_NUM)
			{
				_motion = 0;
			}
			
			_avatar.ChangeMotion(_motion);
			
			vhs_LocalData.root.SetLastMotion(_motion);
			break;
		case "Button_Status":
			SetStatus();
			break;
		case "Button_Ability":
			SetAbility();
			break;
		case "Button_Story":
			SetStory();
			break;
		case "Button_Illust":
			vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_JOB_ENDING_IMAGE,null);
			break;
		case "Button_IconImage_00":
		case "Button_IconImage_01":
		case "Button_IconImage_02":
		case "Button_IconImage_03":
		case "Button_IconImage_04":
		case "Button_IconImage_05":
			// For a friend's musume, the equip icons do not open the equip screen.
			if(vhs_DataCharacter.root._playername != string.Empty)
			{
				return;
			}
			
			// Takes the slot from the name suffix and its type from _SLOT2TYPE, so slot 4 gives
			// type 4 and slot 0 gives type 1. It stores the choice and the player's avatar parts
			// in vhs_DataCharacter.root before switching screens.
			int equipslot = int.Parse(btnname.Substring(_BUTTON_LABEL.Length));
			vhs_DataCharacter.root._selectslot = vhs_DefineJobDetail._SLOT2TYPE[equipslot];
			vhs_DataCharacter.root._selectequipslot = equipslot;
			vhs_DataCharacter.root._selectequiptype = vhs_DefineJobDetail._SLOT2TYPE[equipslot];
			
			vhs_DataCharacter.root._avatarparts = vhs_DataPool.root.GetMyAvatarParts();
			
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_JOBEQUIP);
			break;
		}
	}
	
	/// <summary>
	/// A long press on an equip icon opens the item detail for that slot's costume. It returns
	/// early for any other button name, for a friend's musume, for an index past the end of the
	/// costume array, and for an empty slot.
	/// </summary>
	public void ButtonLongPressed(string btnname)
	{
		switch(btnname)
		{
		case "Button_IconImage_00":
			break;
		case "Button_IconImage_01":
			break;
		case "Button_IconImage_02":
			break;
		case "Button_IconImage_03":
			break;
		case "Button_IconImage_04":
			break;
		case "Button_IconImage_05":
			break;
		default:
			return;
		}
		
		if(vhs_DataCharacter.root._playername != string.Empty)
		{
			return;
		}
		
		avatar_costume_t[] equips = _musume.avatar_costume;
		
		int index = int.Parse(btnname.Substring(_BUTTON_LABEL.Length));
		int equipslot = vhs_DefineJobDetail._SLOT2INDEX[index];
		if(equips.Length <= equipslot) return;
		
		if(equips[equipslot] == null || equips[equipslot].item_id == 0) return;
		
		vhs_OpenDetail.OpenItemDetail(equips[equipslot].item_id,equips[equipslot].costume_unique);
	}
}
