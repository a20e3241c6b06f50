/*
 * Runs the staged opening of a building screen with three panels: a speech bubble, an image and a
 * menu. The image fades in and slides in from the left, then the bubble shows with a typewriter
 * effect, then up to five menu entries slide in from the right one after another. When the last
 * entry's slide ends, or at once if there are no entries, menu dragging is turned back on and the
 * screen controller is told the opening is finished. On the lesson selection screen the image
 * tween and typewriter effect are skipped. CreateScreen must run before OnOpenScreen, because it
 * sets the panel fields and the menu count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 建物基底スクリーンクラス
public class vhs_ScreenBuildingBase : vhs_ScreenBase {
	// 定数定義
	private const float	_MOVE_IMAGE = 0.15f;
	private const float	_MOVE_MENU = 0.15f;
	private const int	_MAX_MENU_NUM = 5;

	// 画像
	private GameObject	_panelF;
	private GameObject	_panelI;
	private GameObject	_panelM;
	private int	_mindex;
	private int	_menunum;
	private bool	_isSelectLesson;

	// オブジェクト生成
	public override void CreateScreen()
	{
		// 初期化
		_panelF = transform.Find("Camera/Anchor/Panel_Fukidashi").gameObject;
		_panelI = transform.Find("Camera/Anchor/Panel_Image").gameObject;
		_panelM = transform.Find("Camera/Anchor/Panel_Menu").gameObject;
		// 非表示
		_panelF.SetActive(false);
		_panelI.SetActive(false);
		_panelM.SetActive(false);

		// Dragging stays off until the menu animation completes; OnFinishMoveMenu turns it back
		// on.
		UIDraggablePanel	drag = _panelM.GetComponent<UIDraggablePanel>();
		if(drag != null){
			drag.enabled = false;
		}

		// メニューの数カウント
		_mindex = 0;
		_menunum = 0;
		// Counts entries named MENU_00 to MENU_04, and gaps are allowed; for example, having only
		// MENU_00 and MENU_03 gives 2.
		for(int i=0 ; i<_MAX_MENU_NUM ; i++){
			if(GetMenu(i) != null){ _menunum++; }
		}
		vhs_Controller.root.mapController.SetBgActvie(false);

		// 授業開始時は特殊演出
		_isSelectLesson = false;
		if(vhs_Controller.root.screenController.GetCurrentScreen() == vhs_ScreenController.SCREEN_ID.SCREEN_SELECTLESSON){
			_isSelectLesson = true;
		}

		base.CreateScreen();
	}

	// 初期化
	public override void OnOpenScreen()
	{
		_panelI.SetActive(true);
		if(_isSelectLesson == true){
			OnFinishImage();
		} else {
			// 開始透明値
			TweenAlpha.Begin(_panelI, 0.0f, 0.0f);
			TweenAlpha.Begin(_panelI, _MOVE_IMAGE, 1.0f);

			// イメージ位置
			Vector3		pos = _panelI.transform.localPosition;
			// 開始位置
			TweenPosition.Begin(_panelI, 0.0f, new Vector3(-200.0f, pos.y, pos.z));
			TweenPosition	tp = TweenPosition.Begin(_panelI, _MOVE_IMAGE, new Vector3(0.0f, pos.y, pos.z));
			tp.method = UITweener.Method.EaseOut;
			tp.onFinished = delegate(UITweener t){
				OnFinishImage();
			};
		}
	}

	// 画像移動終了
	private void OnFinishImage()
	{
		_panelF.SetActive(true);
		if(_isSelectLesson == false){
			GameObject	go = _panelF.transform.Find("Label").gameObject;
			vhs_TypewriterEffect		ef = go.AddComponent<vhs_TypewriterEffect>();
			ef.SetMessage(go.GetComponent<UILabel>().text);
		}

		_panelM.SetActive(true);
		if(_menunum == 0){
			OnFinishMoveMenu();
		} else {
			for(int i=0 ; i<_MAX_MENU_NUM ; i++){
				GameObject	go = GetMenu(i);
				if(go == null){
					continue;
				}
				Vector3		pos = go.transform.localPosition;
				// Moves every present entry 500 units to the right before the entries slide back
				// to x 0 one by one.
				TweenPosition.Begin(go, 0.0f, new Vector3(500.0f, pos.y, pos.z));
			}
			SetMoveMenu();
		}
	}

	// メニューの移動
	private void SetMoveMenu(string result="")
	{
		GameObject	go = null;
		// Skips missing indices, and because _mindex keeps its value between calls, each call
		// animates the next present entry.
		while(_mindex < _MAX_MENU_NUM && (go = GetMenu(_mindex)) == null){
			_mindex++;
		}
		if(go == null){
			return ;
		}
		Vector3		pos = go.transform.localPosition;
		TweenPosition	tp = TweenPosition.Begin(go, _MOVE_MENU, new Vector3(0.0f, pos.y, pos.z));
		_mindex++;
		// Only the last present entry's tween calls OnFinishMoveMenu; with MENU_00 and MENU_03,
		// _mindex is 4 after MENU_03, so HasMenuFrom(4) is false.
		if(!HasMenuFrom(_mindex)){
			tp.onFinished = delegate(UITweener t){
				OnFinishMoveMenu();
			};
		}
		// The next entry starts 0.05 seconds later, and the last call finds no entry and returns.
		StartCoroutine(NextMoveMenu());
	}

	private IEnumerator NextMoveMenu()
	{
		yield return new WaitForSeconds(0.05f);
		SetMoveMenu();
	}

	// メニューの移動完了
	private void OnFinishMoveMenu()
	{
		UIDraggablePanel	drag = _panelM.GetComponent<UIDraggablePanel>();
		if(drag != null){
			drag.enabled = true;
		}
		vhs_Controller.root.screenController.FinishOpenScreen();
	}

	// 指定番号以降のメニュー有無
	private bool HasMenuFrom(int index)
	{
		for(int i=index ; i<_MAX_MENU_NUM ; i++){
			if(GetMenu(i) != null){ return true; }
		}
		return false;
	}

	// メニュー取得
	private GameObject GetMenu(int index)
	{
		// "D2" pads the number to two digits, so index 3 looks up MENU_03.
		Transform	t = _panelM.transform.Find("MENU_" + index.ToString("D2"));
		if(t == null){ return null; }
		return t.gameObject;
	}
};
