/*
 * Shows a numbered chain marker at a puzzle cell, one per puzzle_id in a 25-slot array created in
 * Start, and destroys markers by id or all at once.
 */
using UnityEngine;

public class vhs_ScreenPuzzleEffectChain : vhs_ScreenPuzzleEffect {
	
	private const string _EFFECT_NAME = "Chain_";
	private const int _MAX_NUM = 25;

	private GameObject[] _effect_list;

	/**
	 * 初期化
	 */
	void Start(){
		_effect_list = new GameObject[_MAX_NUM];
		for(int i=0 ; i<_MAX_NUM ;i++) {
			_effect_list[i] = null;
		}
	}
	
	/**
	 * エフェクトセット
	 */
	public void SetEffect(Vector3 tpos, int num, int puzzle_id) {
		//表示する値を算出（配列で渡されないので1足す）
		int setnum = num + 1;
		//既に表示中なら何もしない
		if(_effect_list[puzzle_id] != null) {
			return;
		}
		
		//配置
		GameObject effect = (GameObject)Instantiate(_effectPrefab);
		effect.name = _EFFECT_NAME + setnum.ToString("D2");
		effect.transform.parent = _mPanel.transform;
		effect.transform.localScale = Vector3.one;
		effect.transform.localPosition = new Vector3(tpos.x, tpos.y, -1f);

		//エフェクトの数字設定
		GameObject goNumber10 = effect.transform.Find("number10").gameObject;
		GameObject goNumber = effect.transform.Find("number").gameObject;
		
		//１０より小さい場合
		if(setnum < 10) {
			// Single digits hide the tens sprite and center the units sprite.
			goNumber10.SetActive(false);
			//X軸補正
			goNumber.transform.localPosition = Vector3.zero;
			goNumber.GetComponent<UISprite>().spriteName = "number_chain_s_" + setnum.ToString();
		}
		//１０以上の場合
		else {
			goNumber10.GetComponent<UISprite>().spriteName = "number_chain_s_" + (setnum / 10).ToString();
			goNumber.GetComponent<UISprite>().spriteName = "number_chain_s_" + (setnum % 10).ToString();
		}
		

		//破棄用に保持
		_effect_list[puzzle_id] = effect;
	}
	
	public void DeleteEffect(int puzzle_id) {
		//エフェクトの削除
		Destroy(_effect_list[puzzle_id]);
		_effect_list[puzzle_id] = null;
	}
	
	public void DeleteEffect() {
		for(int i=0 ; i<_MAX_NUM ; i++) {
			if(_effect_list[i] != null) {
				//エフェクトの削除
				Destroy(_effect_list[i]);
			}
			_effect_list[i] = null;
		}
	}
}
