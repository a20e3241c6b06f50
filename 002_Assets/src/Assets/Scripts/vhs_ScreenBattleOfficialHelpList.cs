/*
 * Lists up to ten helper NPCs, one per fixed plate, each showing player name, musume name and job
 * icon, while plates past the list end show "-". The NPC list is loaded for id 1001 and, if that
 * comes back empty, for id 1, and a parallel musume list is built from each entry's first npc_id.
 * Clicking a filled plate opens a common dialog with $PLAYER_NAME$ replaced by that helper's name.
 */
using UnityEngine;
using System.Collections.Generic;

/*---------------------------------------------------------*/
/* 大会戦助っ人リスト */
/*---------------------------------------------------------*/
public class vhs_ScreenBattleOfficialHelpList : vhs_ScreenBase {
	const string _ITEM_LABEL = "Item_";
	const string _ITEM_PASS = "Camera/Anchor/Panel_Menu";
	const string _SCROLL_PASS = "Camera/Anchor/Button_Common/Scroll Bar";
	const int _REQUEST_MAX = 10;
	public GameObject _prefabButton;
	GameObject[] _button;
	GameObject _parent;
	int _selectindex = 0;

	List< staticdata.npcList>	_npcList;
	List< staticdata.npc>		_musumeList;

	public override void CreateScreen()
	{
		_parent = transform.Find( _ITEM_PASS ).gameObject;

		// Ten plates are always made, whatever the list size.
		_button = new GameObject[_REQUEST_MAX];
		for( int i=0; i<_REQUEST_MAX; i++ )
		{
			_button[i] = NGUITools.AddChild( _parent, _prefabButton );	// ファイル直参照になる
			_button[i].name = _ITEM_LABEL + i.ToString("D2");
		}

		_npcList = vhs_DataPool.root.GetNpcUserList(1001);
		if ( _npcList.Count == 0 ) {
			_npcList.Clear();
			_npcList = vhs_DataPool.root.GetNpcUserList(1);
		}

		_musumeList = new List< staticdata.npc>();
		for( int i=0; i<_npcList.Count; i++ )
		{
			// Only the first npc_id of each entry is used; _musumeList[i] matches _npcList[i].
			staticdata.npc npcData = vhs_DataPool.root.GetNpcCharactarData( _npcList[i].npc_id[0] );
			_musumeList.Add( npcData );
		}

		UpdateItems();

		base.CreateScreen();
	}

	void UpdateItems()
	{
		for( int i=0; i<_REQUEST_MAX; i++ )
		{
			string text = ( i+1 ).ToString();
			text = text.PadLeft( 2, '0' );

			string buttonColor = "brown";
			// Each plate is reset to "-" and a blank job icon before filling, so unused plates
			// show placeholders.
			UILabel labelName = _button[i].transform.Find( "Label_Name").GetComponent<UILabel>();
			labelName.text = "-";
			UILabel labelMusume = _button[i].transform.Find( "Label_Musume").GetComponent<UILabel>();
			labelMusume.text = "-";

			vhs_IconImage image = _button[i].transform.Find( "IconImage").GetComponent<vhs_IconImage>();
			image.Initialize( vhs_IconImage.TYPE.JOB );

			if ( _npcList.Count <= i ) {
				continue;
			}

			labelName.text = _npcList[i].player_name;
			labelMusume.text = _musumeList[i].name;

			int job_id = _musumeList[i].jobid;
			// A zero job id is swapped for 9999 before the lookup, so an icon is still fetched.
			if ( job_id == 0 ) {
				job_id = 9999;
			}

			staticdata.job job = vhs_DataPool.root.GetJobFromID(job_id);

			image.SetImage( job.jobicon, 0 );
		}
	}

	public void ButtonClicked( string btnname )
	{
		switch( btnname )
		{
			case "Button_Back":
				vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_BATTLE_OFFICIAL_TOP );
				break;

			default:
				_selectindex = int.Parse( btnname.Substring(_ITEM_LABEL.Length) );
				// Clicks on plates beyond the loaded list are ignored.
				if ( _npcList.Count <= _selectindex ) {
					break;
				}

				vhs_DataDialogCommon.ReplaceTable[] replace = new vhs_DataDialogCommon.ReplaceTable[] {
					new vhs_DataDialogCommon.ReplaceTable( "$PLAYER_NAME$", _npcList[_selectindex].player_name ),
				};
				vhs_DataDialogCommon.SetCommonParam( vhs_DataDialogCommon.COMMON_ID.BATTLEEVENT_HELPER_RESULT, replace );
				vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON, null );
				break;
		}
	}
}
