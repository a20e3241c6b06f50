/*
 * Result screen: on creation it puts the "BG_class_fog" texture, fetched through the download
 * manager's loader, on the background before base setup, and on opening it shows the training
 * result dialog first.
 */
using UnityEngine;

public class vhs_ScreenPuzzleResult : vhs_ScreenBase
{
	public override void CreateScreen()
	{
		UITexture bg = this.transform.Find( "Camera/Anchor/Panel_Background/Texture_BgClass" ).gameObject.GetComponent<UITexture>();
		bg.mainTexture = (Texture)VGDownloader.DownloadManager.GetTextureLoader().Invoke( "BG_class_fog", string.Empty );
		
		base.CreateScreen();
	}

	public override void OnOpenScreen()
	{
		vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_TRAINING_RESULT );

		base.OnOpenScreen();
	}
	
	public override void OnCloseScreen ()
	{
		
	}
}
