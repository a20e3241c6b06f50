/*
 * SNS feed dialog that loads the feed message for key fm_sns_need_ap when it is created. Whichever
 * button is clicked, the click releases the dialog.
 */
using UnityEngine;

public class vhs_DialogSnsFeed : vhs_DialogBase {
	
	private string _feedMessage = string.Empty;
	
	public override void CreateScreen (System.Action<string> listener = null)
	{
		_feedMessage = vhs_DataPool.root.GetFeedMessage("fm_sns_need_ap");
		
		base.CreateScreen (listener);
	}
	
	protected override void ButtonClicked( string buttonname ){
		
		switch(buttonname)
		{
		case "Button_Cancel":
			break;
		
		case "Button_Facebook":
			break;
		
		case "Button_Twitter":
			break;
			
		case "Button_Line":
			break;
			
		default:
			break;
		}
		
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_SNS_FEED);
	}
}
