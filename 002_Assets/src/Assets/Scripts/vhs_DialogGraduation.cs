/*
 * Plays a graduation event as a chain of animation segments, raising a step counter each time a
 * segment or load finishes. Creation loads one event asset and opens the dialog only once it has
 * loaded. Opening plays its start segment, and that segment's end loads a second asset whose
 * segments then run in order: status, decide, scenario and congratulations. After the status,
 * decide and scenario segments the step waits until the skip button moves it to the next play
 * step. The last step releases the player and the dialog unless the dialog is already closing.
 */
using System;
using UnityEngine;

public class vhs_DialogGraduation : vhs_DialogBase
{
	private const int STATUS_NONE = 0;

	private const int STATUS_INIT_STATUS = 1;

	private const int STATUS_PLAY_STATUS = 2;

	private const int STATUS_FINISH_STATUS = 3;

	private const int STATUS_PLAY_GRADUATION = 4;

	private const int STATUS_FINISH_GRADUATION = 5;

	private const int STATUS_PLAY_SCENARIO = 6;

	private const int STATUS_FINISH_SCENARIO = 7;

	private const int STATUS_PLAY_CONGRATULATIONS = 8;

	private const int STATUS_FINISH_CONGRATULATIONS = 9;

	public GameObject _labelgo;

	private GameObject _positiongo;

	private vhs_EventPlayer _player;

	private bool _isClose;

	/// <summary>
	/// Step counter matching the STATUS_ constants: even values from 2 to 8 play a segment, while
	/// 3, 5 and 7 wait for skip.
	/// </summary>
	private int _status;

	public override void CreateScreen(Action<string> listener = null)
	{
		_status = 0;
		_positiongo = base.transform.Find("Anchor/Panel_Lwf").gameObject;
		_labelgo.SetActive(false);
		_player = new vhs_EventPlayer();
		// base.CreateScreen is held back until OnPostLoad, so the dialog opens only after this
		// asset has loaded.
		_player.Initialize(_positiongo, "cc40023", OnPostLoad);
	}

	private void OnPostLoad(string result)
	{
		base.CreateScreen();
	}

	protected override void OnOpenScreen()
	{
		base.OnOpenScreen();
		_player.Play(OnNextStep, "_start");
	}

	private void OnNextStep(string result)
	{
		// Each callback adds one; for example, the end of "_status" at step 2 gives step 3, which
		// waits for skip.
		_status++;
		UpdateStep();
	}

	private void UpdateStep()
	{
		switch (_status)
		{
		case 1:
			_player = new vhs_EventPlayer();
			// The load callback is OnNextStep, so once this asset has loaded the step becomes 2
			// and "_status" plays.
			_player.Initialize(_positiongo, "cc40024", OnNextStep);
			break;
		case 2:
			_player.Play(OnNextStep, "_status");
			break;
		case 3:
			break;
		case 4:
			_player.Play(OnNextStep, "_decide");
			break;
		case 5:
			break;
		case 6:
			_player.Play(OnNextStep, "_scenario");
			_labelgo.SetActive(true);
			// A zero-length tween places the label below the panel, then a 20-second tween scrolls
			// it up to y 600.
			TweenPosition.Begin(_labelgo, 0f, new Vector3(-240f, -600f));
			TweenPosition.Begin(_labelgo, 20f, new Vector3(-240f, 600f));
			break;
		case 7:
			break;
		case 8:
			_player.Play(OnNextStep, "_congratulations");
			break;
		case 9:
			OnPlayFinish(string.Empty);
			break;
		}
	}

	private void OnPlayFinish(string result)
	{
		// CloseScreen sets _isClose after releasing the player, so a late final step does not
		// release anything a second time.
		if (!_isClose)
		{
			if (_player != null)
			{
				_player.Release();
				_player = null;
			}
			vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_EVENT_PLAYER);
		}
	}

	public override void CloseScreen()
	{
		_isClose = true;
		if (_player != null)
		{
			_player.Release();
			_player = null;
		}
		base.CloseScreen();
	}

	protected override void ButtonClicked(string btnname)
	{
		if (!(btnname == "Button_Skip"))
		{
			return;
		}
		switch (_status)
		{
		case 3:
			_status = 4;
			UpdateStep();
			break;
		case 5:
			_status = 6;
			UpdateStep();
			break;
		case 7:
			_status = 8;
			UpdateStep();
			break;
		case 9:
			break;
		}
	}
}
