/*
 * Debug screen for previewing an avatar and replaying events. It hides the map, builds one part-ID
 * input row per static parts record and one button per motion label, and shows the avatar scaled
 * on its own panel. A submitted part ID goes to OnSubmit, which rebuilds the 49-slot parts array
 * and recreates the vhs_Avatar component, while a motion button only replays a motion on the
 * current avatar. PlayEvent fills the vhs_Data* and DATAPOOL singletons with made-up results for
 * the chosen type and outcome, hides this screen's UI and instantiates the event player prefab.
 * For type 0 it does this only after the network reply reaches OnNetworkResult. OnFinishPlayEvent,
 * registered as the player's debug listener, destroys the player and restores the UI.
 */
using System.Collections.Generic;
using UnityEngine;
using static VGDownloader;

public class vhs_DebugAvatar : vhs_ScreenBase
{
	/// <summary>
	/// Slot indices into the 49-entry parts array, where each group spans TOP through BOTTOM
	/// inclusive: BASE 0-11, FACE 12-23, HAIR 24-25, WARE 26-37, GLASS 38, HAT 39-40, NECK 41,
	/// RIBBON 42, TAIL 43, WEAPON 44-45, WING 46 and SHADOW 48; no constant names slot 47.
	/// </summary>
	const int		_BASE_TOP			= 0;
	const int		_BASE_BOTTOM		= _BASE_TOP+11;
	const int		_FACE_TOP			= _BASE_BOTTOM+1;
	const int		_FACE_BOTTOM		= _FACE_TOP+11;
	const int		_HAIR_TOP			= _FACE_BOTTOM+1;
	const int		_HAIR_BOTTOM		= _HAIR_TOP+1;
	const int		_WARE_TOP			= _HAIR_BOTTOM+1;
	const int		_WARE_BOTTOM		= _WARE_TOP+11;
	const int		_GLASS				= _WARE_BOTTOM+1;
	const int		_HAT_TOP			= _GLASS+1;
	const int		_HAT_BOTTOM			= _HAT_TOP+1;
	const int		_NECK				= _HAT_BOTTOM+1;
	const int		_RIBBON				= _NECK+1;
	const int		_TAIL				= _RIBBON+1;
	const int		_WEAPON_TOP			= _TAIL+1;
	const int		_WEAPON_BOTTOM		= _WEAPON_TOP+1;
	const int		_WING				= _WEAPON_BOTTOM+1;
	const int		_SHADOW				= _WING+2;

	string[]	_PARTS_LABEL	=
	{ string.Empty, "1000101", "1100011", "1100071", "1100091", "1100111", "1100221",
		"1100311", "1100471", "1100501", "1100821", "1100981", "2100011", "2100101",
		"2100191", "9999999", "1000116", "1000117", "1000118", "1000119", "1000120"};

	vhs_Avatar		_avatar;
	GameObject		_avatarpos;
	string[]		_partsname;
	/// <summary>
	/// Uniform avatar scale, where 4 is shown as "x 1" by SetLabel; Button_Down clamps it at 1.
	/// </summary>
	float			_scale;
	string			_motion;
	/// <summary>
	/// First slot that OnUpdate writes; when it equals a group's TOP constant, OnUpdate writes the
	/// whole group through its BOTTOM.
	/// </summary>
	int				_changetype;
	UILabel			_label;
	GameObject		_slideavatar;
	GameObject		_arbeitbg;
	UITexture		_arbeittx;
	string			_lastbg;
	GameObject		_whitemask;

	public	GameObject	_prefabButton;
	GameObject[]	_button;
	GameObject		_slideMenu;
	UISprite		_slideButton;
	/// <summary>
	/// True when the next UpdateSlideButton call will move the parts menu to x -300; each call
	/// flips it.
	/// </summary>
	bool			_isSlide;
	int				_buttonnum;
	/// <summary>
	/// Entry i pairs with _button[i] because both come from the same loop, and OnSubmit relies on
	/// that shared index.
	/// </summary>
	staticdata.parts[]		_sdparts;

