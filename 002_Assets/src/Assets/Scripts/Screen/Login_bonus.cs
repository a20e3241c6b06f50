/*
 * Builds the daily login bonus screen for the current character. It counts that character's rows
 * in the login bonus table and creates one icon button for each. It plays a time-of-day voice,
 * stamps every day up to the current one, and animates the current stamp when the voice ends.
 * Timed vhs_Wait callbacks then start the speech bubble, whose lines advance on clicks through
 * ButtonClicked until the row's texts run out and the map opens. Rows are reached as
 * login_bonus_item_num * (_CharaID - 1) plus a day index, so the table must hold every character's
 * rows in equal-sized blocks ordered by character ID.
 */
using UnityEngine;
using System.Collections.Generic;
using login_bonus = staticdata.loginbonus;
using item = staticdata.item;

public class vhs_ScreenLoginBonus : vhs_ScreenBase{
	//表示するアイテム数
	private const int LOGIN_BONUS_ITEMS_NUM = 20;
	//ダミーアイテムのタイプ
	private const int DUMMY_ITEM_TYPE = 10000;
	//アイテムの名前のテンプレート
	private const string _ITEM_LABEL			= "Item_";
	//自キャラの全アイテム情報が入っているオブジェクト
	private const string _ITEM_PASS				= "Camera/Anchor/Panel_Button_Menu";
	//吹出しのオブジェクト名
	private const string _Fukidasi_PASS			= "Camera/Anchor_Bottom/Panel_Fukidashi/Label";
	//レアアイテムの周期
	private const int RARA_ITEM_CYCLE = 5;
	public GameObject _prefabButton;

	//換金アイテム選択
	List<string> _selectitem;
	//サーバーから流れてくるアイテム管理情報
	private List<ItemData> _itemdata;
	//アイテムアイコンが入っているボタン情報
	private List<GameObject> _itembutton;
	//表示出来るアイテム
	private List<vhs_LoginBonusIconImage> _itemicon;
	//全アイテムの情報
	private staticdata.item[] _item_data;
	//表示するアイテムの情報
	private login_bonus[] login_bonus_items;
	//表示するボイスのファイル名。
	private string _voicefile = string.Empty;
	//タイプライターエフェクト
	private vhs_TypewriterEffect _typewriter;
	//表示されている吹出しの番号
	private int _loginbonus_count;
	//吹出しのオブジェクト情報
	private GameObject _messageLabelgo;
	//吹出しのラベル情報
	private UILabel _messageLabel;
	//吹出しの表示番号のカウント数
	private int msg_count = 0;
	//ウェイト
	private vhs_Wait wait;
	//吹出し終了カーソル
	private GameObject _cursor;
	//名前情報
	private UILabel _nameLabel;
	//自キャラのID
	private int _CharaID;
	//表示するアイテムのオブジェクト
	private GameObject target;
	//自キャラのアイテムの数
	private int login_bonus_item_num;


	/// <summary>
	/// Linear search by ID. An unknown ID returns the first item, and an empty item array makes
	/// that fallback throw.
	/// </summary>
	private item GetItemDataForId(int id){
		foreach(item d in _item_data){
			if(d.ID == id){
				return d;
			}
		}
		return _item_data[0];
	}

