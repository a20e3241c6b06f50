/*
 * Shows a light burst at a local position. The effect starts fully opaque at half scale, grows to
 * double size over 0.5 seconds, and is then passed to OnEffectFinish.
 */
using UnityEngine;


public class vhs_ScreenPuzzleEffectLight : vhs_ScreenPuzzleEffect
{
	public vhs_ScreenPuzzleEffectLight()
	{
	}

	public override void SetEffect(Vector3 tpos)
	{
		_effects = _effect_light;

		GameObject effect = GetEffect ();

		effect.transform.localPosition = tpos;

		// Zero-duration tweens set the starting alpha and scale at once, before the timed scale
		// tween begins.
		TweenAlpha.Begin(effect, 0f, 1f);

		TweenScale.Begin(effect, 0f, new Vector3 (0.5f, 0.5f, 1f));

		TweenScale tween = TweenScale.Begin(effect, 0.5f, new Vector3 (2.0f, 2.0f, 2f));

		tween.onFinished = delegate
		{
			OnEffectFinish(effect);
		};
	}
}
