/*
 * Runs the difficulty selection screen. CreateScreen finds the speech bubble and character image,
 * then requests lesson data. The network callback builds one button per difficulty, highest first,
 * and only then runs the base CreateScreen. If any lesson has category 1, the bubble text and
 * character image switch to the rival character. Clicking a button stores the chosen difficulty
 * and opens lesson selection, while Back returns to the map.
 */
using UnityEngine;
using System.Collections.Generic;

public class vhs_ScreenSelectDifficulty : vhs_ScreenBuildingBase {

	/// <summary>
	/// Prefix of generated button names; ButtonClicked strips it to recover the list index.
	/// </summary>
	private const string _BUTTON_LABEL = "MENU_";
	/// <summary>
	/// With this many buttons or fewer, the menu panel's drag component is removed.
	/// </summary>
	private const int _BUTTON_VIEW_NUM = 4;

	private const float _CHARACTER_OFFSET_POS_X = 30f;
	private const float _CHARACTER_OFFSET_POS_Y = 90f;

	private const string _SPRITE_NAME_DIFFICULTY = "Sprite_Difficulty_";
	
	public	GameObject				_prefabButton;
	private	GameObject[]			_button;
	private	UILabel					_labelText;
	private UILabel					_labelName;
	private string					_defaultText;
	private string					_defaultName;
	private GameObject				_goCharacter;

	private List<staticdata.training>			_trainingList = new List<staticdata.training>();
	private List<int>							_difficultyList = new List<int>();
	
	public vhs_ScreenSelectDifficulty() : base() {
	}
	
	/// <summary>
	/// Base CreateScreen is not called here but in OnNetworkResult, once the lesson data has
	/// arrived.
	/// </summary>
	public override void CreateScreen() {
		//カテゴリ初期化
		vhs_DataTraining.root.category = 0;
		
		//吹き出しに表示するキャラクター情報取得
		GameObject fukidasi = transform.Find("Camera/Anchor/Panel_Fukidashi").gameObject;
		_labelText = fukidasi.transform.Find("Label").GetComponent<UILabel>();
		_labelName = fukidasi.transform.Find("Label_Name").GetComponent<UILabel>();
		_defaultText = _labelText.text;
		_defaultName = _labelName.text;
		
		//キャラクターイメージ取得
		_goCharacter = transform.Find("Camera/Anchor/Panel_Image/Texture").gameObject;
		
		//APIよりレッスンリスト取得
		vhs_Controller.root.networkController.GetLessonData(OnNetworkResult);
	}
	
	/**
	 * 画面開始
	 */
	public override void OnOpenScreen() {
		if(_networkerror) {
			//ネットワークエラーだと何もせずマップに遷移
			vhs_Controller.root.screenController.FinishOpenScreen();
			return;
		}
		
		//背景設定
		vhs_Controller.root.mapController.SetBg("class", 0);
		
		base.OnOpenScreen();
	}
	
	private void UpdateFukidasi(string text, string name) {
		_labelText.text = text;
		_labelName.text = name;
	}
	
	/// <summary>
	/// An image id of 0 falls back to the fixed default id. A nonzero id also shifts the image 30
	/// right and 90 up from its current position.
	/// </summary>
	private void UpdateCharacter(int st_character) {

		//先方不在ならアンデルセンに変更する
		//ファイル名作成
		string file_name = "st_" + (st_character == 0 ? 3100031: st_character);
		//イメージ更新
		UITexture texture = _goCharacter.GetComponent<UITexture>();
		texture.mainTexture = (Texture)VGDownloader.DownloadManager.GetTextureLoader()(file_name, string.Empty);
		
		//キャラクター指定時は表示位置をずらす
		if(st_character != 0) {
			Vector3 pos = _goCharacter.transform.localPosition;
			_goCharacter.transform.localPosition = new Vector3(pos.x + _CHARACTER_OFFSET_POS_X, pos.y + _CHARACTER_OFFSET_POS_Y, pos.z);
		}	
	}
	