	public override void CreateScreen(){

		int id = vhs_DataPool.root.GetMusumeBaseID();
		staticdata.character chara_data = vhs_DataPool.root.GetCharacterDataFromID (id);
		if (chara_data != null) {
			UITexture stand_image = GameObject.Find("Camera/Anchor_Bottom/Panel_Fukidashi/Image").GetComponent<UITexture>();
			stand_image.mainTexture = (Texture) VGDownloader.DownloadManager.GetTextureLoader()(chara_data.stand_graid[1] ,"");
			stand_image.MakePixelPerfect();

			// Type 0 picks the morning voice, 1 the noon voice, and any other value the night
			// voice. If the character is not found, no voice or image is set.
			int loginbonustype = vhs_DataPool.root.GetLoginBonusType();
			switch(loginbonustype){
			case 0: 
				_voicefile = chara_data.login_morning;
				break;
			case 1: 
				_voicefile = chara_data.login_noon;
				break;
			default:
				_voicefile = chara_data.login_night;
				break;
			}

		}

		_CharaID = id;
		//最後に何番目までのアイテムを獲得していたかを保存
		_loginbonus_count = DATAPOOL.root.userdata.loginbonus_count - 1;
		//カウントの、一つ先の番号を取っていた。
		login_bonus_items = DATAPOOL.root.sd_login_bonus;

		// This count of the character's rows sets the cycle length, the row offset and the number
		// of buttons.
		for(int i =0; i < login_bonus_items.Length;i++){
			if(login_bonus_items[i].character == _CharaID){
				login_bonus_item_num += 1;
			}
		}

		// If the character has no rows, the count is zero and the modulo throws
		// DivideByZeroException.
		_loginbonus_count = _loginbonus_count%(login_bonus_item_num);
		login_bonus_items = DATAPOOL.root.sd_login_bonus;

		//アイテムの名前の取得
		_item_data = DATAPOOL.root.sd_item;
		//名前の情報を取得
		_nameLabel = GameObject.Find("Camera/Anchor_Bottom/Panel_Fukidashi/Label_Name").GetComponent<UILabel>();
		_nameLabel.text = "" + vhs_DataPool.root.GetMusumeName();

		//吹出し情報
		_messageLabelgo = this.transform.Find(_Fukidasi_PASS).gameObject;
		_messageLabel = _messageLabelgo.GetComponent<UILabel>();

		//次のメッセージを喋りきっていた時に表示されるカーソル
		_cursor = this.transform.Find("Camera/Anchor_Bottom/Panel_Fukidashi/Cursor").gameObject;
		_cursor.SetActive(false);

		//使われている情報の初期化
		_selectitem = new List<string>();
		GameObject _ScrollObj = this.transform.Find(_ITEM_PASS).gameObject;


		//表示するボタンの数を設定

		int item =  login_bonus_items.Length;
		_selectitem = new List<string>();

		_itemdata = new List<ItemData>();
		_itembutton = new List<GameObject>();
		_itemicon = new List<vhs_LoginBonusIconImage>();

		//表示するボタンの情報の準備
		for (int i=0; i<item; i++) {
			// Only this character's rows get a button, so button k stands for row offset + k when
			// the table keeps the block layout.
			if(login_bonus_items[i].character == _CharaID){
	
				GameObject srcButton = NGUITools.AddChild(_ScrollObj, _prefabButton);
				NGUITools.SetLayer(srcButton, _ScrollObj.layer);
				// The suffix is the index in the whole table, not the button's position.
				srcButton.name = _ITEM_LABEL + i.ToString("D2");

				vhs_LoginBonusIconImage _icon_image = srcButton.GetComponent<vhs_LoginBonusIconImage>();
				_icon_image.Initialize(vhs_LoginBonusIconImage.TYPE.ITEM);
				_icon_image.SetLongPress(true);
				_itembutton.Add(srcButton);
				_itemicon.Add(_icon_image);
			}

		}

		// アイテム情報を更新
		UpdateItems();

		base.CreateScreen();
	}

	private void UpdateMsg(int count){


		// Each call adds a new typewriter component, and _typewriter points at the latest one.
		// When it finishes, OnFinishMessage shows the cursor.
		_typewriter = _messageLabelgo.AddComponent<vhs_TypewriterEffect>();
		int num = login_bonus_item_num * (_CharaID-1);
		string tempstr = login_bonus_items[_loginbonus_count+num].text[count];
		// $day$ becomes the 1-based day, so a _loginbonus_count of 1 shows 2.
		_typewriter.SetMessage(tempstr.Replace("$day$",(_loginbonus_count+1).ToString()));
		_typewriter.SetListener(OnFinishMessage);
	}
	

