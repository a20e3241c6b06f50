/*
 * Shows the event's group list: one plate per group_info entry stacked downward 164 units apart,
 * filled with each player's name, leader job icon, leader musume name and level, with the local
 * player's own entry given type 0 and others type 1. Back returns to the map and Next opens the
 * official battle top screen.
 */
using UnityEngine;

/*---------------------------------------------------------*/
/* 大会戦　イベント説明概要 */
/*---------------------------------------------------------*/
public class vhs_ScreenBattleOfficialGroup : vhs_ScreenBase {
	const string _ITEM_LABEL = "Item_";
	const string _ITEM_PASS = "Camera/Anchor/Panel_Menu";
	const string _SCROLL_PASS = "Camera/Anchor/Button_Common/Scroll Bar";
	const int _REQUEST_MAX = 10;
	public GameObject _prefabButton;
	GameObject[] _button;
	const float _BUTTON_OFFSET = 164.0f;
	GameObject _parent;
	int _selectindex = 0;

	group_info_t[] _groupInfo;

	public override void CreateScreen()
	{
		_groupInfo = vhs_DataBattleOfficial.root.eventEnumResult.group_info;

		_parent = transform.Find( _ITEM_PASS ).gameObject;

		// Plate count follows the group_info length; a null entry leaves its plate initialized but
		// empty.
		_button = new GameObject[_groupInfo.Length];
		for( int i=0; i<_button.Length; i++ )
		{
			_button[i] = NGUITools.AddChild( _parent, _prefabButton );	// ファイル直参照になる
			_button[i].transform.localPosition = new Vector3( 0.0f, 0 - (_BUTTON_OFFSET * (float)i), 0.0f );
			_button[i].name = _ITEM_LABEL + i.ToString("D2");
		}

		UpdateItems();

		vhs_Controller.root.mainStatus.SetMainMenuSelected( vhs_MainStatus.MENU.BATTLE );

		base.CreateScreen();
	}

	void UpdateItems()
	{
		for( int i=0; i<_button.Length; i++ )
		{
			vhs_GroupPlayerPlate groupObject = _button[i].GetComponent<vhs_GroupPlayerPlate>();

			groupObject.initialization();

			if ( _groupInfo[i] == null ) {
				continue;
			}

			int playerType = 1;
			// Compares against the local player's uid to choose the own-entry style.
			if ( _groupInfo[i].uid == vhs_DataPool.root.GetUID() ) {
				playerType = 0;
			}

			groupObject.SetPlayerType(playerType);
			groupObject.SetPlayerName( _groupInfo[i].name );
			groupObject.SetJobIcon( _groupInfo[i].leader_job_id );
			groupObject.SetMusumeName( _groupInfo[i].leader_musume_name );
			groupObject.SetSchoolLevel( _groupInfo[i].level );
		}
	}

	public void ButtonClicked( string btnname )
	{
		switch( btnname )
		{
			case "Button_Back":
				vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_MAP );
				break;

			case "Button_Next":
				vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_BATTLE_OFFICIAL_TOP );
				break;

			default:
				// Only records the plate index parsed from Item_NN; no screen change follows.
				_selectindex = int.Parse( btnname.Substring(_ITEM_LABEL.Length) );
				break;
		}
	}
}
