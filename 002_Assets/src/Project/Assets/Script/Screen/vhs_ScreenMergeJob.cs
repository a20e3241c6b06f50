/*
 * Builds the merge screen for the chosen base character and an optional material, both read from
 * the shared vhs_DataMerge.root. CreateScreen fills labels, images and stats. Along the way,
 * UpdateMergeParam puts the base stats in _paramB and the per-stat maximum of base and material in
 * _paramA, and CalcMoney stores the cost in _money. ButtonClicked later compares that cost with
 * the player's money. If it is short, a dialog is shown; otherwise the merge request is sent, and
 * OnGrowJobMusume copies the reply into _musumeresult before switching to the event player screen.
 */
using UnityEngine;

public class vhs_ScreenMergeJob : vhs_ScreenBase {
	//------------------------------------------------------//
	// CONST
	//------------------------------------------------------//
	const int	PARAM_NUM = 5;

	//------------------------------------------------------//
	// PUBLIC INSTANCE
	//------------------------------------------------------//
	public	GameObject		_prefabArrow		= null;		// 矢印プレハブ

	public	GameObject		_nummoney			= null;		// 所持金

	public	GameObject[]	_numparams			= null;		// パラメータ
	public	GameObject[]	_upparams			= null;		// パラメータ上昇値

	public	GameObject		_nummerge			= null;		// 進化回数

	public	GameObject		_labelbase			= null;		// 進化元ラベル
	public	GameObject		_labelmaterial		= null;		// 進化素材ラベル

	public	GameObject		_image				= null;		// 娘画像
	
	public	GameObject		_abilityname		= null;		// 特技名
	public	GameObject		_abilitytext		= null;		// 特技説明
	public	GameObject		_abilityicon		= null;		// 特技アイコン

	public	GameObject		_labelmergenumber	= null;		// 合体残り回数

	//------------------------------------------------------//
	// PRIVATE INSTANCE
	//------------------------------------------------------//
	private	int				_money;
	/// <summary>
	/// Base character's five stats as they are now, filled by UpdateMergeParam.
	/// </summary>
	private	int[]			_paramB;
	/// <summary>
	/// Stats shown on screen: for each index the larger of base and material, identical to _paramB
	/// when no material is set.
	/// </summary>
	private	int[]			_paramA;

