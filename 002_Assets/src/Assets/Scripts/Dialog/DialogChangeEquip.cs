//
// ‘•”õ•ÏX’ˆÓŠm”F—p”wŒi‰æ–Ê
//
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Confirmation dialog for an equipment change. It shows current and resulting parameters side by
/// side, previews the avatar wearing the candidate item, and on OK sends the six costume IDs to the
/// server.
/// </summary>
public class vhs_DialogChangeEquip : vhs_DialogBase {
	public	GameObject	_iconimage;

	private vhs_Avatar		_avatar;
	private GameObject		_avatarpos;
	private GameObject		_equipicon;
	/// <summary>
	/// Costume unique IDs of all six slots, with the candidate item already put in the selected
	/// slot; sent on OK.
	/// </summary>
	private string[]		_equipsunique;

	/// @cond
	private static Dictionary<string, int> uj;
	/// @endcond

	public vhs_DialogChangeEquip() {}

	/// <summary>
	/// Reads the pending change from vhs_DataCharacter.root, so _changedata, _changeparam and the
	/// selected slot and type must be set before this runs. base.CreateScreen is deferred until the
	/// avatar finishes loading.
	/// </summary>
	public override void CreateScreen( System.Action< string > listener = null ) {

		GameObject iconpos = transform.Find("Anchor/Panel_Equip/Icon").gameObject;

		// The five new and five old number widgets line up by index with the first five parameter
		// values.
		vhs_Number[] parameter = {
			transform.Find("Anchor/Panel_Numbers/new/Numbers_Param0").gameObject.GetComponent< vhs_Number >(),
			transform.Find("Anchor/Panel_Numbers/new/Numbers_Param1").gameObject.GetComponent< vhs_Number >(),
			transform.Find("Anchor/Panel_Numbers/new/Numbers_Param2").gameObject.GetComponent< vhs_Number >(),
			transform.Find("Anchor/Panel_Numbers/new/Numbers_Param3").gameObject.GetComponent< vhs_Number >(),
			transform.Find("Anchor/Panel_Numbers/new/Numbers_Param4").gameObject.GetComponent< vhs_Number >(),
		};
		vhs_Number[] parameterold = {
			transform.Find("Anchor/Panel_Numbers/old/Numbers_Param0").gameObject.GetComponent< vhs_Number >(),
			transform.Find("Anchor/Panel_Numbers/old/Numbers_Param1").gameObject.GetComponent< vhs_Number >(),
			transform.Find("Anchor/Panel_Numbers/old/Numbers_Param2").gameObject.GetComponent< vhs_Number >(),
			transform.Find("Anchor/Panel_Numbers/old/Numbers_Param3").gameObject.GetComponent< vhs_Number >(),
			transform.Find("Anchor/Panel_Numbers/old/Numbers_Param4").gameObject.GetComponent< vhs_Number >(),
		};

		transform.Find("Anchor/Panel_Label/Label_Name").gameObject.GetComponent< UILabel >().text = vhs_DataCharacter.root._changedata.equipbname;
		transform.Find("Anchor/Panel_Label/Label_Infor").gameObject.GetComponent< UILabel >().text = vhs_DataCharacter.root._changedata.text;

		_equipicon = NGUITools.AddChild( iconpos, _iconimage );
		NGUITools.SetLayer( _equipicon, iconpos.layer );
		_equipicon.GetComponent< vhs_IconImage >().Initialize( vhs_IconImage.TYPE.ITEM );
		_equipicon.GetComponent< vhs_IconImage >().SetButtonDisabled();
		_equipicon.GetComponent< vhs_IconImage >().SetImage( vhs_DataCharacter.root._changedata.itemicon, 0 );
		_equipicon.GetComponent< vhs_IconImage >().SetLimit( vhs_DataCharacter.root._changeparam.limit_num );

		string id = vhs_DataCharacter.root._musume.musume_unique;
		int jobid = vhs_DataCharacter.root._musumejob.ID;
		// The selected slot's entry in this array is overwritten below, so both the parameter
		// calculation and the avatar parts reflect the candidate item.
		avatar_costume_t[] equips = vhs_DataEquip.root.GetMusumeEquipParams( id );
		int targetslot = vhs_DataCharacter.root._selectequipslot;
		int targettype = vhs_DataCharacter.root._selectequiptype;
		// A slot number is mapped to an array index through _SLOT2INDEX before the candidate's
		// item ID, costume and level are written.
		int index = vhs_DefineJobDetail._SLOT2INDEX[targetslot];

		equips[index].item_id = vhs_DataCharacter.root._changeparam.item_id;
		equips[index].costume_unique = vhs_DataCharacter.root._changeparam.costume_unique;
		equips[index].level = vhs_DataCharacter.root._changeparam.level;

		// –¢’…‘•‚Ìƒpƒ‰ƒ[ƒ^Œvã
		_equipsunique = new string[6];
		for( int ii = 0; ii < 6; ii++ ) {
			_equipsunique[ii] = equips[ii].costume_unique;
		}
		// –¢’…‘•‚Å‚Ìƒpƒ‰ƒ[ƒ^
		int[] paramold = vhs_DataPool.root.GetMusumeParamsFromMusumeUniqueID( id );
		for( int ii = 0; ii < 5; ii++ ) {
			parameterold[ii].UpdateNumber( paramold[ii].ToString(), vhs_Number.NumberColor.BASECOLOR );
		}
		{
			int[] param = vhs_DataPool.root.GetMusumeParamsFromMusumeUniqueID( id, equips );
			for( int ii = 0; ii < 5; ii++ ) {
				var color = vhs_Number.NumberColor.WHITE;
				// A rise shows blue and a drop shows red. For example, 120 becoming 135 is blue,
				// 135 becoming 120 is red, and an equal value stays white.
				if( paramold[ii] < param[ii] ) {
					color = vhs_Number.NumberColor.BLUE;
				}
				if( paramold[ii] > param[ii] ) {
					color = vhs_Number.NumberColor.RED;
				}
				parameter[ii].UpdateNumber( param[ii].ToString(), color );
			}
		}

		string[] parts = vhs_DataMiniChara.root.GetMiniCharaPartsFromEquips( jobid, equips );
		GameObject pos = transform.Find("Anchor/Panel_Lwf/Position").gameObject;
		_avatarpos = NGUITools.AddChild( pos );
		_avatarpos.transform.localScale = new Vector3( 1.5f, 1.5f, 1.0f );
		_avatar = _avatarpos.AddComponent< vhs_Avatar >();
		// Equipment type 2 sets the "_ready_sword" default label, which must be set before
		// Initialize.
		if( targettype == 2 ) {
			_avatar.SetDefaultLabel( "_ready_sword" );
		}
		// OnCreateAvatar is the completion callback, and it finishes the screen setup through
		// base.CreateScreen.
		_avatar.Initialize( "", parts, OnCreateAvatar, true );
	}

