/*
 * Fetches user data on entry and chooses the first real screen from the tutorial phase and any
 * unfinished puzzle lesson. CreateScreen requests user data. Its callback either hands off to the
 * tutorial controller, whose own callback picks name entry, musume name entry or the map, or goes
 * straight to the map. Both paths set _nextscreen, prepare the map and open the screen.
 * OnFinishScreen then resumes a saved puzzle if one exists, or else moves on to _nextscreen.
 */
using UnityEngine;

public class vhs_ScreenInitialize : vhs_ScreenBase
{
	int retrylesson;
	/// <summary>
	/// SCREEN_NULL means no screen was picked, and the tutorial controller decides instead.
	/// </summary>
	vhs_ScreenController.SCREEN_ID _nextscreen = vhs_ScreenController.SCREEN_ID.SCREEN_NULL;

	public override void CreateScreen()
	{
		Debug.Log("vhs_ScreenInitialize.CreateScreen()");
		vhs_Controller.root.networkController.GetUserData(OnGetUserData);
	}

	void OnGetUserData(string result)
	{
		Debug.Log("vhs_ScreenInitialize( OnGetUserData:" + result + " )");
		if( CheckNetworkError( result, RetryScreen ) ) {
			base.CreateScreen();
			return;
		}
		// Remote notifications are enabled on the first boot only, and the local flag records that
		// this was done.
		if (vhs_LocalData.root.GetFirstBoot() == 0) {
			vhs_Mobage.root.setRemoteNotificationsEnabled();
			vhs_LocalData.root.SetFirstBoot();
		}
		int tutphase = vhs_DataPool.root.GetTutorialPhase();
		// Any phase other than PHASE_INITIALIZED goes through tutorial initialization, which picks
		// the next screen in OnInitializeTutorial.
		if( tutphase != vhs_TutorialController.PHASE_INITIALIZED ) {
			vhs_Controller.root.tutorialController.InitializeTutorial(OnInitializeTutorial,tutphase);
			return;
		}
		Debug.Log("vhs_ScreenInitialize( Tutorial Phase:" + tutphase );
		vhs_Controller.root.tutorialController.SetPhase(vhs_TutorialController.PHASE_INITIALIZED);
		_nextscreen = vhs_ScreenController.SCREEN_ID.SCREEN_MAP;
		vhs_Controller.root.mapController.InitializeMap(true);
		vhs_Controller.root.mapController.UpdateMap(false, null);
		base.CreateScreen();
	}

	void OnInitializeTutorial(string result)
	{
		if( CheckNetworkError( result, RetryScreen ) ) {
			base.CreateScreen();
			return;
		}
		vhs_Controller.root.networkController.SetNetworkMask(false);
		int phase = vhs_DataPool.root.GetTutorialPhase();
		vhs_Controller.root.tutorialController.SetPhase(phase);
		vhs_Controller.root.tutorialController.UpdateTutorial();
		// Phases up to PHASE_UPDATETUTORIAL restart at name entry and PHASE_MUSUMENAME resumes at
		// musume naming. Every later phase goes to the map.
		switch(phase) {
		case vhs_TutorialController.PHASE_NULL:
		case vhs_TutorialController.PHASE_TUTORIALSTART:
		case vhs_TutorialController.PHASE_UPDATETUTORIAL:
			_nextscreen = vhs_ScreenController.SCREEN_ID.SCREEN_NAME_ENTRY;
			break;
		case vhs_TutorialController.PHASE_MUSUMENAME:
			_nextscreen = vhs_ScreenController.SCREEN_ID.SCREEN_MUSUME_NAME_ENTRY;
			break;
		default:
			_nextscreen = vhs_ScreenController.SCREEN_ID.SCREEN_MAP;
			break;
		}
		vhs_Controller.root.mapController.InitializeMap(true);
		vhs_Controller.root.mapController.UpdateMap(false, null);
		base.CreateScreen();
	}

	public override void OnFinishScreen()
	{
		// After a network error the retry flow owns navigation, so no screen change is made here.
		if ( this._networkerror == true ) {
			return;
		}
		if (DATAPOOL.root.userdata != null) {
			if (DATAPOOL.root.userdata.puzzle_state != null) {
				// A nonzero lesson id with lesson info restores the puzzle state and jumps to the
				// puzzle screen. If the lesson info is null, the code only logs and falls back to
				// _nextscreen.
				if (DATAPOOL.root.userdata.puzzle_state.lesson_id != 0) {
					vhs_DataTraining.root.data     = DATAPOOL.root.userdata.puzzle_state.lessoninfo;
					if (vhs_DataTraining.root.data == null) {
						Debug.Log("Retry Lesson:");
					}
					else {
						vhs_DataTraining.root.startInfo = DATAPOOL.root.userdata.puzzle_state;
						// Only the first mystery entry is carried over.
						if( vhs_DataTraining.root.startInfo.mystery != null && 0 < vhs_DataTraining.root.startInfo.mystery.Length ) {
							mystery_t mys			= vhs_DataTraining.root.startInfo.mystery[0];
							vhs_DataTraining.root.wagamama_event= mys;
						}
						vhs_DataTraining.root.bonusCount = vhs_DataTraining.root.startInfo.turns;
						vhs_DataTraining.root.ResumePuzzleItem(vhs_DataTraining.root.startInfo.setskill);
						vhs_DataCommon.root.lastdate = 99;	// コンディション画面を弾くため
						_nextscreen = vhs_ScreenController.SCREEN_ID.SCREEN_PUZZLE;
					}
				}
			}
		}

		vhs_Controller.root.mainStatus.SetViewMainStatus();
		if (_nextscreen != vhs_ScreenController.SCREEN_ID.SCREEN_NULL) {
			vhs_Controller.root.screenController.SetScreen(_nextscreen);
			return;
		}
		vhs_Controller.root.tutorialController.UpdateScreen(vhs_ScreenController.SCREEN_ID.SCREEN_INITIALIZE, string.Empty);
	}

	/// <summary>
	///  デバッグ用
	/// </summary>
	public void OnDebugSkipTutorial(string buttonname)
	{
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);
		switch( buttonname ) {
		case "Button_Ok":
			vhs_Controller.root.tutorialController.ResetPhase();
			vhs_Controller.root.tutorialController.SetPhase(vhs_TutorialController.PHASE_INITIALIZED);
			vhs_Controller.root.tutorialController.UpdatePhase(vhs_TutorialController.PHASE_INITIALIZED,OnDebugUpdatePhase);
			return;
		case "Button_Cancel":
		case "Button_Back":
			if (_nextscreen != vhs_ScreenController.SCREEN_ID.SCREEN_NULL) {
				vhs_Controller.root.screenController.SetScreen(_nextscreen);
				return;
			}
			vhs_Controller.root.tutorialController.UpdateScreen(vhs_ScreenController.SCREEN_ID.SCREEN_INITIALIZE, string.Empty);
			return;
		}
	}

	private void OnDebugUpdatePhase(string result)
	{
		vhs_DataCommon.root.updateLoginBonus = true;
		vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_DOWNLOADING);
	}
}
