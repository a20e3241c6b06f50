/*
 * Debug panel that sets the target frame rate to 30 or 60 and slides imagego in on Button_Ok; it
 * logs the rate after any click.
 */
using UnityEngine;

public class vhs_DebugCheckFPS : MonoBehaviour
{
	public GameObject imagego;

	void Start()
	{
	}

	void OnClick(string btnname)
	{
		switch (btnname)
		{
			case "Button_30":
				Debug.Log("FPS:"+30);
				// vSyncCount must be 0 for targetFrameRate to take effect.
				QualitySettings.vSyncCount = 0;
				Application.targetFrameRate = 30;
				break;
			case "Button_60":
				Debug.Log("FPS:"+60);
				QualitySettings.vSyncCount = 0;
				Application.targetFrameRate = 60;
				break;
			case "Button_Ok":
				// Snaps the image to x -540, then eases it to x 0 over 0.15 seconds.
				TweenPosition.Begin(this.imagego, 0f, new Vector3(-540f, -100f, 0f));
				TweenPosition twp = TweenPosition.Begin(this.imagego, 0.15f, new Vector3(0f, -100f, 0f));
				twp.method = UITweener.Method.EaseOut;
				break;
		}


		Debug.Log("NOW FPS:"+Application.targetFrameRate);
	}

	void PlayMove()
	{
	}
}
