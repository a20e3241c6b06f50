/*
 * Lists the player's characters as merge materials for the base already stored in
 * vhs_DataMerge.root._musumebase. UpdateJobList marks each icon as formed, not selectable or
 * selectable. ButtonClicked stores a valid pick as _musumematerial and returns to the merge
 * screen, which rebuilds its stats and cost from it.
 */
using UnityEngine;

public class vhs_ScreenMergeJobMaterial : vhs_ScreenJobListBase {

	//------------------------------------------------------//
	// PRIVATE INSTANCE
	//------------------------------------------------------//
	private	string[]	_formation;



	//------------------------------------------------------//
	// PUBLIC FUNCTIONS
	//------------------------------------------------------//
	/// <summary>
	/// Screenを生成
	/// </summary>
	public override void CreateScreen() {
		// _usemask is passed to SetFormed when a listed character is in the formation.
		_usemask = false;
		_nowscreen = vhs_ScreenController.SCREEN_ID.SCREEN_MERGE_JOB_MATERIAL;
		
		// 陣形取得
		_formation = vhs_DataPool.root.GetFormation();
		
		// 娘リストを初期化
		InitializeJobList();
		
		// 長押し設定
		for (int i = 0; i < _buttonnum; i++) {
			_icon[i].SetLongPress(true);
		}
		
		UpdateJobList();
		
		// 基本作成
		base.CreateScreen();
	}
	
	/// <summary>
	/// 娘リストを更新
	/// </summary>
	public override void UpdateJobList() {
		// With no buttons there is nothing to sort or draw. This override does not call the base
		// list update; it sorts and draws each icon itself.
		if (_buttonnum == 0) {
			return;
		}
		
		SortData();
		
		vhs_IconImage.SORT iconbg = GetIconBg();
		
		for (int i = 0; i < _buttonnum; i++) {
			_icon[i].SetImage(_jobdata[i]._data.jobicon, 0);
			
			// 編成されている場合
			if (CheckFormationFromMusumeUnique(_jobdata[i]._param.musume_unique)) {
				_icon[i].SetFormed(_usemask);
				// 選択無効
			}
			else if (CheckSelect(i) == false) {
				_icon[i].SetSelectNumber(0);
				// 選択可能
			}
			else {
				_icon[i].ReleaseSelectNumber();
			}
			
			// 特別な娘か判定
			bool isSpecial = vhs_DataPool.root.CheckSpecialJobForFestival(_jobdata[i]._param.musume_unique, 0);
			_icon[i].SetSpecial(isSpecial);
			
			int num = GetIconNumber(_jobdata[i]);
			_icon[i].SetNumber(iconbg, num);
		}
	}
	
	/// <summary>
	/// 選択判定
	/// </summary>
	/// <returns><c>true</c>, if select was checked, <c>false</c> otherwise.</returns>
	/// <param name="index">インデックス.</param>
	private bool CheckSelect(int index) {
		// 同じ娘チェック
		if (_jobdata[index]._param.musume_unique == vhs_DataMerge.root._musumebase._param.musume_unique) {
			return	false;
		}
		
		// 違う職チェック
		if (_jobdata[index]._param.job_id != vhs_DataMerge.root._musumebase._param.job_id) {
			return	false;
		}
		
		// 上限値超えチェック　合体回数下限値は違うジョブに合体しても変わらない
		int mix = _jobdata[index]._data.mix_limit;
		int grow = _jobdata[index]._param.job_grow;
		// A candidate must differ from the base, share its job_id and still have growth left. For
		// example, mix_limit 3 with job_grow 3 is rejected, while job_grow 2 is accepted.
		if (mix <= grow) {
			return	false;
		}
		
		// 選択可能
		return	true;
	}
	
	/// <summary>
	/// ボタンクリックイベント
	/// </summary>
	public override void ButtonClicked(string btnname) {
		switch (btnname ) {
		// 戻る
		case "Button_Back":
			vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_MERGE_JOB );
			break;
		// ソート選択
		case "Button_Sort":
			// 基本クリックイベント
			base.ButtonClicked (btnname);
			break;
		// 娘選択
		default:
			// The index is the number after the _BUTTON_LABEL prefix in the button name. A formed
			// or unselectable pick plays the error sound and stays on this screen.
			int index = int.Parse(btnname.Substring(_BUTTON_LABEL.Length));

			// 編成されている
			if (CheckFormationFromMusumeUnique(_jobdata[index]._param.musume_unique)) {
				// エラー音を鳴らす
				vhs_Controller.root.soundController.PlaySE( vhs_SoundController.SOUND_SE.E, false, 1.0f );
				return;
			}

			// 選択できない
			if (CheckSelect(index) == false) {
				// エラー音を鳴らす
				vhs_Controller.root.soundController.PlaySE( vhs_SoundController.SOUND_SE.E, false, 1.0f );
				return;
			}

			// 決定
			vhs_Controller.root.soundController.PlaySE( vhs_SoundController.SOUND_SE.A, false, 1.0f );

			// 素材を設定
			vhs_DataMerge.root._musumematerial = (JobData)_jobdata[index].Clone();

			// A clone of the pick is stored as the material before returning, so the merge screen
			// recomputes stats and cost with it.
			vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_MERGE_JOB );
			break;
		}
	}
}
