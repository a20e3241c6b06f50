using UnityEngine;

public class vhs_ScreenMergeJobBase : vhs_ScreenJobListBase {

	//------------------------------------------------------//
	// PUBLIC FUNCTIONS
	//------------------------------------------------------//
	/// <summary>
	/// Screenを生成
	/// </summary>
	public override void CreateScreen() {
		_nowscreen = vhs_ScreenController.SCREEN_ID.SCREEN_MERGE_JOB_BASE;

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
		// 基本リスト更新
		base.UpdateJobList();

		// 進化可能判定
		for (int i = 0; i < _buttonnum; i++) {
			if (CheckMerge(i) == false) {
				_icon[i].SetSelectNumber(0);
			}
		}
	}

	/// <summary>
	/// 選択判定
	/// </summary>
	/// <returns><c>true</c>, if select was checked, <c>false</c> otherwise.</returns>
	/// <param name="index">インデックス.</param>
	private bool CheckMerge(int index) {
		// 上限値超えチェック　合体回数下限値は違うジョブに合体しても変わらない
		int mix = _jobdata[index]._data.mix_limit;
		int grow = _jobdata[index]._param.job_grow;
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
			vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_JOBMENU );
			break;
		// ソート選択
		case "Button_Sort":
			// 基本クリックイベント
			base.ButtonClicked (btnname);
			break;
		// 娘選択
		default:
			int index = int.Parse(btnname.Substring(_BUTTON_LABEL.Length));
			// 上限チェック
			if (CheckMerge(index) == false) {
				return;
			}

			// 進化先を設定
			vhs_DataMerge.root._musumebase = (JobData)_jobdata[index].Clone();
			// 素材をリセット
			vhs_DataMerge.root._musumematerial = null;
			// 結果にコピー
			vhs_DataMerge.root._musumeresult = (JobData)_jobdata[index].Clone();

			vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_MERGE_JOB );
			break;
		}
	}
}
