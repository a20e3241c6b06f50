/*
 * Draws a chain of straight segments on a panel. StartLine clears old segments and places the
 * first one. UpdateLine stretches and rotates the current segment toward a moving point.
 * ConnectionLine fixes the current segment at a point and starts the next one there. Segments sit
 * in _lines at index _num, with each one's "Sprite" child in _image, in 25 slots. Every new
 * segment also spawns a flash whose sound depends on the segment count.
 */
using UnityEngine;

public class vhs_ScreenLineEffect : MonoBehaviour {
	private const float _MIN_SIZE = 30.0f;
	private const int   _MAX_NUM  = 25;
		
	public GameObject _linePrefab;
	public GameObject _flashPrefab;
	public GameObject _mPanel;
	
	GameObject[] _lines;
	GameObject[] _image;
	int _num;
	
	void Start () {
	
	}
	/**
	 * 始点指定
	 */
	public void StartLine(Vector3 posv) {
		// Clears earlier segments before the arrays are replaced; on the first call _lines is
		// still null, so this returns at once.
		RefleshLine();
		_num = 0;
		_lines = new GameObject[_MAX_NUM];
		_image = new GameObject[_MAX_NUM];
	
		Create(posv);
	}
	
	/**
	 * 線をつなげて次の線を開始
	 */
	public void ConnectionLine(Vector3 posv) {
		SetLine(posv);
		// The current segment is finalized first, then _num advances so Create fills the next
		// slot.
		_num++;
		Create(posv);
	}
	
	/**
	 * 直前の線を一本削除
	 */
	public void UndoLine() {
		//前の線に戻す
		Destroy(_lines[_num]);
		_lines[_num] = null;
		_num--;
	}

	/**
	 * 線のクリアー
	 */	
	public void RefleshLine() {
		if (_lines == null)
			return;
			
		for (int i = 0; i < _MAX_NUM; i++) {
			if (_lines[i] != null) {
				Destroy(_lines[i]);
				_lines[i] = null;
			}
		}
	}
	
	/**
	 * 現在の線
	 */	
	public void UpdateLine(Vector3 wpos) {

		//wposはワールド座標なので、ローカル座標に変換する
		Vector3 posv = _mPanel.transform.worldToLocalMatrix.MultiplyPoint(wpos);

		SetLine(posv);
	}
	
	/**
	 * 線の生成
	 */	
	private void Create(Vector3 posv) {
		_lines[_num] = (GameObject)Instantiate(_linePrefab);
		_lines[_num].transform.parent = _mPanel.transform;
		_lines[_num].transform.localScale = new Vector3(1, 1, 1); 
		_lines[_num].transform.localPosition = posv;
		
		_image[_num] = _lines[_num].transform.Find("Sprite").gameObject;

		//フラッシュ表示
		SetFlash(posv);
	}
		
	/**
	 * 線の設定
	 */	
	private void SetLine(Vector3 tpos) {
		if(_lines == null || _lines[_num] == null) {
			return;
		}

		//対象までの角度取得
		Vector3 posv = _lines[_num].transform.localPosition;
		// Example: from (0,0) to (10,10) the angle is 45 degrees and the width is about 14.1 + 30
		// = 44.1; the sprite is scaled while the parent rotates about the start point.
		float angle = Mathf.Atan2(tpos.y - posv.y, tpos.x - posv.x); 
		//ラジアンから度に変換
		float rotate = angle*Mathf.Rad2Deg;
		//サイズを調整
		float size = (Vector3.Distance(posv, tpos)) + _MIN_SIZE;
		if (size < _MIN_SIZE)
			size = _MIN_SIZE;
		
		_image[_num].transform.localScale = new Vector3(size, _MIN_SIZE, 1.0f);
	
		//ローテーションの設定
		_lines[_num].transform.localEulerAngles = new Vector3(0, 0, rotate);
	}
	
	/**
	 * フラッシュエフェクト
	 */	
	public void SetFlash(Vector3 tpos) {
		switch( _num ) {
		case 0:
			vhs_Controller.root.soundController.PlaySE( 10, false, 1.0f );
			break;
		case 1:
			vhs_Controller.root.soundController.PlaySE( 11, false, 1.0f );
			break;
		case 2:
			vhs_Controller.root.soundController.PlaySE( 12, false, 1.0f );
			break;
		case 3:
			vhs_Controller.root.soundController.PlaySE( 13, false, 1.0f );
			break;
		default:
			// Counts 0 to 3 each have their own sound; from 4 on, sound 14 plays with pitch rising
			// 0.1 per segment, so _num 6 gives 1.2.
			float	pitch = 1.0f + ( _num - 4 ) * 0.1f;
			vhs_Controller.root.soundController.PlaySE( 14, false, pitch );
			break;
		}
		
		//配置
		GameObject flash = (GameObject)Instantiate(_flashPrefab);
		flash.transform.parent = _mPanel.transform;
		flash.transform.localScale = Vector3.one;
		flash.transform.localPosition = tpos;

		//透明度
		TweenAlpha.Begin(flash, 0.0f, 1.0f);
		TweenAlpha.Begin(flash, 0.2f, 0.5f);
		
		//サイズ
		TweenScale.Begin(flash, 0.0f, new Vector3(0, 0, 1.0f));
		TweenScale tween = TweenScale.Begin(flash, 0.2f, new Vector3(1.5f, 1.5f, 1.5f));		
		// The flash destroys itself when its 0.2 second scale tween ends, and no reference to it
		// is kept.
		tween.onFinished = delegate(UITweener t) {
			OnFlashFinish(flash);
		};		
	}
	
	/**
	 * ワールド座標でフラッシュ配置
	 */
	public void SetFlashFromWorldPos(Vector3 worldpos) {
		//wposはワールド座標なので、ローカル座標に変換する
		Vector3 posv = _mPanel.transform.worldToLocalMatrix.MultiplyPoint(worldpos);
		SetFlash(posv);
	}

	
	/**
	 * フラッシュ終了コールバック
	 */
	public void OnFlashFinish(GameObject flash) {
		Destroy(flash);
		flash = null;
	}
	
	/**
	 * 追加された線の本数を返す
	 */
	public int GetNum() {
		return _num;
	}
}