	/**
	 * 画面作成
	 */
	private void InitButtolList() {
		// Stays 0, which gives the default image, unless a category 1 lesson exists and both the
		// character and its job are found.
		int st_character = 0;
		if(CheckRivalEntrance() == true) {
			//吹き出しのキャラクター変更
			int character_id = vhs_DataPool.root.GetMusumeRivalId();
			staticdata.character chara = vhs_DataPool.root.GetCharacterDataFromID(character_id);
			if(chara != null) {
				UpdateFukidasi(chara.ex_lesson_text, chara.charaname);
				
				//キャラクターイメージ取得
				staticdata.job job = vhs_DataPool.root.GetJobFromID(chara.jobid);
				if(job != null) {
					st_character = job.jobst;
				}
			}
		}
		
		//キャラクターに合わせたイメージ更新
		UpdateCharacter(st_character);
		
		//難易度リストの取得
		_difficultyList = vhs_DataPool.root.GetLessonDifficultyList();
		//データ降順にソートする
		_difficultyList.Sort( delegate(int a, int b) {
			// Returning b - a puts larger difficulties first, e.g. [10, 50, 30] becomes [50, 30,
			// 10]; button indices refer to this sorted order.
			return b - a;
    	});
		
		//難易度リストの総数を取得
		int total = _difficultyList.Count;
		//ボタンのビュー用数をカウント
		int view_num = 0;
		_button = new GameObject[total];
		GameObject goMenu = transform.Find("Camera/Anchor/Panel_Menu").gameObject;
		for(int i = 0; i < total; i++) {
			_button[i] = NGUITools.AddChild(goMenu, _prefabButton);
			// D2 pads the index, so button 3 is named MENU_03.
			_button[i].name = _BUTTON_LABEL + i.ToString("D2");
			
			//レッスン難易度表示
			_button[i].transform.Find(_SPRITE_NAME_DIFFICULTY + _difficultyList[i]).gameObject.SetActive(true);
			
			//スペシャルレッスンのフラグが立っていれば
			if(_difficultyList[i] == 50 && vhs_DataPool.root.GetSpecialLessonId() != 0) {
				//スペシャルレッスンのフラグを表示する
				_button[i].transform.Find("SpecialLesson").gameObject.SetActive(true);
			}
			
			
			// Buttons step down 100 units each: index 0 sits at y 50, index 1 at y -50.
			_button[i].transform.localPosition = new Vector3(0, 50 - (100*i), 0);
			view_num++;
		}
		
		//ビュー数よりも少なければ、ドラッグ要素を削除する
		if(view_num <= _BUTTON_VIEW_NUM) {
			GameObject go = transform.Find("Camera/Anchor/Panel_Menu").gameObject;
			Destroy(go.GetComponent<UIDraggablePanel>());
		}
	}
	
	public void ButtonClicked(string btnname) {
		switch(btnname) {
		//もどる
		case "Button_Back":
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_MAP);
			break;
		//トレーニング
		default:		//(MENU_00)
			//選択したレッスンの難易度を渡す
			int index = int.Parse(btnname.Substring(_BUTTON_LABEL.Length));
			vhs_DataTraining.root.difficulty = _difficultyList[index];
			//レッスン選択画面へ
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_SELECTLESSON);
			break;
		}
	}
	
	/**
	 * APIコールバック
	 */
	private void OnNetworkResult(string result) {
		//ネットワークのチェック
		if(CheckNetworkError(result, ReturnToMap)) {
			// On a network error no buttons are built, but base CreateScreen still runs.
			base.CreateScreen();
			return;
		}
		//ボタン一覧表示制御
		_trainingList = vhs_DataPool.root.GetLessonList();
		InitButtolList();
		
		base.CreateScreen();
	}


	/**
	 * ライバルとの親密度上げトレーニングがあるか確認
	 */
	private bool CheckRivalEntrance() {
		// True when any loaded lesson has category 1; an empty list gives false.
		for(int i=0 ; i<_trainingList.Count ; i++) {
			if(_trainingList[i].category == 1) {
				return true;
			}
		}
		return false;
	}
}
