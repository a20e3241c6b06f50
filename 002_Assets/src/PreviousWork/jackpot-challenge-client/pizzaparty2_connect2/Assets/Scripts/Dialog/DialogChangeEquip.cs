//
// ‘•”õ•ÏX’ˆÓŠm”F—p”wŒi‰æ–Ê
//
using UnityEngine;
using System.Collections.Generic;

public class cyvivan_DialogChangeEquip : cyvivan_DialogBase {
	public	GameObject	_iconimage;

	private cyvivan_Avatar		_avatar;
	private GameObject		_avatarpos;
	private GameObject		_equipicon;
	private string[]		_equipsunique;

	/// @cond
	private static Dictionary<string, int> uj;
	/// @endcond

	public cyvivan_DialogChangeEquip() {}

	public override void CreateScreen( System.Action< string > listener = null ) {

		GameObject iconpos = transform.Find("Anchor/Panel_Equip/Icon").gameObject;

		cyvivan_Number[] parameter = {
			transform.Find("Anchor/Panel_Numbers/new/Numbers_Param0").gameObject.GetComponent< cyvivan_Number >(),
			transform.Find("Anchor/Panel_Numbers/new/Numbers_Param1").gameObject.GetComponent< cyvivan_Number >(),
			transform.Find("Anchor/Panel_Numbers/new/Numbers_Param2").gameObject.GetComponent< cyvivan_Number >(),
			transform.Find("Anchor/Panel_Numbers/new/Numbers_Param3").gameObject.GetComponent< cyvivan_Number >(),
			transform.Find("Anchor/Panel_Numbers/new/Numbers_Param4").gameObject.GetComponent< cyvivan_Number >(),
		};
		cyvivan_Number[] parameterold = {
			transform.Find("Anchor/Panel_Numbers/old/Numbers_Param0").gameObject.GetComponent< cyvivan_Number >(),
			transform.Find("Anchor/Panel_Numbers/old/Numbers_Param1").gameObject.GetComponent< cyvivan_Number >(),
			transform.Find("Anchor/Panel_Numbers/old/Numbers_Param2").gameObject.GetComponent< cyvivan_Number >(),
			transform.Find("Anchor/Panel_Numbers/old/Numbers_Param3").gameObject.GetComponent< cyvivan_Number >(),
			transform.Find("Anchor/Panel_Numbers/old/Numbers_Param4").gameObject.GetComponent< cyvivan_Number >(),
		};

		transform.Find("Anchor/Panel_Label/Label_Name").gameObject.GetComponent< UILabel >().text = cyvivan_DataCharacter.root._changedata.equipbname;
		transform.Find("Anchor/Panel_Label/Label_Infor").gameObject.GetComponent< UILabel >().text = cyvivan_DataCharacter.root._changedata.text;

		_equipicon = NGUITools.AddChild( iconpos, _iconimage );
		NGUITools.SetLayer( _equipicon, iconpos.layer );
		_equipicon.GetComponent< cyvivan_IconImage >().Initialize( cyvivan_IconImage.TYPE.ITEM );
		_equipicon.GetComponent< cyvivan_IconImage >().SetButtonDisabled();
		_equipicon.GetComponent< cyvivan_IconImage >().SetImage( cyvivan_DataCharacter.root._changedata.itemicon, 0 );
		_equipicon.GetComponent< cyvivan_IconImage >().SetLimit( cyvivan_DataCharacter.root._changeparam.limit_num );

		string id = cyvivan_DataCharacter.root._musume.musume_unique;
		int jobid = cyvivan_DataCharacter.root._musumejob.ID;
		avatar_costume_t[] equips = cyvivan_DataEquip.root.GetMusumeEquipParams( id );
		int targetslot = cyvivan_DataCharacter.root._selectequipslot;
		int targettype = cyvivan_DataCharacter.root._selectequiptype;
		int index = cyvivan_DefineJobDetail._SLOT2INDEX[targetslot];

		equips[index].item_id = cyvivan_DataCharacter.root._changeparam.item_id;
		equips[index].costume_unique = cyvivan_DataCharacter.root._changeparam.costume_unique;
		equips[index].level = cyvivan_DataCharacter.root._changeparam.level;

		// –¢’…‘•‚Ìƒpƒ‰ƒ[ƒ^Œvã
		_equipsunique = new string[6];
		for( int ii = 0; ii < 6; ii++ ) {
			_equipsunique[ii] = equips[ii].costume_unique;
		}
		// –¢’…‘•‚Å‚Ìƒpƒ‰ƒ[ƒ^
		int[] paramold = cyvivan_DataPool.root.GetMusumeParamsFromMusumeUniqueID( id );
		for( int ii = 0; ii < 5; ii++ ) {
			parameterold[ii].UpdateNumber( paramold[ii].ToString(), cyvivan_Number.NumberColor.BASECOLOR );
		}
		{
			int[] param = cyvivan_DataPool.root.GetMusumeParamsFromMusumeUniqueID( id, equips );
			for( int ii = 0; ii < 5; ii++ ) {
				var color = cyvivan_Number.NumberColor.WHITE;
				if( paramold[ii] < param[ii] ) {
					color = cyvivan_Number.NumberColor.BLUE;
				}
				if( paramold[ii] > param[ii] ) {
					color = cyvivan_Number.NumberColor.RED;
				}
				parameter[ii].UpdateNumber( param[ii].ToString(), color );
			}
		}

		string[] parts = cyvivan_DataMiniChara.root.GetMiniCharaPartsFromEquips( jobid, equips );
		GameObject pos = transform.Find("Anchor/Panel_Lwf/Position").gameObject;
		_avatarpos = NGUITools.AddChild( pos );
		_avatarpos.transform.localScale = new Vector3( 1.5f, 1.5f, 1.0f );
		_avatar = _avatarpos.AddComponent< cyvivan_Avatar >();
		if( targettype == 2 ) {
			_avatar.SetDefaultLabel( "_ready_sword" );
		}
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
			cyvivan_Controller.root.dialogController.ReleaseDialog( cyvivan_DialogController.DIALOG_ID.DIALOG_CHANGE_EQUIP );
			break;
		case "Button_Ok":
			cyvivan_Controller.root.networkController.UpdateEquip( cyvivan_DataCharacter.root._musume.musume_unique, _equipsunique, OnUpdateEquip );
			break;
		default:
			break;
		}
	}
	
	private void OnUpdateEquip( string result ) {
		if( result != "rc_normal" ) {
			_avatarpos.SetActive( false );
			cyvivan_Controller.root.networkController.SetErrorListener( OnCloseNetworkError );
		} else {
			cyvivan_Controller.root.screenController.SetScreen( cyvivan_DataCharacter.root._jobdetailScreen );
			cyvivan_Controller.root.dialogController.ReleaseDialog( cyvivan_DialogController.DIALOG_ID.DIALOG_CHANGE_EQUIP );
		}
	}

	private void OnCloseNetworkError( string buttonname ) {
		_avatarpos.SetActive( true );
	}

}