	private void OnCreateAvatar( string result = "" ) {
		base.CreateScreen();
	}

	public override void OpenScreen() {
		base.OnOpenScreen();
	}

	public override void CloseScreen() {
		base.OnCloseScreen();
	}

	protected override void ButtonClicked( string btnname ) {
		switch( btnname ) {
		case "Button_Back":
			vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_CHANGE_EQUIP );
			break;
		case "Button_Ok":
			vhs_Controller.root.networkController.UpdateEquip( vhs_DataCharacter.root._musume.musume_unique, _equipsunique, OnUpdateEquip );
			break;
		default:
			break;
		}
	}
	
	private void OnUpdateEquip( string result ) {
		// Any result other than "rc_normal" hides the avatar until the network error closes, when
		// OnCloseNetworkError shows it again. On success, the detail screen is restored and the
		// dialog is released.
		if( result != "rc_normal" ) {
			_avatarpos.SetActive( false );
			vhs_Controller.root.networkController.SetErrorListener( OnCloseNetworkError );
		} else {
			vhs_Controller.root.screenController.SetScreen( vhs_DataCharacter.root._jobdetailScreen );
			vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_CHANGE_EQUIP );
		}
	}

	private void OnCloseNetworkError( string buttonname ) {
		_avatarpos.SetActive( true );
	}

}
