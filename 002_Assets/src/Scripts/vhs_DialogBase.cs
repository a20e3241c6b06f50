/*
 * Base behaviour for dialogs: it registers the dialog, fades its target objects in, and reports
 * the open and the close back to the dialog controller and the tutorial. CreateScreen registers
 * the dialog with the controller. OpenScreen starts the fades, and the first fade to finish runs
 * OnOpenScreen and then FinishOpenScreen. CloseScreen runs OnCloseScreen, which notifies the
 * controller and then calls the listener with "OnCloseScreen". Subclasses override the virtual
 * steps and receive button names in ButtonClicked, which the button controller reaches through
 * SendMessage.
 */
using System;
using UnityEngine;

/// <summary>
/// ダイアログベース
/// </summary>
public class vhs_DialogBase : MonoBehaviour {

	/// <summary>ダイアログオープンフレーム </summary>
	public const float FRAME_OPEN                              = 0.1f;

	/// <summary>ダイアログクローズフレーム </summary>
	public const float FRAME_CLOSE                             = 0.1f;

	/// <summary>Dialog object </summary>
	public GameObject[] _targetgo 						= null;

	/// <summary>リスナー </summary>
	protected System.Action<string> 					_listener;
	/// <summary>初期化フラグ </summary>
	protected bool 										_isInitialize					= false;

	/// ================================================================
	/// <summary>
	/// スクリーン作成
	/// </summary>
	/// <param name="listener">画面終了時に実行するリスナー</param>
	//============================================	
	public virtual void CreateScreen(System.Action<string> listener = null) {

		// Passing null keeps any listener set by an earlier call instead of clearing it.
		if (listener != null) {
			_listener = listener;
		}

		vhs_Controller.root.dialogController.OnCreateScreen(gameObject);

	} // CreateScreen()

	/// ================================================================
	/// <summary>
	/// 開始
	/// </summary>
	//============================================	
	public virtual void OpenScreen() {

        // With no target array, no fade runs, so OnOpenScreen and the tutorial update never happen
        // for this dialog.
        if (_targetgo == null) {

			Debug.Log("vhs_DialogBase.OpenScreen( _targetgo == null )");
			return;
        }

		/// 開始処理
		bool finish = false;
		for (int i = 0 ; i < _targetgo.Length ; i++) {

			// Targets after the first null entry are ignored, both here and in SetActivePanel.
			if (_targetgo[i] == null) {
				break;
			}

			// Alpha is set to 0 first so every fade starts from transparent, then it tweens to 1
			// over FRAME_OPEN, which is 0.1 seconds.
			TweenAlpha.Begin(_targetgo[i], 0f, 0f);
			TweenAlpha tween = TweenAlpha.Begin(_targetgo[i], FRAME_OPEN, 1f);

			if (finish) {
				continue;
			}

			// 一つのみフィニッシュ時イベント設定
			finish = true;
			// Only the first target's tween gets this callback, so OnOpenScreen runs once even
			// when there are several targets.
			tween.onFinished = delegate(UITweener t) {
				OnOpenScreen();
			};
		}

	} // OpenScreen()

	/// ================================================================
	/// <summary>
	/// ダイアログ初期化完了の瞬間
	/// </summary>
	//============================================	
	protected virtual void OnOpenScreen() {
		
		vhs_Controller.root.dialogController.OnOpenScreen(gameObject);
		
		FinishOpenScreen();
	} // OnOpenScreen()

	/// ================================================================
	/// <summary>
	/// ダイアログ初期化完了の処理が終わった瞬間
	/// </summary>
	//============================================	
	protected virtual void FinishOpenScreen() {
		// An override of OnOpenScreen or FinishOpenScreen that skips the base call also skips this
		// tutorial update, which passes SCREEN_NULL and the dialog's object name.
		vhs_Controller.root.tutorialController.UpdateScreen(vhs_ScreenController.SCREEN_ID.SCREEN_NULL, this.name);
	} // FinishOpenScreen()

	/// ================================================================
	/// <summary>
	/// 画面データ更新
	/// </summary>
	//============================================	
	public virtual void UpdateScreen() {

	} // UpdateScreen()

	/// ================================================================
	/// <summary>
	/// 終了
	/// </summary>
	//============================================	
	public virtual void CloseScreen() {

		/// 終了処理
		OnCloseScreen();
		
	} // CloseScreen()

	/// ================================================================
	/// <summary>
	/// 終了処理
	/// </summary>
	//============================================	
	protected virtual void OnCloseScreen() {

		// Closing has no fade: the controller is notified at once, and the listener runs after it.
		vhs_Controller.root.dialogController.OnCloseScreen(gameObject);

		/// リスナー
		if (_listener != null) {

			/// リスナー実行
			_listener("OnCloseScreen");
		}
	} // OnCloseScreen()

	/// ================================================================
	/// <summary>
	/// パネルの表示切替
	/// </summary>
	//============================================	
	public void SetActivePanel(bool active) {
		// true gives alpha 1 and false gives alpha 0, applied recursively to each target's
		// UIPanel; targets without a UIPanel are skipped.
		float	prevAlpha = active ? 1.0f : 0.0f;

		if (_targetgo != null) {
			for (int i = 0 ; i < _targetgo.Length ; i++) {
				if (_targetgo[i] == null) {
					break;
				}

				UIPanel rPanel = _targetgo[i].GetComponent<UIPanel>();
				
				if (rPanel != null) {
					rPanel.SetAlphaRecursive(prevAlpha, true);
				}
			}
		}
	} // SetActivePanel()

	/// ================================================================
	/// <summary>
	/// ボタンがクリックイベント
	/// </summary>
	/// <param name="buttonname">
	/// BUTTON GAMEOBJECT NAME
	/// </param>
	//============================================	
	protected virtual void ButtonClicked(string buttonname) {

	} // ButtonClicked()

	/// ================================================================
	/// <summary>
    /// エラーダイアログが開かれているかチェック
	/// </summary>
	//============================================	
	public virtual bool CheckErrorDialog() {
		// The base dialog reports no open error dialog; subclasses that show one override this.
		return false;
	} // CheckErrorDialog()

} // vhs_DialogBase
