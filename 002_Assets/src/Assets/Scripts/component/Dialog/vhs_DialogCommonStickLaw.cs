/*
 * Builds the common dialog from the current vhs_DataDialogCommon parameters. The right, centre and
 * left buttons each take their label sprite from the parameters and are hidden when that sprite
 * name is empty. The message and title text are filled in, and a sound is picked by dialog type. A
 * click on Button_Law opens the legal document, and every click then goes to the listener, or
 * releases the common dialog if no listener was given. A network-error dialog is flagged so
 * CheckErrorDialog can report it.
 */
using UnityEngine;

public class vhs_DialogCommonStickLaw : vhs_DialogBase
{
	private int BUTTON_R = 0;
	
	private int BUTTON_C = 1;
	private int BUTTON_L = 2;
	bool errordialog = false;

	public override void CreateScreen ( System.Action<string> listener = null ) 
	{
		// The closed-beta button is turned off on each build of this screen.
		UnityEngine.GameObject closebetaButton = transform.Find("Anchor/Panel_Button/Button_ClosedBeta").gameObject;
		closebetaButton.SetActive( false );

		UnityEngine.GameObject[] _buttons = 
			new UnityEngine.GameObject[]{ 
				transform.Find("Anchor/Panel_Button/Button_R").gameObject,
				transform.Find("Anchor/Panel_Button/Button_C").gameObject,
				transform.Find("Anchor/Panel_Button/Button_L").gameObject
			};

		UnityEngine.GameObject _buttonslabel_r =
			transform.Find("Anchor/Panel_Button/Button_R/Label").gameObject;
		UnityEngine.GameObject _buttonslabel_c =
			transform.Find("Anchor/Panel_Button/Button_C/Label").gameObject;
		UnityEngine.GameObject _buttonslabel_l =
			transform.Find("Anchor/Panel_Button/Button_L/Label").gameObject;
		
		UILabel _messageLabel = transform.Find("Anchor/Panel_Window/Label").gameObject.GetComponent<UILabel>();
		UILabel _titleLabel = transform.Find("Anchor/Panel_Window/Label_Title").gameObject.GetComponent<UILabel>();

		vhs_DataDialogCommon.DialogCommonParam dparam = vhs_DataDialogCommon.GetParam();
		if( dparam._cid == vhs_DataDialogCommon.COMMON_ID.NETWORK_ERROR ){
			errordialog = true;
		}
	
		_buttonslabel_r.GetComponent<UISprite>().spriteName = dparam._buttonR;
		_buttons[BUTTON_R].SetActive( dparam._buttonR != string.Empty );
		// The button's GameObject name is derived from its sprite name; for example,
		// "button_M_yes" becomes "Button_Ok".
		_buttons[BUTTON_R].name = GetButtonName( dparam._buttonR );
	
		_buttonslabel_c.GetComponent<UISprite>().spriteName = dparam._buttonC;
		_buttons[BUTTON_C].SetActive( dparam._buttonC != string.Empty );
		_buttons[BUTTON_C].name = GetButtonName( dparam._buttonC );
		
		_buttonslabel_l.GetComponent<UISprite>().spriteName = dparam._buttonL;
		_buttons[BUTTON_L].SetActive( dparam._buttonL != string.Empty );
		_buttons[BUTTON_L].name = GetButtonName( dparam._buttonL );
		
		_messageLabel.text = dparam._message;
		_titleLabel.text = dparam._title;
		
		// Shortage, item-full and network-error dialogs play one sound, and every other dialog
		// type plays the default sound.
		switch( dparam._cid ){
		case vhs_DataDialogCommon.COMMON_ID.MONEY_SHORTAGE:
		case vhs_DataDialogCommon.COMMON_ID.ITEM_FULL:
		case vhs_DataDialogCommon.COMMON_ID.NETWORK_ERROR:
		case vhs_DataDialogCommon.COMMON_ID.TICKET_SHORTAGE:
			vhs_Controller.root.soundController.PlaySE( vhs_SoundController.SEID.SYSTEM_19, false, 1.0f );
			break;
		default:
            vhs_Controller.root.soundController.PlaySE(vhs_SoundController.SEID.SE_REF_131107, false, 1.0f);
			break;
		}
		
		
		base.CreateScreen( listener );
	}

	/// <summary>
	/// Maps a sprite name to a button name. Yes and OK share Button_Ok, cancel and no share
	/// Button_Cancel, and any other name, empty included, becomes Button_None.
	/// </summary>
	private string GetButtonName( string imagename )
	{
		switch(imagename){
		case "button_enter":     return "Button_Accept";
		case "button_back":      return "Button_Back";
		case "button_M_OK":      return "Button_Ok";
		case "button_M_yes":     return "Button_Ok";
		case "button_M_cancel":  return "Button_Cancel";
		case "button_M_no":      return "Button_Cancel";
		default:                 return "Button_None";
		}
	}
	
	public override void CloseScreen ()
	{
		OnCloseScreen();
	}
		
	protected override void OnCloseScreen()
	{
		vhs_Controller.root.dialogController.OnCloseScreen( gameObject );
	}
	
	protected override void ButtonClicked( string buttonname )
	{
		switch( buttonname )
		{
            case "Button_Law":
            {
                vhs_Mobage.root.OpenLegalDocument();
                break;
            }
            case "Button_ClosedBeta":
            {
                break;
            }
		}
		
		// With a listener, closing is left to it (vhs_DialogCheckAp releases the common dialog
		// first in its handlers); without one, the click just closes the common dialog.
		if( _listener != null ){
			_listener( buttonname );
		}
		else {
			vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON );
		}
	}

	/// <summary>
	/// True only when the dialog was built with the NETWORK_ERROR id.
	/// </summary>
	public override bool CheckErrorDialog()
	{
		return errordialog;
	}

}
