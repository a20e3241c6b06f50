/*
 * Shows a "+N" score popup at a local position using the vhs_Number on its "Numbers" child. Over
 * one second it fades to half alpha, rises 30 units and grows to 1.5 scale, and is then passed to
 * OnEffectFinish.
 */
using UnityEngine;


public class vhs_ScreenPuzzleEffectPoint : vhs_ScreenPuzzleEffect
{
	private const float _VIEW_TIME = 1.0f;

	public vhs_ScreenPuzzleEffectPoint()
	{
	}

	public void SetEffect(Vector3 tpos, int num)
	{
		_effects = _effect_point;

		GameObject effect = GetEffect ();

		effect.transform.localPosition = tpos;

		//------------------------------------ 文字のセット
		GameObject numobj = effect.transform.Find("Numbers").gameObject;
		vhs_Number number = numobj.GetComponent<vhs_Number>();
		number.UpdateNumber("+" + num.ToString(), vhs_Number.NumberColor.BASECOLOR);


		// The zero-duration call sets alpha to 1 first, so the one-second fade always starts from
		// fully opaque.
		TweenAlpha.Begin(effect, 0f, 1f);

		TweenAlpha.Begin(effect, 1.0f, 0.5f);

		TweenPosition.Begin(effect, _VIEW_TIME, new Vector3 (tpos.x, tpos.y+30.0f, tpos.z));

		TweenScale tween = TweenScale.Begin(effect, _VIEW_TIME, new Vector3 (1.5f, 1.5f, 1.5f));

		tween.onFinished = delegate
		{
			OnEffectFinish(effect);
		};
	}
}
