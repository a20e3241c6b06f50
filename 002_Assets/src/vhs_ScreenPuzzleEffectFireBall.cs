/*
 * Launches a fire ball that rises toward local (0,300,0) over 0.6 seconds with an ease-in and then
 * destroys itself, while its "Texture" child swings sideways in a ping-pong tween. Each update of
 * the position tween drops a tail puff taken from the shared fire-ball pool. The tail puffs are
 * reused, but the ball itself is instantiated on every call.
 */
using UnityEngine;

public class vhs_ScreenPuzzleEffectFireBall : vhs_ScreenPuzzleEffect {

	// 移動時間
	private const float _MOVE_TIME = 0.6f;

	// しっぽの大きさ
	private const float _TAIL_SIZE = 3.0f;
	/// <summary>
	/// The tail shrinks from 3.0 to 0.9 times scale.
	/// </summary>
	private const float _TAIL_SIZE_MIN = _TAIL_SIZE * 0.3f;

	/**
	 * エフェクトセット
	 */
	public override void SetEffect(Vector3 tpos) {
		//使用するエフェクトリストをセット
		_effects = vhs_ScreenPuzzleEffect._effect_fire_ball;

		//配置
		GameObject effect = (GameObject)Instantiate(_effectPrefab);
		effect.transform.parent = _mPanel.transform;
		effect.transform.localScale = Vector3.one;
		effect.transform.localPosition = tpos;

		OnPlayAnimation(effect);
	}
	
	/**
	 * アニメーション開始
	 */
	public void OnPlayAnimation(GameObject fire_ball) {
		//透明値
		TweenAlpha.Begin(fire_ball, 0.0f, 0.0f);
		
		//上に移動させる
		Vector3 pos = new Vector3(0, 300, 0);
		TweenPosition tween_position = TweenPosition.Begin(fire_ball, _MOVE_TIME, pos);
		tween_position.method = UITweener.Method.EaseIn;
		//しっぽの再生
		tween_position.updateListener = delegate(UITweener t) {
			SetTailEffect(fire_ball);
		};
		//アニメーション終了コールバック
		tween_position.onFinished = delegate(UITweener t) {
			OnEffectFinish2(fire_ball);
		};
		
		//本体を小刻みに振動させる
		GameObject goTexture = fire_ball.transform.Find("Texture").gameObject;
		// Example: a ball at x 200 gets a swing target of 60 plus a random offset between -100 and
		// 100.
		float x = (fire_ball.transform.localPosition.x * 0.3f) + Random.Range(-100f, 100f);
		TweenPosition tween_pos = TweenPosition.Begin(goTexture, 0.3f, new Vector3(x, 0, 0));
		tween_pos.style = UITweener.Style.PingPong;
		tween_pos.method = UITweener.Method.EaseOut;
	}

	private void OnEffectFinish2(GameObject fire_ball) {
		//エフェクトを削除する
		Destroy(fire_ball);
		fire_ball = null;
	}
	
	/**
	 * しっぽのエフェクトを出す
	 */
	private void SetTailEffect(GameObject fire_ball) {
		GameObject effect = GetEffect();
		
		//ポジションを加算
		GameObject goTexture = fire_ball.transform.Find("Texture").gameObject;
		// Adding the texture's offset puts the puff where the swinging body is drawn, not at the
		// ball's pivot.
		float x = fire_ball.transform.localPosition.x + goTexture.transform.localPosition.x;
		float y = fire_ball.transform.localPosition.y + goTexture.transform.localPosition.y;
		effect.transform.localPosition = new Vector3(x, y, 0);
		
		//透明値
		TweenAlpha.Begin(effect, 0.0f, 0.8f);
		TweenAlpha.Begin(effect, _MOVE_TIME, 0.0f);
		//サイズ
		TweenScale.Begin(effect, 0.0f, new Vector3(_TAIL_SIZE, _TAIL_SIZE, _TAIL_SIZE));
		// The puff fades from 0.8 to 0 over 0.6 seconds but returns to the pool when its 0.5
		// second scale tween ends.
		TweenScale tween = TweenScale.Begin(effect, 0.5f, new Vector3(_TAIL_SIZE_MIN, _TAIL_SIZE_MIN, _TAIL_SIZE_MIN));		
		tween.onFinished = delegate(UITweener t) {
			OnEffectFinish(effect);
		};		
	}
}
