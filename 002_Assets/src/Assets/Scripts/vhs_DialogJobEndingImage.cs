/*
 * Dialog that shows the ending picture for the job held in vhs_DataCharacter.root. It finds the
 * picture through the job's jobend_textid and loads it as the texture "st_" plus jobend_gra. Any
 * button press closes the dialog.
 */
using UnityEngine;
using System;

public class vhs_DialogJobEndingImage : vhs_DialogBase
{
	public GameObject image;
	
	public override void CreateScreen(Action<string> listener = null)
	{
		// The ID stays 0 when no job is set, and the texture is left unchanged if the lookup
		// returns null.
		int missionid = 0;
		if(vhs_DataCharacter.root._musumejob != null)
		{
			missionid = vhs_DataCharacter.root._musumejob.jobend_textid;
		}
		staticdata.jobendtext jobendingdata = vhs_DataPool.root.GetJobEndingFromID(missionid);
		
		if(jobendingdata != null)
		{
			image.GetComponent<UITexture>().mainTexture = VGDownloader.DownloadManager.GetTextureLoader()("st_" + jobendingdata.jobend_gra,string.Empty);
			image.GetComponent<UITexture>().MakePixelPerfect();
		}
		
		base.CreateScreen(listener);
	}
	
	protected override void ButtonClicked(string buttonname)
	{
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_JOB_ENDING_IMAGE);
	}
}
