/*
 * Shows a hidden arrow object and animates it with NGUI tweens. Initialize must be called first:
 * it stores the object and hides it. SetTweenAlphaAction then fades the arrow in a ping-pong loop.
 * SetTweenScaleAction finds the child named Image and pulses its scale again and again.
 */
using UnityEngine;

public class vhs_UpArrow : MonoBehaviour {
	//------------------------------------------------------//
	// PRIVATE INSTANCE
	//------------------------------------------------------//
	private TweenAlpha		_tweenAlpha;
	private TweenScale		_tweenScale;

	private GameObject		_goArrow;
	private GameObject		_arrowimage;
	private bool			_isPlay;

	/// <summary>
	/// Initialize this instance.
	/// </summary>
	public void Initialize(GameObject prefab) {
		_goArrow		 = prefab;
		_goArrow.SetActive(false);
	}

	/// <summary>
	/// Tweenアクション
	/// </summary>
	public void SetTweenAlphaAction() {
		// _isPlay makes repeat calls return early, so only one alpha tween is ever begun per
		// arrow.
		if (_isPlay) {
			return;
		}
		_goArrow.SetActive(true);
		_tweenAlpha = TweenAlpha.Begin(_goArrow, 0.5f, 0.0f);
		_tweenAlpha.style = UITweener.Style.PingPong;
		_tweenAlpha.method = UITweener.Method.EaseIn;
		_isPlay = true;
	}
	/// <summary>
	/// Tweenアクション
	/// </summary>
	public void SetTweenScaleAction() {
		_goArrow.SetActive(true);
		_arrowimage = _goArrow.transform.Find("Image").gameObject;
		UpdateTweenScaleAction();
	}
	/// <summary>
	/// Tweenアクション更新
	/// </summary>
	public void UpdateTweenScaleAction() {
		// The zero-length tween puts the image at 26x14 first. The 0.5 s tween then grows it to
		// 26x26, and its onFinished calls back into this method, so the pulse repeats.
		TweenScale.Begin(_arrowimage, 0.0f, new Vector3( 26, 14, 1 ));
		_tweenScale = TweenScale.Begin(_arrowimage, 0.5f, new Vector3( 26, 26, 1 ));
		_tweenScale.method = UITweener.Method.EaseOut;
		_tweenScale.onFinished = delegate(UITweener t){
			OnTweenScaleAction();
		};
	}
	private void OnTweenScaleAction() {
		UpdateTweenScaleAction();
	}
}
