/*
 * Keeps one shared registry of the scene's controller objects and their components, reached
 * everywhere through vhs_Controller.root. The static instance is built once, before root is first
 * read, and its constructor finds each controller by root-level path and caches its component. Any
 * object missing at that moment leaves its fields null for the rest of the run. The one exception
 * is the sound controller, which UpdateSoundController can look up again. Code that reads root,
 * such as the button and application controllers, therefore needs the scene loaded before the
 * first access.
 */
using UnityEngine;

/// <summary>
/// コントローラー
/// </summary>
public class vhs_Controller {
	
	/// 単一インスタンス保持用
	public static readonly vhs_Controller root = new vhs_Controller();
    
	/// スクリーンコントローラ
	public GameObject 					goScreenController = null;
	public vhs_ScreenController 		screenController = null;

	/// ダイアログコントローラ
	public GameObject 					goDialogController = null;
	public vhs_DialogController 		dialogController = null;

	/// ボタンコントローラ
	public GameObject 					goButtonController = null;
	public vhs_ButtonController			buttonController = null;

	/// スクリーンエフェクト
	public GameObject 					goScreenEffect = null;
	public vhs_ScreenEffect				screenEffect = null;
	public vhs_ScreenLineEffect			screenLineEffect = null;
	public vhs_ScreenPuzzleEffectBomb	screenPuzzleEffectBomb = null;
	public vhs_ScreenPuzzleEffectDelete	screenPuzzleEffectDelete = null;
	public vhs_ScreenPuzzleEffectLight	screenPuzzleEffectLight = null;
	public vhs_ScreenPuzzleEffectChain	screenPuzzleEffectChain = null;
	public vhs_ScreenPuzzleEffectChainL	screenPuzzleEffectChainL = null;
	public vhs_ScreenPuzzleEffectFireBall screenPuzzleEffectFireBall = null;
	public vhs_ScreenPuzzleEffectPoint	screenPuzzleEffectPoint = null;
	
	/// MainStatusコントローラ
	public GameObject 					goMainStatus = null;
	public vhs_MainStatus				mainStatus = null;
	
	/// サウンドコントローラ
	public GameObject 					goSoundController = null;
	public vhs_SoundController			soundController = null;

	/// ネットワークコントローラ
	public GameObject 					goNetworkController = null;
	public vhs_NetworkController		networkController = null;

	/// マップ
	public GameObject 					goMap = null;
	public vhs_Map						mapController = null;

	/// チュートリアルコントローラ
	public GameObject					goToturoal = null;
	/// <summary>
	/// This stays null when no TutorialController object exists; the button controller checks for
	/// that before gating clicks.
	/// </summary>
	public vhs_TutorialController		tutorialController = null;
	
	/// スクリーンカバー
	public GameObject 					goScreenCover = null;

	/// ================================================================
	/// <summary>
	/// コンストラクタ
	/// </summary>
	//============================================	
	public vhs_Controller() {
    
		/// スクリーンコントローラ
		goScreenController = GameObject.Find("/ScreenController");
		// A path starting with a slash makes Find match only top-level objects. A controller
		// nested under another object is not found, and its fields stay null.
		if (goScreenController != null) {
			screenController = goScreenController.GetComponent<vhs_ScreenController>();
		}

		/// ダイアログコントローラ
		goDialogController = GameObject.Find("/DialogController");
		if (goDialogController != null) {
			dialogController = goDialogController.GetComponent<vhs_DialogController>();
		}

		/// ボタンコントローラ
		goButtonController = GameObject.Find("/ButtonController");
		if (goButtonController != null) {
			buttonController = goButtonController.GetComponent<vhs_ButtonController>();
		}
		
		/// スクリーンエフェクト
		goScreenEffect = GameObject.Find("/ScreenEffect");
		if (goScreenEffect != null) {
			screenEffect = goScreenEffect.GetComponent<vhs_ScreenEffect>();
			// GetComponent returns null for any effect component that is not attached, so each
			// effect field can be null on its own.
			screenLineEffect = goScreenEffect.GetComponent<vhs_ScreenLineEffect>();
			screenPuzzleEffectBomb = goScreenEffect.GetComponent<vhs_ScreenPuzzleEffectBomb>();
			screenPuzzleEffectDelete = goScreenEffect.GetComponent<vhs_ScreenPuzzleEffectDelete>();
			screenPuzzleEffectLight = goScreenEffect.GetComponent<vhs_ScreenPuzzleEffectLight>();
			screenPuzzleEffectChain = goScreenEffect.GetComponent<vhs_ScreenPuzzleEffectChain>();
			screenPuzzleEffectChainL = goScreenEffect.GetComponent<vhs_ScreenPuzzleEffectChainL>();
			screenPuzzleEffectFireBall = goScreenEffect.GetComponent<vhs_ScreenPuzzleEffectFireBall>();
			screenPuzzleEffectPoint = goScreenEffect.GetComponent<vhs_ScreenPuzzleEffectPoint>();
		}

		/// mainStatusコントローラ
		goMainStatus = GameObject.Find("/MainStatus");
		if (goMainStatus != null) {
			mainStatus = goMainStatus.GetComponent<vhs_MainStatus>();
		}
		
		/// サウンドコントローラ
		goSoundController = GameObject.Find("/SoundController");
		if (goSoundController != null) {
			soundController = goSoundController.GetComponent<vhs_SoundController>();
		}

		/// ネットワークコントローラ
		goNetworkController = GameObject.Find("/NetworkController");
		if (goNetworkController != null) {
			networkController = goNetworkController.GetComponent<vhs_NetworkController>();
		}

		/// マップ
		goMap = GameObject.Find("/Map");
		if (goMap != null) {
			mapController = goMap.GetComponent<vhs_Map>();
		}

		/// チュートリアルコントローラ
		goToturoal = GameObject.Find("/TutorialController");
		if (goToturoal != null) {
			tutorialController = goToturoal.GetComponent<vhs_TutorialController>();
		}

 		/// スクリーンカバー
		goScreenCover = GameObject.Find("/ScreenCover");
	} // vhs_Controller()

	/// ================================================================
	/// <summary>
	/// サウンドコントローラを再取得する
	/// </summary>
	//============================================	
	public void UpdateSoundController() {

		// If Find fails here, goSoundController becomes null but soundController keeps the
		// component it held before.
		goSoundController = GameObject.Find("/SoundController");
		if (goSoundController != null) {
			soundController = goSoundController.GetComponent<vhs_SoundController>();
		}
	} // UpdateSoundController()

}// vhs_Controller