	//------------------------------------------------------//
	// PUBLIC FUNCTIONS
	//------------------------------------------------------//
	/// <summary>
	/// スクリーンを生成
	/// </summary>
	public override void CreateScreen () {
		// 進化上限限界突破フラグをリセット
		vhs_DataMerge.root._limitbreak = false;

		// 娘名前
		_labelbase.GetComponent<UILabel>().text = vhs_DataMerge.root._musumebase._param.name; 

		// 進化パラメータ更新
		UpdateMergeParam();

		// パラメータ更新
		for (int i = 0; i < _numparams.Length; i++) {
			// The loop runs over _numparams but reads the five-entry stat arrays. So _numparams
			// must have at most PARAM_NUM entries, and _upparams at least as many as _numparams.
			_numparams[i].GetComponent<vhs_Number>().UpdateNumber(_paramA[i].ToString(), vhs_Number.NumberColor.BASECOLOR);
			// Only a stat the material raises gets a gain label and an arrow. For example, base 30
			// and material 45 shows 45 and "+15", while an equal or lower material stat shows the
			// base value alone.
			if (_paramA[i] > _paramB[i]) {
				_upparams[i].GetComponent<vhs_Number>().UpdateNumber(("+" + (_paramA[i] - _paramB[i]).ToString()), vhs_Number.NumberColor.BASECOLOR);
				// The arrow becomes a child of the gain label, on the label's layer, at a fixed
				// offset. Initialize hides it and SetTweenAlphaAction then shows it blinking.
				GameObject obj = NGUITools.AddChild(_upparams[i], _prefabArrow);
				NGUITools.SetLayer(obj, _upparams[i].layer);
				obj.transform.localScale = new Vector3(1, 1, 1);
				obj.transform.localPosition = new Vector3(-60, -10, 1);
				vhs_UpArrow up = obj.GetComponent<vhs_UpArrow>();
				up.Initialize(obj);
				up.SetTweenAlphaAction();
			}
		}

		// 娘特技
		_abilityname.GetComponent<UILabel>().text = (string.Empty);
		_abilitytext.GetComponent<UILabel>().text = (string.Empty);
		_abilityicon.SetActive(false);
		// The labels and icon are cleared first, so they stay blank when the first ability id is 0
		// or no data is found for it.
		int id = vhs_DataMerge.root._musumebase._data.ability[0];
		if (id != 0) {
			staticdata.battleability data = vhs_DataPool.root.GetAbilityDataFromID(id);
			if (data != null) {
				_abilityname.GetComponent<UILabel>().text = (data.abilityname);
				_abilitytext.GetComponent<UILabel>().text = (data.text);
				_abilityicon.SetActive(true);
				string fname = ("icon_ability_" + data.abilityicon);
				_abilityicon.GetComponent<UITexture>().mainTexture = 
					VGDownloader.DownloadManager.GetTextureLoader()(fname, string.Empty);
			}
		}

		// 娘画像
		string iconname = ("st_" + vhs_DataMerge.root._musumebase._data.jobst);
		_image.GetComponent<UITexture>().mainTexture = 
			VGDownloader.DownloadManager.GetTextureLoader()(iconname, "character_image");

		// 進化星
		int grade = vhs_DataMerge.root._musumebase._data.grade;
		Transform gradeobj = transform.Find("Camera/AnchorB/Panel_Image/Grade");
		// The grade is zero-padded to two digits, so grade 3 selects sprite jobstar_03.
		gradeobj.GetComponent<UISprite>().spriteName = ("jobstar_" + grade.ToString("D2"));

		// 合体終了
		_nummerge.SetActive( false );

		// 合体残り回数
		int mer = GetLeftMerge();
		// a1 is mix_limit minus job_grow for the base as it stands, while mer from GetLeftMerge
		// subtracts one more and also considers the material; both go to GetMergeNum for the
		// label.
		int mix = vhs_DataMerge.root._musumebase._data.mix_limit;
		int grow = vhs_DataMerge.root._musumebase._param.job_grow;
		int a1 = ( mix - grow );
		_labelmergenumber.GetComponent<UILabel>().text = vhs_TextFunction.GetMergeNum(a1, mer);

		// With a material, the cost is computed and shown. Without one, the merge button is
		// disabled and the cost hidden, which keeps the Button_Merge path in ButtonClicked from
		// reading a null material.
		if (vhs_DataMerge.root._musumematerial != null) {
			// 娘画像
			string iconmotionname = ("icon_pc_" + vhs_DataMerge.root._musumematerial._data.jobicon);
			Transform iconobj = transform.Find("Camera/AnchorC/Panel_Merge/Button_Material/Icon");
			iconobj.GetComponent<UITexture>().mainTexture = 
				VGDownloader.DownloadManager.GetTextureLoader()(iconmotionname, string.Empty);

			// 進化素材ラベル
			_labelmaterial.GetComponent<UILabel>().text = vhs_DataMerge.root._musumematerial._param.name; 

			// 金額
			_money = CalcMoney();
			_nummoney.SetActive(true);
			_nummoney.GetComponent<vhs_Number>().UpdateNumber(vhs_TextFunction.AddComma(_money), vhs_Number.NumberColor.BASECOLOR);
		}
		else {
			// 進化素材ラベル
			_labelmaterial.GetComponent<UILabel>().text = string.Empty;
			// 進化ボタン無効化
			Transform trans = transform.Find("Camera/AnchorC/Panel_Button/Button_Merge");
			trans.GetComponent<UIButton>().isEnabled = false;
			// 金額非表示
			_nummoney.SetActive(false);
		}

		// 基本作成
		base.CreateScreen();
	}

	/// <summary>
	/// 残り上限回数取得
	/// </summary>
	private int GetLeftMerge() {
		int mix = vhs_DataMerge.root._musumebase._data.mix_limit;
		int grow = vhs_DataMerge.root._musumebase._param.job_grow;
		// For each character the count is mix_limit minus job_grow minus one, and the smaller of
		// base and material is returned. Example: base 5 and 2 gives 2, material 4 and 3 gives 0,
		// so 0 is returned.
		int a1 = (mix - grow - 1);

		// 進化素材が設定されていない→元の娘の残り上限回数
		if (vhs_DataMerge.root._musumematerial == null) {
			return	a1;
		}

		// 進化素材が設定されている→素材か元かどちらか小さい方
		int mix2 = vhs_DataMerge.root._musumematerial._data.mix_limit;
		int grow2 = vhs_DataMerge.root._musumematerial._param.job_grow;
		int a2 = (mix2 - grow2 - 1);

		if (a1 < a2) {
			return	a1;
		}
		return	a2;
	}

