/*
 * Takes an effect from the delete effect list, places it at the given local position, and makes it
 * fully opaque at zero width and height. It then grows it to 1.5 over 0.5 seconds and passes it to
 * OnEffectFinish.
 */
using UnityEngine;

public class vhs_ScreenPuzzleEffectDelete : vhs_ScreenPuzzleEffect {

	/**
	 * エフェクトセット
	 */
	public override void SetEffect(Vector3 tpos) {
		//使用するエフェクトリストをセット
		_effects = vhs_ScreenPuzzleEffect._effect_delete;
		
		//配置
		GameObject effect = GetEffect();
		effect.transform.localPosition = tpos;

		//透明値
		TweenAlpha.Begin(effect, 0.0f, 1.0f);
		//サイズ
		TweenScale.Begin(effect, 0.0f, new Vector3(0, 0, 1.0f));
		TweenScale tween = TweenScale.Begin(effect, 0.5f, new Vector3(1.5f, 1.5f, 1.5f));		
		tween.onFinished = delegate(UITweener t) {
			OnEffectFinish(effect);
		};		
	}
}