	// アイテム情報を更新
	private void UpdateItems(){
		int num = _itembutton.Count;
		UILabel message = this.transform.Find(_Fukidasi_PASS).gameObject.GetComponent<UILabel>();
		float voice_time=0;
		// Without a voice file, voice_time stays 0 and is raised to the 1-second minimum below.
		if(_voicefile != null && _voicefile !=string.Empty){
			voice_time =vhs_Controller.root.soundController.PlayVoice(_voicefile);
		}

		//ボイスが読み上げられている時間
		if(voice_time < 1){
			voice_time = 1;
		}
		Debug.Log("VOICE TIME:" + voice_time);

		int offset = login_bonus_item_num * (_CharaID-1);
		for(int i=0; i<num; i++) {
			// A loss_leader value of 1 turns on that button's Cursor child.
			if(login_bonus_items[i+offset].loss_leader==1){
				_itembutton[i].transform.FindChild("Cursor").gameObject.SetActive(true);
			}
			//受け取ったアイテムに判子を押す
			if(_loginbonus_count>=i){
				GameObject hanco = _itembutton[i].transform.FindChild("Hanco").gameObject;
				hanco.SetActive(true);

				//判子演出、時間はボイスの再生終了時刻にあわせる
				if(i == _loginbonus_count){
					target = hanco;
					// The stamp starts oversized and transparent. anim_hanco_push later shrinks it
					// to 84 by 99 and fades it in over 0.3 seconds.
					TweenScale.Begin(hanco, 0, new Vector3(336f ,297f,1f));
					TweenAlpha.Begin(hanco, 0, 0);
					wait = hanco.AddComponent<vhs_Wait>();
					// Timeline example: with a 2.5-second voice, the stamp lands at 2.5 s and the
					// message starts at 3.5 s.
					wait.SetWait(voice_time, anim_hanco_push);
					wait = hanco.AddComponent<vhs_Wait>();
					wait.SetWait(1 + voice_time, OnUpdateItemsFinished);
				}
			}
			//アイテムの画像にDAY情報をつけていく
			_itembutton[i].transform.FindChild("Day_Num").GetComponent<UISprite>().spriteName = "font_day_0" + (i+1).ToString("D2");
			//アイテム取得
			_itemicon[i].SetImage(GetItemDataForId(login_bonus_items[i+offset].item_id).itemicon,0);
		}
		
	}

	//判子アニメ
	private void anim_hanco_push(string result){
		TweenAlpha.Begin(target,0.3f, 1);
		TweenScale tween = TweenScale.Begin(target,0.3f,new Vector3(84f ,99f,1f));
		tween.method = UITweener.Method.EaseIn;
		tween.onFinished = delegate(UITweener t) {
			// The sound effect plays only when the stamp tween finishes.
			vhs_Controller.root.soundController.PlaySE(30);
		};
	}

	private void OnUpdateItemsFinished(string result){
		// A looping sound effect starts along with the first message. It is stopped only when the
		// last message is dismissed.
		vhs_Controller.root.soundController.PlaySE(27,true);
		UpdateMsg(msg_count);
	}

	private void OnUpdateMessage(string result){
	}

	//吹出しの文章の再生が終了した時に見せるカーソルを表示
	private void OnFinishMessage(string result){
		if(_cursor.activeSelf == false){
			_cursor.SetActive(true);
		}
	}
	
	private void ButtonClicked(string btnname){
		// Once a typewriter is referenced and not destroyed, a click only shows the cursor and
		// skips the text. The advance logic below is reached only while _typewriter compares as
		// null under Unity's equality.
		if(_typewriter !=null){
			if(_cursor.activeSelf == false){
				_cursor.SetActive(true);
				_typewriter.Skip();
				return;
			}
			return;
		}
		
		// Before the stamp sequence starts a message, _typewriter is null and the cursor is
		// hidden, so clicks are ignored.
		if(_cursor.activeSelf == false){
			return;
		}

		if(_cursor.activeSelf == true){	
			_cursor.SetActive(false);
			msg_count++;
			// Each dismissed line moves msg_count forward. Past the row's last text, the looping
			// sound stops and the map screen opens.
			if(msg_count < login_bonus_items[_loginbonus_count + login_bonus_item_num * (_CharaID-1)].text.Length){
				UpdateMsg(msg_count);
			}else{
				vhs_Controller.root.soundController.StopLoopSE();
				vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_MAP);
			}
		}
	}

	//ダミーデータのクラス
	public class dummyLoginBonusItem{
		public int ID;
	}

	/// <summary>
	/// Pairs a static item record with a string ID. CreateScreen creates _itemdata as an empty list
	/// of these.
	/// </summary>
	public class ItemData {
		public item _data;
		public string _uniqueid;
		public ItemData(item data, string uniqueid){
			_data =data;
			_uniqueid = uniqueid;
		}


	}



}