	/// <summary>
	/// 進化パラメータ更新
	/// </summary>
	private void UpdateMergeParam() {
		// 待避配列初期化
		_paramB = new int[PARAM_NUM];
		// 画面表示用配列初期化
		_paramA = new int[PARAM_NUM];

		// 元の娘を設定
		_paramB[0] = vhs_DataMerge.root._musumebase._param.param_1;
		_paramB[1] = vhs_DataMerge.root._musumebase._param.param_2;
		_paramB[2] = vhs_DataMerge.root._musumebase._param.param_3;
		_paramB[3] = vhs_DataMerge.root._musumebase._param.param_4;
		_paramB[4] = vhs_DataMerge.root._musumebase._param.param_5;
		_paramA[0] = vhs_DataMerge.root._musumebase._param.param_1;
		_paramA[1] = vhs_DataMerge.root._musumebase._param.param_2;
		_paramA[2] = vhs_DataMerge.root._musumebase._param.param_3;
		_paramA[3] = vhs_DataMerge.root._musumebase._param.param_4;
		_paramA[4] = vhs_DataMerge.root._musumebase._param.param_5;

		// Without a material, _paramA stays equal to _paramB, so CreateScreen shows no gains.
		if (vhs_DataMerge.root._musumematerial == null) {
			return;
		}

		// 素材の娘から待避配列を設定
		int[] param = new int[PARAM_NUM];
		param[0] = vhs_DataMerge.root._musumematerial._param.param_1;
		param[1] = vhs_DataMerge.root._musumematerial._param.param_2;
		param[2] = vhs_DataMerge.root._musumematerial._param.param_3;
		param[3] = vhs_DataMerge.root._musumematerial._param.param_4;
		param[4] = vhs_DataMerge.root._musumematerial._param.param_5;

		// 大きい方を
		for (int i = 0; i < PARAM_NUM; i++) {
			// Each stat takes the larger value on its own, so the result can combine stats from
			// both characters.
			if (_paramA[i] < param[i]) {
				_paramA[i] = param[i];
			}
		}
	}
	/// <summary>
	/// 進化金額計算
	/// </summary>
	/// <returns>金額</returns>
	private int CalcMoney() {
		// 進化
		int grow1 = vhs_DataMerge.root._musumebase._param.job_grow;
		int grow2 = vhs_DataMerge.root._musumematerial._param.job_grow;

		// The cost is 10000 per growth level of both characters plus one more: growth 2 and 1
		// gives (2+1+1)*10000 = 40000. It is only called when a material is set.
		return ( grow1 + grow2 + 1 ) * 10000;
	}

	//------------------------------------------------------//
	// INPUT EVENT
	//------------------------------------------------------//
	/// <summary>
	/// ボタンクリックイベント
	/// </summary>
	public void ButtonClicked(string btnname) {
		switch (btnname ) {
		// 戻る・キャンセル
		case "Button_Back":
			vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_MERGE_JOB_BASE );
			break;
		// 素材選択
		case "Button_Material":
			vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_MERGE_JOB_MATERIAL );
			break;
		// 進化
		case "Button_Merge":
			// When the player's money is below _money, the common shortage dialog is shown with
			// the money name in place of $MONEY_NAME$, and no request is sent; its callback
			// OnMoneyShortage only releases the dialog.
			if (vhs_DataPool.root.GetMoney() < _money) {
				// マネー名称取得
				string moneyname = vhs_DataPool.root.GetItemNameFromId( 999 );
				// テキスト置き換えテーブル作成
				vhs_DataDialogCommon.ReplaceTable[] repTable =
					new vhs_DataDialogCommon.ReplaceTable[] {
						new vhs_DataDialogCommon.ReplaceTable("$MONEY_NAME$", moneyname)
					};
				vhs_DataDialogCommon.SetCommonParam( vhs_DataDialogCommon.COMMON_ID.MONEY_SHORTAGE, repTable );
				vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON,
				                                               OnMoneyShortage);
				return;
			}
			string musumeUnique = vhs_DataMerge.root._musumebase._param.musume_unique;
			// This reads the material without a null check, relying on CreateScreen having
			// disabled this button when none is set.
			string musumeUniqueMaterial = vhs_DataMerge.root._musumematerial._param.musume_unique;
			vhs_Controller.root.networkController.GrowJobMusume(musumeUnique, musumeUniqueMaterial, OnGrowJobMusume);
			break;
		}
	}
	//------------------------------------------------------//
	// NETWORK EVENT
	//------------------------------------------------------//
	private void OnGrowJobMusume (string result)
	{
		// On a network error, a missing reply or a missing after entry, the method returns and
		// this screen stays as it is.
		if ( CheckNetworkError( result, null ) ) {
			return;
		}
		
		if ( DATAPOOL.root.job_musume_grow_result == null ) {
			Debug.Log( "vhs_ScreenMergeJob.OnGrowJobMusume( DATAPOOL.root.job_musume_grow_result == null )" );
			return;
		}
		
		if ( DATAPOOL.root.job_musume_grow_result.after == null ) {
			Debug.Log( "vhs_ScreenMergeJob.OnGrowJobMusume( DATAPOOL.root.job_musume_grow_result.after == null )" );
			return;
		}
		
		// Only _param of the result is replaced with the server's after data; the rest of
		// _musumeresult stays as cloned from the base when it was chosen.
		vhs_DataMerge.root._musumeresult._param = DATAPOOL.root.job_musume_grow_result.after;
		
		vhs_Controller.root.mainStatus.StartAutoUpdate( 0f );
		vhs_Controller.root.mainStatus.SetMainMenuDisabled( vhs_MainStatus.MENU.JOB );
		
		// The event type is stored in the shared vhs_DataEventPlayer before the screen switch, so
		// it is already set when the event player screen is opened.
		vhs_DataEventPlayer.root.type = vhs_ScreenEventPlayer.TYPE.MERGE_JOB;
		vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_EVENTPLAYER );
	}
	//------------------------------------------------------//
	private void OnMoneyShortage ( string buttonname )
	{
		vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON );
	}
}
