/*
 * Runs the lesson selection screen for the chosen difficulty. CreateScreen reads the speech bubble
 * and character image and loads the lessons matching vhs_DataTraining.root.difficulty with no
 * network call. It builds one button per lesson showing name, money and AP cost, five parameter
 * changes and flags, and a category 1 lesson swaps the bubble and image as on the difficulty
 * screen. Clicking a button stores that lesson in vhs_DataTraining.root.data and opens training
 * preparation, while Back returns to difficulty selection.
 */
using UnityEngine;
using System.Collections.Generic;

public class vhs_ScreenSelectLesson : vhs_ScreenBuildingBase {

	private const string _BUTTON_LABEL = "MENU_";
	/// <summary>
	/// With two or fewer built buttons, the menu panel's drag component is removed.
	/// </summary>
	private const int _BUTTON_VIEW_NUM = 2;
	
	private const float _CHARACTER_OFFSET_POS_X = 30f;
	private const float _CHARACTER_OFFSET_POS_Y = 90f;

	public	GameObject				_prefabButton;
	private	GameObject[]			_button;
	
	private	UILabel					_labelText;
	private UILabel					_labelName;
	private string					_defaultText;
	private string					_defaultName;
	
	private List<staticdata.training> 	_trainingList = new List<staticdata.training>();
	private GameObject					_goCharacter;

	public vhs_ScreenSelectLesson() : base() {
	}
	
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
		
		//難易度に合致したトレーニングリストを返却
		_trainingList = vhs_DataPool.root.GetLessonList(vhs_DataTraining.root.difficulty);

		// The list is read directly rather than through a callback, so buttons exist before base
		// CreateScreen runs.
		InitButtolList();
		
		base.CreateScreen();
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
		
		//IDでソート
		_trainingList.Sort( delegate(staticdata.training a, staticdata.training b) {
			// Sorts by ID descending, e.g. IDs 3, 7, 5 become 7, 5, 3; button names and
			// ButtonClicked both index this sorted list.
			return b.ID - a.ID;
    	});

		//トレーニングリストの総数を取得
		int total = _trainingList.Count;
		
		//実際のビュー数をカウントする
		int view_num = 0;
		// Sized to all entries; skipped entries leave null slots.
		_button = new GameObject[total];
			
		GameObject goMenu = transform.Find("Camera/Anchor/Panel_Menu").gameObject;
		for(int i = 0; i < total; i++) {
			// Null entries and entries with ID 0 get no button, but later buttons keep their own
			// list index in name and position.
			if(_trainingList[i] == null) {
				continue;
			}
			if(_trainingList[i].ID == 0) {
				continue;
			}
			
			_button[i] = NGUITools.AddChild(goMenu, _prefabButton);
			// The name holds the list index i, not the count of built buttons, so ButtonClicked
			// maps back to the same lesson.
			_button[i].name = _BUTTON_LABEL + i.ToString("D2");
			
			//表示
			UILabel label_name = _button[i].transform.Find("Label_Name").GetComponent<UILabel>();
			// The money cost below is always shown with a leading minus and comma grouping.
			label_name.text = _trainingList[i].name;
			//お金
			_button[i].transform.Find("Numbers_Money").gameObject.GetComponent<vhs_Number>().UpdateNumber("-" + vhs_TextFunction.AddComma(_trainingList[i].consume_num), vhs_Number.NumberColor.BASECOLOR);
			//体力
			string amount_ap = string.Empty;
			// A minus is added only for a positive AP cost: 5 shows -5, while 0 shows 0.
			if(_trainingList[i].consume_ap > 0)
				amount_ap = "-";
			amount_ap += _trainingList[i].consume_ap;
			_button[i].transform.Find("Numbers_Ap").gameObject.GetComponent<vhs_Number>().UpdateNumber(amount_ap, vhs_Number.NumberColor.BASECOLOR);
			//パラメーター
			for(int j = 0; j < 5; j++) {
				vhs_Number vnum = _button[i].transform.Find("Numbers_Param" + j).gameObject.GetComponent<vhs_Number>();
				int param = _trainingList[i].param[j].num;
				string str_num = param.ToString();
				if(param > 0)
					str_num = "+" + param;
				vnum.UpdateNumber(str_num, vhs_Number.NumberColor.BASECOLOR);
			}
			
			//スペシャルレッスンのフラグが立っていなければ
			if(_trainingList[i].ID != vhs_DataPool.root.GetSpecialLessonId()) {
				//表示させない
				_button[i].transform.Find("SpecialLesson").gameObject.SetActive(false);
			}

			// Rows step down 170 units by list index: index 0 sits at y 50, index 1 at y -120.
			_button[i].transform.localPosition = new Vector3(0, 50 - (170*i), 0);
			//新的表示
			GameObject gameObject =  _button[i].transform.Find("Sprite_New").gameObject;
			gameObject.SetActive(false);
			// Category 1 lessons, the same test CheckRivalEntrance uses, show the Sprite_New
			// marker.
			if(_trainingList[i].category == 1) {
				gameObject.SetActive(true);
			}
			
			// Counts only buttons actually created.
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
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_SELECTDIFFICULTY);
			break;
		//トレーニング
		default:		//(MENU_00)
			//選択したメニューのデータをセットし、トレーニング画面へ
			int index = int.Parse(btnname.Substring(_BUTTON_LABEL.Length));
			vhs_DataTraining.root.data = _trainingList[index];
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_PREPARETRAINING);
			break;
		}
	}
	/**
	 * ライバルとの親密度上げトレーニングがあるか確認
	 */
	private bool CheckRivalEntrance() {
		// True when any lesson for this difficulty has category 1; an empty list gives false.
		for(int i=0 ; i<_trainingList.Count ; i++) {
			if(_trainingList[i].category == 1) {
				return true;
			}
		}
		return false;
	}
}
