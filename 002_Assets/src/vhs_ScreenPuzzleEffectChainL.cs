/*
 * Shows a large chain-count number at the panel center with a pooled object from the shared chain
 * list. It scales the number from 1 to 1.5 over 0.5 seconds, then returns it to the pool.
 */
using UnityEngine;

public class vhs_ScreenPuzzleEffectChainL : vhs_ScreenPuzzleEffect {

	/**
	 * エフェクトセット
	 */
	public void SetEffect(int num) {
		//使用するエフェクトリストをセット
		_effects = vhs_ScreenPuzzleEffect._effect_chainL;
		//表示する値
		int setnum = num;
		
		//配置
		GameObject effect = GetEffect();
		// The position is reset because the pooled object may be reused.
		effect.transform.localPosition = new Vector3(0, 0, 0);

		//エフェクトの数字設定
		GameObject goPanel = effect.transform.Find("panel").gameObject;
		GameObject goNumber10 = effect.transform.Find("panel/number10").gameObject;
		GameObject goNumber = effect.transform.Find("panel/number").gameObject;
		
		//１０より小さい場合
		if(setnum < 10) {
			goNumber10.SetActive(false);
			goNumber.GetComponent<UISprite>().spriteName = "number_chain_l_" + setnum.ToString();
			//数値が出る位置を変更
			goPanel.transform.localPosition = new Vector3(-100, 0, 0);
		}
		//１０以上の場合
		else {
			// Reactivation is needed because an earlier single-digit call may have hidden the tens
			// sprite on this pooled object.
			goNumber10.SetActive(true);
			goNumber10.GetComponent<UISprite>().spriteName = "number_chain_l_" + (setnum / 10).ToString();
			goNumber.GetComponent<UISprite>().spriteName = "number_chain_l_" + (setnum % 10).ToString();
			//数値が出る位置を変更
			goPanel.transform.localPosition = new Vector3(-50, 0, 0);
		}
		

		//サイズ
		TweenScale.Begin(effect, 0.0f, Vector3.one);

		TweenScale tween = TweenScale.Begin(effect, 0.5f, new Vector3(1.5f, 1.5f, 1.5f));		
		tween.onFinished = delegate(UITweener t) {
			OnEffectFinish(effect);
		};		
	}
}
