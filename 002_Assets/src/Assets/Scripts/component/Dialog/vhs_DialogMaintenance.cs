/*
 * Fills the maintenance dialog with the stored maintenance message and, once the screen is built,
 * releases the maintenance-info web view dialog.
 */
using UnityEngine;

public class vhs_DialogMaintenance : vhs_DialogBase
{

	
	public override void CreateScreen ( System.Action<string> listener = null ) 
	{
		
		UILabel _messageLabel = transform.Find("Anchor/Panel_Window/Label").gameObject.GetComponent<UILabel>();
		UILabel _titleLabel = transform.Find("Anchor/Panel_Window/Label_Title").gameObject.GetComponent<UILabel>();
		
		_messageLabel.text = vhs_DataMaintenance.maintenancemessage;

		base.CreateScreen( listener );

		vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_WEB_VIEW_MAINETENANCE_INFO );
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
		// With a listener, the click is forwarded and the web view dialog is released again;
		// without one, the maintenance dialog itself is released.
		if( _listener != null ){
			_listener( buttonname );
			vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_WEB_VIEW_MAINETENANCE_INFO );
		}
		else {
			vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_MAINTENANCE );
		}
	}
}
