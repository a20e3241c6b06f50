/*
 * Base for puzzle screen effects spawned on a panel from a prefab. SetEffect places one instance
 * that fades and grows over 0.2 seconds. Subclasses pool instances through GetEffect, which
 * reactivates an inactive object from the list assigned to _effects or instantiates a new one. The
 * pool lists are static, so every instance of a subclass shares them; InitializeEffect and
 * ReleaseEffect reset or destroy them.
 */
using UnityEngine;
using System.Collections.Generic;

public class vhs_ScreenPuzzleEffect : MonoBehaviour {
	public GameObject _effectPrefab;
	public GameObject _mPanel;

	protected static List<GameObject> _effect_bomb = new List<GameObject>();
	protected static List<GameObject> _effect_chainL = new List<GameObject>();
	protected static List<GameObject> _effect_delete = new List<GameObject>();
	protected static List<GameObject> _effect_fire_ball = new List<GameObject>();
	protected static List<GameObject> _effect_light = new List<GameObject>();
	protected static List<GameObject> _effect_point = new List<GameObject>();
	protected List<GameObject> _effects;

	
	/**
	 * エフェクトセット
	 */
	public virtual void SetEffect(Vector3 tpos) {
		//配置
		GameObject effect = (GameObject)Instantiate(_effectPrefab);
		effect.transform.parent = _mPanel.transform;
		effect.transform.localScale = Vector3.one;
		effect.transform.localPosition = tpos;

		//透明度
		TweenAlpha.Begin(effect, 0.0f, 1.0f);
		TweenAlpha.Begin(effect, 0.2f, 0.5f);
		//サイズ
		TweenScale.Begin(effect, 0.0f, new Vector3(0, 0, 1.0f));
		TweenScale tween = TweenScale.Begin(effect, 0.2f, new Vector3(1.5f, 1.5f, 1.5f));		
		tween.onFinished = delegate(UITweener t) {
			OnEffectFinish(effect);
		};		
	}

	/**
	 * エフェクト終了コールバック
	 */
	protected void OnEffectFinish(GameObject effect) {
		// Deactivating instead of destroying returns the object to its pool for GetEffect to
		// reuse.
		effect.SetActive(false);
	}
	
	/**
	 * 空いているオブジェクトを返す
	 */
	protected GameObject GetEffect() {
		// _effects must already point to one of the static lists; subclasses assign it at the
		// start of their SetEffect.
		foreach(GameObject effect in _effects) {
			if(!effect.activeSelf) {
				effect.SetActive(true);
				return effect;
			}
		}
		
		//空いているオブジェクトがない場合は新たに作成する
		GameObject go = (GameObject)Instantiate(_effectPrefab);
		go.transform.parent = _mPanel.transform;
		go.transform.localScale = Vector3.one;
		//リストに追加
		_effects.Add(go);
		
		return go;
	}
	
	/**
	 * 共通リストを初期化
	 */
	public static void InitializeEffect() {
		// Swaps in new empty lists; objects still held by the old lists are not destroyed here.
		_effect_bomb = new List<GameObject>();
		_effect_chainL = new List<GameObject>();
		_effect_delete = new List<GameObject>();
		_effect_fire_ball = new List<GameObject>();
		_effect_light = new List<GameObject>();
		_effect_point = new List<GameObject>();
	}
	
	/**
	 * 共通リストを開放
	 */
	public static void ReleaseEffect() {
		DestroyEffect(_effect_bomb);
		DestroyEffect(_effect_chainL);
		DestroyEffect(_effect_delete);
		DestroyEffect(_effect_fire_ball);
		DestroyEffect(_effect_light);
		DestroyEffect(_effect_point);
	}
	
	private static void DestroyEffect(List<GameObject> effect) {
		for(int i=effect.Count-1 ; i>=0 ; i--) {
			Destroy(effect[i]);
			effect[i] = null;
		}
		effect = null;
	}
}
