/*
 * Shows the character image for one job: SetData stores the job in a static field shared by every
 * instance, and CreateScreen reads it later, so SetData must run first. Any button press closes
 * the dialog through the dialog controller.
 */
using System;
using UnityEngine;

public class vhs_DialogJobCollectionDetail : vhs_DialogBase
{
	private static staticdata.job _data_job;

	//***********************************************************
	// ダイアログを作成するときに呼ばれます
	//***********************************************************
	public override void CreateScreen(Action<string> listener=null)
	{
		int iJob = _data_job.jobst;

		UITexture _image = transform.Find("Anchor/Panel_Image/Texture").GetComponent<UITexture>();
		// The path is built from jobst, so jobst 3 loads "character_image/st_3"; if no such
		// texture exists, the "as" cast leaves the texture null.
		_image.mainTexture = Resources.Load("character_image/st_" + iJob) as Texture2D;

		base.CreateScreen(null);
	}

	public static void SetData(staticdata.job data)
	{
		_data_job = data;
	}

	//***********************************************************
	// ボタンを押したときに呼ばれます
	//***********************************************************
	public void ButtonClicked(string btnname)
	{
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_JOBCOLLECTION_DETAIL);
		return;
	}
}