	public	GameObject	_prefabButtonR;
	GameObject[]	_buttonR;
	GameObject		_slideMenuR;
	UISprite		_slideButtonR;
	bool			_isSlideR;
	int				_buttonnumR;

	/// <summary>
	/// Event player instance currently shown, or null; PlayEvent and OnFinishPlayEvent destroy it
	/// before replacing or restoring.
	/// </summary>
	GameObject		_eventplayer;

	GameObject		_topparts;
	GameObject		_bottomparts;

	/// <summary>
	/// Event type cycled 0 to 2 by Button_Type: PlayEvent takes the network path for 0, BATTLE for
	/// 1 and BATTLE_EVENT for 2.
	/// </summary>
	int			_eventtype;
	UILabel		_eventtypelabel;
	/// <summary>
	/// Outcome index cycled 0 to 2 by Button_Success; its label set depends on _eventtype.
	/// </summary>
	int			_success;
	UILabel		_successlabel;
	UIInput		_eventidlabel;

	public override void CreateScreen()
	{
		// The map stays hidden while this screen is up, and Button_Back turns it on again before
		// switching screens.
		vhs_Controller.root.goMap.SetActive(false);
		_topparts = transform.Find("Camera/AnchorT").gameObject;
		_bottomparts = transform.Find("Camera/AnchorB").gameObject;
		_successlabel = transform.Find("Camera/AnchorB/Common_Button/Button_Success/Label").GetComponent<UILabel>();
		_eventtypelabel = transform.Find("Camera/AnchorB/Common_Button/Button_Type/Label").GetComponent<UILabel>();
		_eventidlabel = transform.Find("Camera/AnchorB/Common_Button/Input").GetComponent<UIInput>();
		_arbeitbg = transform.Find("Camera00/Anchor/Panel_Bg/Texture").gameObject;
		_arbeittx = _arbeitbg.GetComponent<UITexture>();
		// The background stays hidden until SetArbeitBg shows it on the type 0 path.
		_arbeitbg.SetActive(false);
		_whitemask = transform.Find("Camera00/Anchor/Panel_Bg/Mask_White").gameObject;
		_scale = 4.0f;
		_slideavatar = transform.Find("Camera00/Anchor/Panel_Avatar").gameObject;
		GameObject	parent = transform.Find("Camera00/Anchor/Panel_Avatar/Avatar").gameObject;
		_avatarpos = NGUITools.AddChild(parent);
		_avatarpos.transform.localPosition = new Vector3(0,0,0);
		_avatarpos.transform.localScale = new Vector3(_scale, _scale, 1);
		_motion = "_walk";
		_avatar = _avatarpos.AddComponent<vhs_Avatar>();
		// Every slot starts empty, so the first avatar has no parts; the size 49 covers the slot
		// constants 0-48.
		_partsname = new string[49];
		for (int i=0;i<49;i++)
		{
			_partsname[i] = string.Empty;
		}
		_avatar.SetDefaultLabel(_motion);
		_avatar.Initialize(string.Empty, _partsname, null, true);
		_label = transform.Find("Camera/AnchorT/Panel_Label/Label").GetComponent<UILabel>();
		_label.text = string.Empty;
		SetLabel();
		_sdparts = DATAPOOL.root.sd_parts;
		_buttonnum = _sdparts.Length;
		_button = new GameObject[_buttonnum];
		parent = transform.Find("Camera/Anchor/SlideMenu/SlideButton").gameObject;
		for (int i=0;i<_buttonnum;i++)
		{
			_button[i] = NGUITools.AddChild(parent, _prefabButton);
			NGUITools.SetLayer(_button[i], parent.layer);
			// Each row is labelled with its record ID padded to two digits, so 7 becomes "07:".
			// Its input shows parts_name, and submitting it calls OnSubmit.
			_button[i].transform.Find("Label").GetComponent<UILabel>().text = string.Empty+_sdparts[i].ID.ToString("D2") + ":";
			_button[i].transform.Find("Input/Label").GetComponent<UILabel>().text = _sdparts[i].parts_name;
			_button[i].GetComponent<vhs_DebugButtonInput>().SetListener(OnSubmit);
		}
		_slideMenu = transform.Find("Camera/Anchor/SlideMenu").gameObject;
		_slideButton = transform.Find("Camera/Anchor/SlideMenu/Panel/Button_Slide/Background").GetComponent<UISprite>();
		// Starting true makes the zero-duration call below snap the menu to x -300 and the avatar
		// panel 150 left. The menu is then closed and the flag is false.
		_isSlide = true;
		UpdateSlideButton(0f);

		_buttonnumR = vhs_AvatarDefine._MOTION_LABEL.Length;
		_buttonR = new GameObject[_buttonnumR];
		parent = transform.Find("Camera/Anchor/SlideR/SlideButton").gameObject;
		for (int i=0;i<_buttonnumR;i++)
		{
			_buttonR[i] = NGUITools.AddChild(parent, _prefabButtonR);
			// The name carries the motion index, which the default branch of ButtonClicked parses
			// back; Button_Motion_03 gives 3.
			_buttonR[i].name = "Button_Motion_"+i.ToString("D2");
			NGUITools.SetLayer(_buttonR[i], parent.layer);
			_buttonR[i].transform.Find("Label").GetComponent<UILabel>().text = vhs_AvatarDefine._MOTION_LABEL[i];
		}
		_slideMenuR = transform.Find("Camera/Anchor/SlideR").gameObject;
		_slideButtonR = transform.Find("Camera/Anchor/SlideR/Panel/Button_Slide_R/Background").GetComponent<UISprite>();
		_isSlideR = true;
		// Same start-up step for the motion menu, which snaps to x 260 while the avatar panel
		// moves 130 right. Both menus start closed, with the panel 20 left of its original spot.
		UpdateSlideMotionButton(0f);

		// Starting at -1 lets UpdateType advance to type 0 and reset the outcome. The outcome is
		// then reset and advanced again, so the screen starts at type 0, outcome 0.
		_eventtype = -1;
		UpdateType();
		_success = -1;
		UpdateSuccess();
		base.CreateScreen();
	}
	/// <summary>
	/// Writes select into slot _changetype and, when that is a group TOP, every slot through the
	/// group's BOTTOM, then rebuilds. For example, 12 fills slots 12-23, while 38 fills only slot
	/// 38.
	/// </summary>
	public void OnUpdate(string select)
	{
		int			top = _changetype;
		int			bottom = _changetype;
		switch (_changetype)
		{
			case _BASE_TOP:		bottom = _BASE_BOTTOM;		break;
			case _FACE_TOP:		bottom = _FACE_BOTTOM;		break;
			case _HAIR_TOP:		bottom = _HAIR_BOTTOM;		break;
			case _WARE_TOP:		bottom = _WARE_BOTTOM;		break;
			case _HAT_TOP:		bottom = _HAT_BOTTOM;		break;
			case _WEAPON_TOP:	bottom = _WEAPON_BOTTOM;	break;
		}
		for (int i=top;i<=bottom;i++)
		{
			_partsname[i] = select;
		}
		UpdateAvatar();
	}
	/// <summary>
	/// The avatar is rebuilt rather than updated: the old vhs_Avatar component is destroyed, and a
	/// new one is added and initialised from _partsname with the current motion as its default
	/// label.
	/// </summary>
	void UpdateAvatar()
	{
		if (_avatar != null)
		{
			GameObject.Destroy(_avatar);
			_avatar = null;
		}
		_avatar = _avatarpos.AddComponent<vhs_Avatar>();
		_avatar.SetDefaultLabel(_motion);
		_avatar.Initialize(string.Empty, _partsname, null, true);
	}
	/// <summary>
	/// The motion is stored so the next UpdateAvatar rebuild starts on it, and it is played on the
	/// current avatar right away.
	/// </summary>
	public void OnUpdateMotion(string select)
	{
		_motion = select;
		_avatar.GotoAndPlay(select);
	}
	void SetLabel()
	{
		// Scale is shown relative to 4, so 5.5 shows as "x 1.375" and the floor of 1 shows as "x
		// 0.25".
		float	scalevalue = _scale/4.0f;
		_label.text = "x "+scalevalue;
	}
	void ButtonClicked(string btnname)
	{
		switch (btnname)
		{
			case "Button_Back":
				vhs_Controller.root.goMap.SetActive(true);
				vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.DEBUG_MENU);
				break;

			case "Button_Slide":
				UpdateSlideButton();
				break;
			case "Button_Slide_R":
				UpdateSlideMotionButton();
				break;

			case "Button_Up":
				_scale += 0.5f;
				// Each press changes scale by 0.5 with a 0.2 second tween, and only the downward
				// step is clamped.
				TweenScale.Begin(_avatarpos, 0.2f, new Vector3(_scale, _scale, 1) );
				SetLabel();
				break;
			case "Button_Down":
				_scale -= 0.5f;
				if (_scale < 1)
				{
					_scale = 1;
				}
				TweenScale.Begin(_avatarpos, 0.2f, new Vector3(_scale, _scale, 1) );
				SetLabel();
				break;

			case "Button_Play":
				PlayEvent();
				break;

			case "Button_Shadow":
				// Toggles slot 48 between empty and one fixed part string, then rebuilds the
				// avatar.
				if (_partsname[_SHADOW] == string.Empty)	_partsname[_SHADOW] = "1000101";	else _partsname[_SHADOW] = string.Empty;
				UpdateAvatar();
				break;

			case "Button_Type":
				UpdateType();
				break;

			case "Button_Success":
				UpdateSuccess();
				break;

			case "Button_Skip":
				if (_eventplayer != null)
				{
					// SendMessage lets the player's own ButtonClicked handle the skip, and
					// DontRequireReceiver avoids an error when no handler exists.
					_eventplayer.SendMessage("ButtonClicked", "Button_Skip", SendMessageOptions.DontRequireReceiver);
				}
				break;

			default:
				// Any name not matched above is treated as a motion button, so it must be
				// Button_Motion_ followed by an index into _MOTION_LABEL.
				int		num = int.Parse(btnname.Substring("Button_Motion_".Length));
				this.OnUpdateMotion(vhs_AvatarDefine._MOTION_LABEL[num]);
				break;
		}
	}
	/// <summary>
	/// Toggles the parts menu between x -300 and x 0 and shifts the avatar panel 150 left or right
	/// of its current position, so this shift adds to the motion menu's shift. framecount is passed
	/// as the tween duration.
	/// </summary>
	void UpdateSlideButton(float framecount = 0.2f)
	{
		TweenPosition	tween;
		Vector3			bgpos = _slideavatar.transform.localPosition;
		if (_isSlide)
		{
			tween = TweenPosition.Begin(_slideMenu, framecount, new Vector3(-300, 0, 0));
			tween.method = UITweener.Method.EaseIn;
			tween = TweenPosition.Begin(_slideavatar, framecount, new Vector3(bgpos.x-150, bgpos.y, bgpos.z));
			tween.method = UITweener.Method.EaseIn;
			_slideButton.spriteName = "button_R";
		} else {
			tween = TweenPosition.Begin(_slideMenu, framecount, new Vector3(0, 0, 0));
			tween.method = UITweener.Method.EaseOut;
			tween = TweenPosition.Begin(_slideavatar, framecount, new Vector3(bgpos.x+150, bgpos.y, bgpos.z));
			tween.method = UITweener.Method.EaseOut;
			_slideButton.spriteName = "button_L";
		}
		_isSlide = !_isSlide;
	}
	void OnSubmit(string result)
	{
		// Every submission rebuilds all slots from scratch using every row, not just the submitted
		// one, and rows whose ID parsed as 0 are skipped. UpdateAvatarParts takes the record ID,
		// the typed ID and the array, and its returned array is kept.
		_partsname = new string[49];
		for (int i=0;i<49;i++)
		{
			_partsname[i] = string.Empty;
		}
		for (int i=0;i<_buttonnum;i++)
		{
			int		num = _button[i].GetComponent<vhs_DebugButtonInput>().GetID();
			if (num == 0)	continue;
			_partsname = vhs_DataPool.root.UpdateAvatarParts(_sdparts[i].ID, num, _partsname);
		}
		UpdateAvatar();
	}
	/// <summary>
	/// Mirror of UpdateSlideButton for the motion menu: it moves between x 260 and x 0 and shifts
	/// the avatar panel 130 the opposite way from the parts menu's shift.
	/// </summary>
	void UpdateSlideMotionButton(float framecount = 0.2f)
	{
		TweenPosition	tween;
		Vector3			bgpos = _slideavatar.transform.localPosition;
		if (_isSlideR)
		{
			tween = TweenPosition.Begin(_slideMenuR, framecount, new Vector3(260, 0, 0));
			tween.method = UITweener.Method.EaseIn;
			tween = TweenPosition.Begin(_slideavatar, framecount, new Vector3(bgpos.x+130, bgpos.y, bgpos.z));
			tween.method = UITweener.Method.EaseIn;
			_slideButtonR.spriteName = "button_L";
		} else {
			tween = TweenPosition.Begin(_slideMenuR, framecount, new Vector3(0, 0, 0));
			tween.method = UITweener.Method.EaseOut;
			tween = TweenPosition.Begin(_slideavatar, framecount, new Vector3(bgpos.x-130, bgpos.y, bgpos.z));
			tween.method = UITweener.Method.EaseOut;
			_slideButtonR.spriteName = "button_R";
		}
		_isSlideR = !_isSlideR;
	}

	void UpdateType()
	{
		// Cycles 0, 1, 2, 0 and resets the outcome to -1, so UpdateSuccess lands on 0 for the new
		// type.
		_eventtype = (_eventtype+1) % 3;
		switch (_eventtype)
		{
			case 0:		_eventtypelabel.text = "アルバイト";	break;
			case 1:		_eventtypelabel.text = "選定試験";		break;
			case 2:		_eventtypelabel.text = "フェス";		break;
		}
		_success = -1;
		UpdateSuccess();
	}
	void UpdateSuccess()
	{
		// Both label sets cycle the same index 0 to 2; only the text differs between type 0 and
		// types 1 and 2. While _eventtype is -1, nothing changes.
		switch (_eventtype)
		{
			case 0:
				_success = (_success+1) % 3;
				switch (_success)
				{
					case 0:		_successlabel.text = "大成功";	break;
					case 1:		_successlabel.text = "成功";	break;
					case 2:		_successlabel.text = "失敗";	break;
				}
				break;
			case 1:
			case 2:
				_success = (_success+1) % 3;
				switch (_success)
				{
					case 0:		_successlabel.text = "完全勝利";	break;
					case 1:		_successlabel.text = "勝利";	break;
					case 2:		_successlabel.text = "敗北";	break;
				}
				break;
		}
	}
	void PlayEvent()
	{
		// Any player still shown is destroyed before a new one is built.
		if (_eventplayer != null)
		{
			Destroy(_eventplayer);
			_eventplayer = null;
		}
		string		id = _eventidlabel.text;
		// The check runs before the UI is hidden, so on failure the screen stays as it was and
		// OnError only closes the dialog.
		if (CheckBytes(id) == false)
		{
			// 再生に必要なファイルがありません
			vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.DEBUG_INPUT_ID_ERROR);
			vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON, OnError);
			return;
		}
		// Registers OnFinishPlayEvent with the event player data and hides all of this screen's UI
		// during playback.
		vhs_DataEventPlayer.root._debugListener = OnFinishPlayEvent;
		vhs_DataEventPlayer.root._isDebugMode = true;
		_topparts.SetActive(false);
		_bottomparts.SetActive(false);
		_slideavatar.SetActive(false);
		_slideMenuR.SetActive(false);
		_slideMenu.SetActive(false);

		// The typed ID gets the same cc prefix that CheckBytes searched for.
		vhs_DataArbeit.root.eventid = "cc"+id;
		switch (_eventtype)
		{
			case 0:
				// Type 0 returns without building the player, and OnNetworkResult builds it once
				// the request answers.
				vhs_Controller.root.networkController.GetArbeitData(OnNetworkResult);
				return;

			case 1:
				vhs_DataEventPlayer.root.type = vhs_ScreenEventPlayer.TYPE.BATTLE;
				// 2-_success turns outcome 0, 1, 2 into result 2, 1, 0.
				vhs_DataBattle.root.battleResult.result = 2-_success;
				vhs_DataBattle.root.battleResultParamID = new int[] {2, 3, 4};
				vhs_DataBattle.root.battleResultMyParams = new int[] {1000, 2000, 3000};
				vhs_DataBattle.root.battleResultRivalParams = new int[] {1000, 2000, 3000};

				int[]	results = new int[] {0, 0, 0};
				themebattle_detail_t[] result_detail = new themebattle_detail_t[3];
				for (int i=0;i<results.Length;i++)
				{
					// Outcome 0 gives round results {1,1,1}, outcome 1 gives {1,0,1} from (i+1)%2,
					// and outcome 2 gives {0,0,0}. Each result adds to the own parameter and its
					// XOR with 1 adds to the rival's, so outcome 1 yields own {1001,2000,3001} and
					// rival {1000,2001,3000}.
					if (_success == 0)	results[i] = 1;
					if (_success == 1)	results[i] = (i+1)%2;
					if (_success == 2)	results[i] = 0;
					vhs_DataBattle.root.battleResultMyParams[i] += results[i];
					vhs_DataBattle.root.battleResultRivalParams[i] += results[i]^1;
				}
				vhs_DataBattle.root.battleResultResults = results;
				// ぬるぽー避け
				DATAPOOL.root.turnbattle_result = new turnbattle_result_t();
				DATAPOOL.root.turnbattle_result.battle_result = new themebattle_t();
				DATAPOOL.root.turnbattle_result.battle_result.result_detail = new themebattle_detail_t[3];
				DATAPOOL.root.turnbattle_result.battle_result.job = new array_string_int();
				DATAPOOL.root.turnbattle_result.battle_result.rival_job = new array_string_int();
				DATAPOOL.root.turnbattle_result.battle_ability = new battle_ability_t[0];
				DATAPOOL.root.turnbattle_result.rival_battle_ability = new battle_ability_t[0];
				DATAPOOL.root.turnbattle_result.other_ability = new battle_ability_t[0];
				DATAPOOL.root.turnbattle_result.rival_other_ability = new battle_ability_t[0];

				DATAPOOL.root.turnbattle_result.battle_result.result = 2-_success;
				for (int i=0;i<3;i++)
				{
					// Own keys are "00"-"02" with jobs 2-4, and rival keys are "10"-"12" with jobs
					// 1003-1005. Each detail copies its round's param ID, both parameters and the
					// result.
					string	userunique = "0"+i;
					string	rivalunique = "1"+i;
					DATAPOOL.root.turnbattle_result.battle_result.job[userunique] = 2+i;
					DATAPOOL.root.turnbattle_result.battle_result.rival_job[rivalunique] = 1003+i;
					themebattle_detail_t	td = new themebattle_detail_t();
					td.user_musume_unique = userunique;
					td.rival_musume_unique = rivalunique;
					td.param_id = vhs_DataBattle.root.battleResultParamID[i];
					td.user = vhs_DataBattle.root.battleResultMyParams[i];
					td.rival = vhs_DataBattle.root.battleResultRivalParams[i];
					td.result = results[i];
					DATAPOOL.root.turnbattle_result.battle_result.result_detail[i] = td;
				}
				break;

			case 2:
				vhs_DataEventPlayer.root.type = vhs_ScreenEventPlayer.TYPE.BATTLE_EVENT;
				vhs_DataBattleOfficial.root.battleResult.result = 2-_success;
				// Same scheme as type 1 over five rounds, so outcome 1 gives {1,0,1,0,1}. The
				// detail records here carry only the unique keys, and cheer_cnt is fixed at 200.
				vhs_DataBattleOfficial.root.battleResultParamID = new int[] {5, 1, 2, 3, 4};
				vhs_DataBattleOfficial.root.battleResultMyParams = new int[] {1000, 2000, 3000, 4000, 5000};
				vhs_DataBattleOfficial.root.battleResultRivalParams = new int[] {1000, 2000, 3000, 4000, 5000};

				int[]	resultEvents = new int[] {0, 0, 0, 0, 0};
				for (int i=0;i<resultEvents.Length;i++)
				{
					if (_success == 0)	resultEvents[i] = 1;
					if (_success == 1)	resultEvents[i] = (i+1)%2;
					if (_success == 2)	resultEvents[i] = 0;
					vhs_DataBattleOfficial.root.battleResultMyParams[i] += resultEvents[i];
					vhs_DataBattleOfficial.root.battleResultRivalParams[i] += resultEvents[i]^1;
				}
				vhs_DataBattleOfficial.root.battleResultResults = resultEvents;
				DATAPOOL.root.eventbattle_result = new eventbattle_result_t();
				DATAPOOL.root.eventbattle_result.battle_result = new themebattle_t();
				DATAPOOL.root.eventbattle_result.battle_result.result_detail = new themebattle_detail_t[5];
				DATAPOOL.root.eventbattle_result.battle_result.job = new array_string_int();
				DATAPOOL.root.eventbattle_result.battle_result.rival_job = new array_string_int();
				DATAPOOL.root.eventbattle_result.battle_ability = new battle_ability_t[0];
				DATAPOOL.root.eventbattle_result.rival_battle_ability = new battle_ability_t[0];
				DATAPOOL.root.eventbattle_result.other_ability = new battle_ability_t[0];
				DATAPOOL.root.eventbattle_result.rival_other_ability = new battle_ability_t[0];

				DATAPOOL.root.eventbattle_result.battle_result.result = 2-_success;
				DATAPOOL.root.eventbattle_result.battle_result.cheer_cnt = 200;
				for (int i=0;i<5;i++)
				{
					string	userunique = "0"+i;
					string	rivalunique = "1"+i;
					DATAPOOL.root.eventbattle_result.battle_result.job[userunique] = 2+i;
					DATAPOOL.root.eventbattle_result.battle_result.rival_job[rivalunique] = 1003+i;
					themebattle_detail_t	td = new themebattle_detail_t();
					td.user_musume_unique = userunique;
					td.rival_musume_unique = rivalunique;
					DATAPOOL.root.eventbattle_result.battle_result.result_detail[i] = td;
				}
				break;
		}

		string			path = "Prefabs/Screen/Screen_EventPlayer";
		// Types 1 and 2 build the player here straight away.
		GameObject		prefab = (GameObject)Resources.Load(path, typeof(GameObject));
		_eventplayer = (GameObject)GameObject.Instantiate(prefab);
		vhs_ScreenBase	screen = _eventplayer.GetComponent<vhs_ScreenBase>();
		screen.CreateScreen();
		prefab = null;
	}
	void OnFinishPlayEvent(string result)
	{
		// The result string is not read. The method undoes PlayEvent's changes, and it also hides
		// the background and shows the white mask that OnNetworkResult swapped.
		if (_eventplayer != null)
		{
			Destroy(_eventplayer);
			_eventplayer = null;
		}
		vhs_DataEventPlayer.root._debugListener = null;
		vhs_DataEventPlayer.root._isDebugMode = false;
		_topparts.SetActive(true);
		_bottomparts.SetActive(true);
		_slideavatar.SetActive(true);
		_slideMenuR.SetActive(true);
		_slideMenu.SetActive(true);
		_arbeitbg.SetActive(false);
		_whitemask.SetActive(true);
	}
	bool CheckBytes(string file)
	{
		// Looks first in Resources under lwf/cc plus the ID, then in downloaded asset bundles for
		// cc plus the ID; either hit is enough.
		string	path = "lwf/cc"+file;
		Debug.Log("path:"+path);

		TextAsset	tag = (TextAsset)Resources.Load(path);
		if (tag != null)
		{
			return true;
		}

		AssetBundle	found = DownloadManager.FindContainsAsset("cc"+file);
		if (found != null)
		{
			return true;
		}

		Debug.Log ("null");

		return false;
	}
	void OnError(string button)
	{
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);
	}
	void SetCacheLog()
	{
		// Logs every key of the LWF texture cache and returns early when the cache is null.
		Dictionary<string, LWF.UnityRenderer.CacheItem<LWF.UnityRenderer.TextureContext> >	textureCache = LWF.UnityRenderer.ResourceCache.SharedInstance().textureCache;
		if (textureCache == null)
		{
			return;
		}
		foreach (string	key in textureCache.Keys)
		{
			Debug.Log("SetCacheLog.key:"+key);
		}
	}
	public void SetArbeitBg(string bg, float posy = 0)
	{
		// The texture is loaded and resized only when the key changes, and then alpha snaps to 0
		// before the 0.5 second fade to 1. With the same key, the fade starts from whatever alpha
		// is current.
		string key = "bg_" + bg;
		bool first = false;
		if (this._lastbg != key)
		{
			this._arbeittx.mainTexture = (Texture)DownloadManager.GetTextureLoader().Invoke(key, "Background");
			this._arbeittx.MakePixelPerfect();
			first = true;
		}
		this._lastbg = key;
		this._arbeitbg.SetActive(true);
		this._arbeitbg.transform.localPosition = new Vector3(0f, posy, 0f);
		if (first)
		{
			TweenAlpha.Begin(this._arbeitbg, 0f, 0f);
		}
		TweenAlpha.Begin(this._arbeitbg, 0.5f, 1f);
	}
	void OnNetworkResult(string result)
	{
		// Returns without building the player when CheckNetworkError reports true.
		if (this.CheckNetworkError(result, null))
		{
			return;
		}
		staticdata.parttimejob[] arbeitData = vhs_DataPool.root.GetArbeitData();
		// Default background used when no part-time job matches or its building lookup fails.
		string gra = "1100031";
		string eventid = this._eventidlabel.text;
		for (int i = 0; i < arbeitData.Length; i++)
		{
			staticdata.parttimejob parttimejob = arbeitData[i];
			// Compares gimmick_id with the typed ID, without the cc prefix; a match whose building
			// lookup fails keeps the search going.
			if (parttimejob.gimmick_id.ToString() == eventid)
			{
				staticdata.building sDBuildingDataFromID = vhs_DataPool.root.GetSDBuildingDataFromID(parttimejob.building_id);
				if (sDBuildingDataFromID == null)
				{
					continue;
				}
				gra = string.Empty + sDBuildingDataFromID.building_gra_bg;
				break;
			}
		}
		this.SetArbeitBg(gra, 0f);
		vhs_DataEventPlayer.root.type = vhs_ScreenEventPlayer.TYPE.ARBEIT;
		// The outcome is passed as is (0 to 2), unlike the 2-_success mapping used by the battle
		// types.
		vhs_DataArbeit.root.success = this._success;
		this._whitemask.SetActive(false);
		string path = "Prefabs/Screen/Screen_EventPlayer";
		GameObject original = (GameObject)Resources.Load(path, typeof(GameObject));
		this._eventplayer = (GameObject)UnityEngine.Object.Instantiate(original);
		vhs_ScreenBase component = this._eventplayer.GetComponent<vhs_ScreenBase>();
		component.CreateScreen();
		original = null;
	}
}
