/*
 * Holds the state that the character screens pass to each other through the single static root
 * instance. It records which screen each back button returns to, the musume_t and job being shown,
 * and a friend's player name. It also holds the equip slot and type picked before the equip screen
 * opens. Screens write these fields before calling SetScreen and read them when they are created.
 */
using UnityEngine;

public class vhs_DataCharacter
{
	public static readonly vhs_DataCharacter root = new vhs_DataCharacter();
	
	public vhs_ScreenController.SCREEN_ID _jobdetailScreen;
	
	public vhs_ScreenController.SCREEN_ID _joblistBack;
	public vhs_ScreenController.SCREEN_ID _jobdetailBack;
	public vhs_ScreenController.SCREEN_ID _formationBack;
	public vhs_ScreenController.SCREEN_ID _equiplistBack;
	public vhs_ScreenController.SCREEN_ID _jobtreeBack;
	
	public bool			_useBackup;
	public Vector3	 	_jobPosition;
	public Vector4 		_jobClipRange;
	
	public string _playername = string.Empty;
	
	public musume_t	_musume;
	public staticdata.job _musumejob;
	
	public string[] _equipIDs = {string.Empty,string.Empty,string.Empty};
	
	public int _selectslot;
	public int _selectequipslot;
	public int _selectequiptype;
	public string[] _avatarparts;
	
	public string _equipID;
	
	public costume_t _changeparam;
	
	public staticdata.equip _changedata;
}
