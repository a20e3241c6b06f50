/*
 * Runs the puzzle screen's item bar and its sliding speech panel. Initialize must run first: it
 * finds the panel, cursor and list nodes, builds four item icons from
 * vhs_DataTraining.root.puzzle_item and sets up five gem counters. SetMaskGameObject must also run
 * before MoveWindow or ClickButton, because both use the mask without a null check. ClickButton
 * and OnItemUse run the item-use dialog and pass the chosen item to the listener given to
 * Initialize. OpenFukidashi, OnViewText, CloseFukidashi and OnViewTextMusumeReturn run one
 * conversation in order, and Update blinks the cursor shown at its end.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// スクリーン Puzzleアイテム.
/// </summary>

public class vhs_ScreenPuzzleItem : MonoBehaviour {
	/// <summary>
	/// Local x positions of the speech panel when shown and when moved off to the side. MoveWindow
	/// tweens between them over _MOVE_TIME seconds.
	/// </summary>
	private const float _OPEN_POS_X = 0.0f;
	private const float _CLOSE_POS_X = 640f;
	private const float _MOVE_TIME = 0.2f;

	private const float _ITEM_SPACE = 70.0f;
	/// <summary>
	/// Item icons are scaled to 0.5, so this 140-unit collider covers 70 units, the same as
	/// _ITEM_SPACE, and neighbouring hit areas meet without overlapping.
	/// </summary>
	private const float _ITEM_COLIDER_SIZE = 140.0f;

	/// <summary>
	/// Frame counts at which Update changes the cursor pieces. The cycle restarts once the counter
	/// passes _CURSOR_STEP_3.
	/// </summary>
	private const int _CURSOR_STEP_0 = 0;
	private const int _CURSOR_STEP_1 = 30;
	private const int _CURSOR_STEP_2 = 60;
	private const int _CURSOR_STEP_3 = 90;

	public const string _ITEM_NAME = "item_";
	private const int _ITEM_LIST_X_MAX = 4;
	private const int _ITEM_LIST_Y_MAX = 2;

	/// <summary>
	/// Number of slots read from puzzle_item. That array must have at least this many entries.
	/// </summary>
	private const int _ITEM_USE_MAX = 4;

	private const float _ITEM_POS_X = 80.0f;
	private const float _ITEM_POS_Y = 220f;

	/// <summary>
	/// Number of gem counters. UpdateGemCount reads this many values from its array.
	/// </summary>
	private const int _PARAM_MAX = 5;

	private GameObject _screenMask;
	private GameObject _screenWindow;
	private GameObject _screenItemList;

	private GameObject _button_Item;


	// 押されたのを受け取るやつ
	private System.Action<string> _listener;

	private bool _open_flag;

	public GameObject _prefabGem;

	private List<vhs_IconImage> _item_list = new List<vhs_IconImage>();
	private List<staticdata.item> _item_data_list = new List<staticdata.item>();


	public bool open_flag
	{
		get { return _open_flag; }
		set { _open_flag = value; }
	}

	// ふきだしで会話しているか.
	private bool _fukidashi_flag;

	public bool fukidashi_flag
	{
		get { return _fukidashi_flag; }
		set { _fukidashi_flag = value; }
	}

	private GameObject _panel_fukidashi;
	private GameObject _button_ok;
	private GameObject _button_cancel;
	private UITexture _texture_minichara;

	/// <summary>
	/// Item passed to CloseFukidashi. The end of the next MoveWindow tween reports it to the
	/// listener and then clears it.
	/// </summary>
	private staticdata.item _musume_fukidashi_item;


	/// <summary>
	/// 初期化.
	/// </summary>
	/// <param name="listener">デリゲート</param>
	public void Initialize(System.Action<staticdata.item> listener)
	{
		_use_item = null;
		_use_data = null;

		_musume_fukidashi_item = null;

		_finish_move_listener = listener;

		// アイテムリストのスクリーンを取得..
		_screenItemList = transform.Find("Camera/Anchor" + "/Panel_ItemList").gameObject;

		//------------------------------------ ふきだし関係の処理
		_panel_fukidashi = transform.Find("Camera/Anchor" + "/Panel_Fukidashi").gameObject;
		_button_ok = _panel_fukidashi.transform.Find("Button_Fuki_OK").gameObject;
		_button_cancel = _panel_fukidashi.transform.Find("Button_Fuki_Cancel").gameObject;
		_texture_minichara = _panel_fukidashi.transform.Find("Texture_MiniChara").gameObject.GetComponent<UITexture>();;

		// ふきだしウィンドウを非表示にしておく.
		Vector3 pos_fuki = _panel_fukidashi.transform.localPosition;
		// The panel starts at the closed x, so the first MoveWindow call slides it into view.
		_panel_fukidashi.transform.localPosition = new Vector3(_CLOSE_POS_X, pos_fuki.y, pos_fuki.z);





		//------------------------------------ カーソル用の処理を初期化
		_counter = 0;
		_cursor = _panel_fukidashi.transform.Find("Cursor").gameObject;
		_pcursor = new GameObject[]{ _panel_fukidashi.transform.Find("Cursor/Cursor_S").gameObject,
									_panel_fukidashi.transform.Find("Cursor/Cursor_L").gameObject
		};
		_cursor.SetActive(false);



		// アイテム情報読み込み.
		vhs_DataTraining.PuzzleItem[] item_list = vhs_DataTraining.root.puzzle_item;

		// Counts the filled slots so that the icons can be shifted right. With cnt = 2, slot 0
		// sits at x 220 and slot 1 at x 290, the same x that slot 3 has when all four slots are
		// filled.
		int cnt = 0;
		for (int i = 0; i < _ITEM_USE_MAX; i++)
		{
			if (item_list[i]._data != null)
			{
				cnt++;
			}
		}

		// アイテム関連情報生成と情報設定.
		for (int i = 0; i < _ITEM_USE_MAX; i++)
		{
			// アイテム生成.
			GameObject item_instance = NGUITools.AddChild(_screenItemList.transform.gameObject, _prefabGem);
			NGUITools.SetLayer(item_instance, _screenItemList.transform.gameObject.layer);

			// アイテム名設定.
			item_instance.transform.name = _ITEM_NAME + i.ToString("D2");

			// アイテムサイズ設定.
			item_instance.transform.localScale = new Vector3(0.5f,0.5f, 0.5f);

			// アイテム位置設定.
			item_instance.transform.localPosition = new Vector3(_ITEM_POS_X + _ITEM_SPACE * i + (4-cnt)*_ITEM_SPACE ,
																_ITEM_POS_Y, -10.0f);

			// アイテム当たり判定サイズ設定.
			BoxCollider btnCollider = item_instance.transform.GetComponent<BoxCollider>();
			btnCollider.size = new Vector3(_ITEM_COLIDER_SIZE, _ITEM_COLIDER_SIZE, 0.0f);

			vhs_IconImage ii = item_instance.GetComponent<vhs_IconImage>();
			ii.Initialize(vhs_IconImage.TYPE.ITEM);

			if( item_list[i]._data == null )
			{
				Debug.Log( "item_list[i]._data == null " + i.ToString() );
			}
			else
			{
				Debug.Log( "item_list[i]._data != null " + item_list[i]._data.ID.ToString() );
			}

			// item_num stays -1 for an empty slot. That icon is hidden, along with any icon whose
			// owned count from GetSkillItemNumFromID is zero or less.
			int item_num = -1;
			if (item_list[i]._data != null)
			{
				ii.SetImage(item_list[i]._data.itemicon, 0);
				item_num = vhs_DataPool.root.GetSkillItemNumFromID(item_list[i]._data.ID);
			}

			if (item_num <= 0)
			{
				ii.transform.gameObject.SetActive (false);
			}

			_item_list.Add(ii);
			// An empty slot stores null here.
			_item_data_list.Add(item_list[i]._data);
		}


		InitializeGemCount();
		open_flag = false;

		_debugShuffleButton = transform.Find("Camera/Anchor"+"/Panel_Button/Button_Shuffle").gameObject;
		_debugShuffleButton.SetActive(false);
	}




	/// <summary>
	/// インデックスのXを取得.
	/// </summary>
	/// <param name="index">インデックス</param>
	private int GetIndexX(int index)
	{
		// Column in a grid four wide. Index 6 gives x 2, and GetIndexY gives y 1.
		return index % 4;
	}

	/// <summary>
	/// インデックスのYを取得.
	/// </summary>
	/// <param name="index">インデックス</param>
	private int GetIndexY(int index)
	{
		return index / 4;
	}

	private void SetMiniCharacter(int minichara)
	{
		// 娘ミニサムネイル.
		string thumbnailname = "icon_character_" + minichara;

		// For minichara 12, this loads "icon_character_12" through the downloader's texture
		// loader.
		_texture_minichara.mainTexture = VGDownloader.DownloadManager.GetTextureLoader().Invoke(thumbnailname,"icon_character");
	}

	public void SetMaskGameObject(GameObject mask) {
		_screenMask = mask;
		// The mask starts hidden. MoveWindow shows it when opening and hides it only after a
		// closing tween ends.
		_screenMask.SetActive (false);
	}



	/// <summary>
	/// Each call toggles open_flag at once and then tweens the panel to x 0 or x 640. The callback
	/// at the end of the tween reads the new flag value.
	/// </summary>
	public void MoveWindow(bool open_btn=false) {


		float to_x = -1.0f;

		if (!open_flag)
		{
			// 画面を開く.
			to_x = _OPEN_POS_X;

			open_flag = true;

			_screenMask.SetActive (true);
		}
		else
		{
			// 画面を閉じる.
			to_x = _CLOSE_POS_X;

			open_flag = false;
		}

		Vector3 pos = _panel_fukidashi.transform.localPosition;
		Vector3 to_pos = new Vector3(to_x, pos.y, pos.z);

		TweenPosition tp =TweenPosition.Begin(_panel_fukidashi, _MOVE_TIME, to_pos);
		tp.method = UITweener.Method.EaseOut;

		//------------------------------------ 終了時のコールバック設定
		tp.onFinished = delegate
		{
			// The flag is read when the tween ends, so a toggle made during the tween decides
			// whether the mask is hidden.
			if (!open_flag)
			{
				_screenMask.SetActive (false);
			}



			if (open_btn)
			{
				_use_data = null;
			}



			//------------------------------- ミニ娘の会話を消す
			if(_musume_fukidashi_item!=null)
			{
				_finish_move_listener(_musume_fukidashi_item);
				vhs_Controller.root.soundController.PlaySE(21, false, 1.0f);
			}
			_musume_fukidashi_item = null;

			// Every move, whether opening or closing, clears the current item selection.
			_use_item = null;
			_use_data = null;
		};

	}

	/// <summary>
	/// アイテムボタンの押された処理.
	/// </summary>
	/// <param name="item_num">アイテム番号</param>
	
	public void ClickButton(int item_num) {

		// The selection is stored before the SelectableCursor check, so it stays set even when the
		// click is refused. item_num must be a slot index from 0 to 3.
		_use_item = _item_list[item_num];
		_use_data = _item_data_list[item_num];
		_use_item_index = item_num;

		if( _use_item.SelectableCursor()==false )
		{
			return;
		}
		_screenMask.SetActive (false);

		// The dialog reads the item from vhs_OpenDetail.data, and OnItemUse handles its buttons.
		vhs_OpenDetail.data = _use_data;
		vhs_Controller.root.dialogController.SetDialog (vhs_DialogController.DIALOG_ID.DIALOG_ITEM_USE, OnItemUse);
		open_flag = true;
		return;
	}

	/// <summary>
	/// Button_Cancel clears the selection. Button_Ok records the use, resets the icon's select
	/// number and reports the item. Any other name only resets open_flag.
	/// </summary>
	public void OnItemUse(string buttonname)
	{
		switch ( buttonname ){
		case "Button_Cancel":
			_use_item = null;
			_use_data = null;
			break;
		case "Button_Ok":
			vhs_Controller.root.soundController.PlaySE(21, false, 1.0f);

			// Both lists gain one entry for each use. UpdateUsedItemList later replays the index
			// list.
			vhs_DataTraining.root.use_item_list.Add( _use_data.ID );
			vhs_DataTraining.root.use_item_index_list.Add( _use_item_index );
			_use_item.SetSelectNumber (0);
			_finish_move_listener (_use_data);
			break;

		}
		open_flag = false;
	}

	public void OpenFukidashi()
	{
		// Hides the cursor and item bar, starts typing talk_text, and keeps the answer buttons
		// hidden until OnViewText fires. MoveWindow then slides the panel in if it is closed.
		vhs_Controller.root.soundController.PlaySE(4, false, 1.0f);

		_cursor.SetActive(false);
		_screenItemList.SetActive(false);

		fukidashi_flag = true;

		//------------------------------- テキスト
		GameObject label = _panel_fukidashi.transform.Find ("Label").gameObject;
		// Each call adds another typewriter component to Label.
		vhs_TypewriterEffect teffect = label.AddComponent<vhs_TypewriterEffect>();
		teffect.SetListener( OnViewText );
		string text = vhs_DataMysteryGemEvent.root.data.talk_text;
		teffect.SetMessage(text);


		//------------------------------- ボタン
		UILabel btnlabel1 = _button_ok.transform.Find ("Label").gameObject.GetComponent<UILabel>();
		btnlabel1.text = vhs_DataMysteryGemEvent.root.data.player_ok_text;

		UILabel btnlabel2 = _button_cancel.transform.Find ("Label").gameObject.GetComponent<UILabel>();
		btnlabel2.text = vhs_DataMysteryGemEvent.root.data.player_ng_text;


		//------------------------------- ミニキャラ
		SetMiniCharacter(vhs_DataMysteryGemEvent.root.data.minichara_id);



		//------------------------------- 初期化
		_button_ok.SetActive(false);
		_button_cancel.SetActive(false);



		vhs_Controller.root.soundController.PlayVoice(vhs_DataMysteryGemEvent.root.data.talk_voice);


		MoveWindow(false);
	}

	/// <summary>
	/// Called by the typewriter when the question text is fully shown. The result string is not
	/// used.
	/// </summary>
	public void OnViewText(string result)
	{
		_button_ok.SetActive(true);
		_button_cancel.SetActive(true);

	}



	public void CloseFukidashi(bool ok, staticdata.item item_data=null)
	{
		// Runs only while both buttons are visible. The first answer hides one button at once, so
		// a second call returns early.
		if(_button_cancel.activeSelf==false || _button_ok.activeSelf==false)
		{
			return;
		}

		// Saved for the end of the MoveWindow tween that follows OnViewTextMusumeReturn.
		_musume_fukidashi_item = item_data;

		//------------------------------- テキスト
		GameObject label = _panel_fukidashi.transform.Find ("Label").gameObject;
		vhs_TypewriterEffect teffect = label.AddComponent<vhs_TypewriterEffect>();
		// 文字が出きったらコールバックする関数を登録しておく
		teffect.SetListener( OnViewTextMusumeReturn );



		string text = string.Empty;

		if (ok)
		{
			vhs_Controller.root.soundController.PlayVoice( vhs_DataMysteryGemEvent.root.data.musume_ok_voice );

			text = vhs_DataMysteryGemEvent.root.data.musume_ok_text;


			// The unchosen button hides at once. The chosen one stays for 0.3 seconds, timed by
			// the label's alpha tween, and then hides.
			_button_cancel.SetActive(false);
			TweenAlpha talpha = TweenAlpha.Begin(label, 0.3f, 1.0f);
			talpha.onFinished = delegate
			{
				_button_ok.SetActive(false);
			};
		}
		else
		{
			vhs_Controller.root.soundController.PlayVoice( vhs_DataMysteryGemEvent.root.data.musume_ng_voice );

			text = vhs_DataMysteryGemEvent.root.data.musume_ng_text;

			
			_button_ok.SetActive(false);
			TweenAlpha talpha = TweenAlpha.Begin(label, 0.3f, 1.0f);
			talpha.onFinished = delegate
			{
				_button_cancel.SetActive(false);
			};
		}
		teffect.SetMessage(text);
	}

	/// <summary>
	/// Runs when the answer text is fully shown. It restarts the cursor blink and then uses a
	/// one-second alpha tween to full alpha as a delay. After that, it restores the item bar,
	/// clears fukidashi_flag and calls MoveWindow, which reports the saved item.
	/// </summary>
	public void OnViewTextMusumeReturn(string result)
	{
		_counter = 0;
		_cursor.SetActive(true);


		TweenAlpha talpha = TweenAlpha.Begin(_panel_fukidashi, 1.0f, 1.0f);
		talpha.onFinished = delegate
		{
			_screenItemList.SetActive(true);
			fukidashi_flag = false;
			MoveWindow(false);
		};
	}

	/// <summary>
	/// One counter per gem kind, filled by InitializeGemCount.
	/// </summary>
	vhs_Number[] gem_num_list;

	private void InitializeGemCount()
	{
		//------------------------------- 画面内の宝石数のマネージャを生成
		gem_num_list = new vhs_Number[_PARAM_MAX];

		for(int i=0; i<_PARAM_MAX; i++)
		{
			GameObject obj = transform.Find("Camera/Anchor"+"/Panel_GemCount/GemCount_"+i.ToString()).gameObject;

			// Sets sprite names gem_001 to gem_005 for i from 0 to 4.
			obj.transform.Find ("Sprite_Gem").GetComponent<UISprite>().spriteName = "gem_00" + (i+1).ToString();

			gem_num_list[i] = obj.transform.Find ("Numbers").GetComponent<vhs_Number>();

			gem_num_list[i].UpdateNumber("0", vhs_Number.NumberColor.BASECOLOR);
		}
	}

	/// <summary>
	/// param must have at least five entries. Entry i goes to counter i.
	/// </summary>
	public void UpdateGemCount(int[] param)
	{
		for (int i=0; i < _PARAM_MAX; i++) {

			gem_num_list[i].UpdateNumber (param[i].ToString (), vhs_Number.NumberColor.BASECOLOR);
		}
	}

	/// <summary>
	/// Replays use_item_index_list: each slot index adds its item ID to use_item_list and resets
	/// that icon's select number. Each index must be from 0 to 3 and point to a non-null item.
	/// </summary>
	public void UpdateUsedItemList() {

		List<int> idlist = vhs_DataTraining.root.use_item_index_list;
		for( int i=0; i<idlist.Count; i++ )
		{
			int index = idlist[ i ];
			vhs_DataTraining.root.use_item_list.Add( _item_data_list[ index ].ID );
			_item_list[index].SetSelectNumber(0);
		}

	}


	//------------------------------------------------------------

	public GameObject _debugShuffleButton;


	private GameObject _cursor;
	private GameObject[] _pcursor;
	private int _counter;

	private System.Action<staticdata.item> _finish_move_listener;

	private vhs_IconImage _use_item;

	private staticdata.item _use_data;

	private int _use_item_index;

	/// <summary>
	/// The cursor blinks by frame count: at 0 both pieces are hidden, at 30 the first is shown, and
	/// at 60 both are shown. The counter wraps when it reaches 91, so one cycle is 91 frames. A
	/// hidden cursor resets the counter.
	/// </summary>
	void Update()
	{
		//------------------------------------ まだ初期化前だったら何もしない
		if(_pcursor==null)
		{
			return;
		}

		//------------------------------------ カーソル処理
		if(_cursor.activeInHierarchy == false)
		{
			_counter = 0;
			return;
		}

		if (_counter == _CURSOR_STEP_0)
		{
			_pcursor[0].SetActive(false);
			_pcursor[1].SetActive(false);
		}
		else if (_counter == _CURSOR_STEP_1)
		{
			_pcursor[0].SetActive(true);
			_pcursor[1].SetActive(false);
		}
		else if (_counter == _CURSOR_STEP_2)
		{
			_pcursor[0].SetActive(true);
			_pcursor[1].SetActive(true);
		}

		_counter++;

		if (_counter > _CURSOR_STEP_3)
		{
			_counter = 0;
		}
	}





}
