/*
 * Manages stacked modal dialogs. SetDialog queues a request, and OpenDialog takes one request at a
 * time: it looks up the prefab and background alpha in a table, loads the prefab from Resources,
 * instantiates it under the id's name and passes the listener to its vhs_DialogBase through
 * CreateScreen. The public callbacks OnCreateScreen, OnOpenScreen and OnCloseScreen show the
 * panel, move on to the next queued request and destroy a closed dialog. Open dialogs are kept in
 * a fixed five-slot array, and each slot index sets the dialog's z-depth; the shared background
 * sits just behind the topmost dialog. The mask screen stays on while an open or a close is in
 * progress, and the dialog camera and map are restored when the last dialog closes.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class vhs_DialogController : MonoBehaviour
{
	/// <summary>
	/// The enum names double as GameObject names through id.ToString(). GameObject.Find and the
	/// string switch cases in OnCreateScreen and ReleaseDialog depend on them, so renaming an entry
	/// changes those lookups.
	/// </summary>
	public enum DIALOG_ID
    {
		DIALOG_COMMON,                //共通的なダイアログの方
		DIALOG_COMMON_STICK_LAW,      //式法検査用
		DIALOG_EVENT_PLAYER,          //イベント用再生機
		DIALOG_TRAINING_RESULT,       //母屋で今日の振り返り
		DIALOG_ARBEIT_DETAIL,         //母屋で部屋に招くの説明
		DIALOG_ARBEIT_RESULT,         //母屋で遊んだ結果
		DIALOG_RECREATION_DETAIL,     //中庭で遊ぶの説明
		DIALOG_RECREATION_RESULT,     //中庭で遊んだ結果
		DIALOG_ITEM_DETAIL,           //アイテムの詳細
		DIALOG_SOUND_MENU,            //環境音メニュー
        DIALOG_SORT,                  //並び替え
		DIALOG_USERPOLICY,            //利用規約
		DIALOG_JOB_DETAIL,            //アルバイトの詳細
		DIALOG_INFOMATION,            //お知らせ
		DIALOG_SEARCH_DETAIL,         //求人
		DIALOG_SEARCH_RESULT,   	  //求人検索結果
		DIALOG_JOBCOLLECTION_DETAIL,  //求人コレクション詳細
		DIALOG_EQUIP_DETAIL,          //装備詳細
		DIALOG_EQUIP_UP,              //装備強化
		DIALOG_FRIEND_DETAIL,    //フレンド詳細
		DIALOG_CHANGE_EQUIP,    //武器・防具変更
		DIALOG_CLASS_DETAIL,    //クラス詳細
		DIALOG_ADVENTURE,       //エリア確認
		DIALOG_ADVENTURE_SELECT,     //探索の説明
    	DIALOG_ADVENTURE_RESULT,     //探索の結果
		DIALOG_BATTLE_PREPARE,  //バトル前編成
		DIALOG_BATTLE_RESULT,   //バトル結果
		DIALOG_BATTLE_OFFICIAL_SCORE_RESULT,   //公式大会バトル結果
		DIALOG_BATTLE_OFFICIAL_RESULT,   //公式大会バトル結果
		DIALOG_FESTIVAL_RESULT,   //祭り用バトル結果
		DIALOG_MISSION_DETAIL,    //依頼の詳細
		DIALOG_EVENT_DAILY,       //日付イベント
		DIALOG_GACHA_CHECK,       //ガチャを確認
		DIALOG_GACHA_RESULT,       //ガチャ結果
		DIALOG_GACHA_EVENT,       //日付追加ガチャ
		DIALOG_GACHA_OMAKE,       //オマケ
		DIALOG_MERGE_JOB_RESULT,         //御霊成長の説明
		DIALOG_MERGE_EQUIP_RESULT,       //エクセリオン成長の説明
		DIALOG_OPTION,       			//設定ダイアログ
		DIALOG_OPTION_PUSH,       		//通知設定ダイアログ
		DIALOG_CODE_INPUT, 				//照合コード発行
		DIALOG_CODE_INVITE, 			//招待コード発行
		DIALOG_HELP, 					//ヘルプ
		DIALOG_SELL, 					//売却ダイアログ
		DIALOG_SELL_FINISH, 			//売却完了ダイアログ
		DIALOG_SNS_FEED, 				//Mobage投稿
		DIALOG_GACHA_COMPARATIVELY, 	//ガチャ履歴
		DIALOG_WEB_VIEW, 				//汎用WEBView
		DIALOG_WEB_VIEW_MAINETENANCE_INFO,	//WEBView-メンテナンスお知らせ
		DIALOG_JOB_ENDING_IMAGE,		//アルバイトエンディング画像
		DIALOG_AP_SHORTAGE,				//AP不足ダイアログ
		DIALOG_ITEM_USE,				//回復アイテム使用ダイアログ
		DIALOG_SHOP,					//母屋購入ダイアログ
		DIALOG_MAINTENANCE,				//メンテナンス画面
		DIALOG_NULL, //NULL時
		DEBUG_LIST, //debug用

    };

	/// <summary>
	/// One row of the lookup table: the prefab path under Prefabs/Dialog, the alpha applied to the
	/// background panel, and whether opening this dialog stops the map.
	/// </summary>
	private class DialogParam
    {
		public DIALOG_ID _id;
		public string _prefab;
		public float _bg;
		public bool _stopmap;

		public DialogParam(DIALOG_ID id, string prefabname, float bg, bool stopmap = false)
		{
			this._id = id;
			this._prefab = prefabname;
			this._bg = bg;
			this._stopmap = stopmap;

		}
    };

	/// <summary>
	/// Length of _dialogActive, which limits how many dialogs can be stacked at once.
	/// </summary>
	private const int MAX_DIALOG_NUM = 5;
	
	private const float BASE_W = 640.0f;
    private const float BASE_H = 960.0f;
    private const float CLIP_W = 542.0f;
    private const float CLIP_H = 251.0f;
	private const float OFFSET_Y = 0.0f;
	
	/// <summary>
	/// Alpha values passed to SetAlphaRecursive on the background panel. BG_FALSE is also reused as
	/// a BGM volume in OnCreateScreen.
	/// </summary>
	private const float BG_FALSE = 0.1f;
	private const float BG_TRUE = 0.6f;
	private const float BG_BLACK = 0.9f;
	/// <summary>
	/// Durations for the background TweenAlpha fades and the BGM volume change.
	/// </summary>
	private const float OPEN_MASK_FRAME = 0.2f;
	private const float CLOSE_MASK_FRAME = 0.2f;
	private const float STOP_TIME = 0.01f;
	
	private const float DEFAULT_TIME = 1.0f;
	
	public GameObject _dialogCamera;
    public GameObject _dialogBg;  
    public GameObject _maskScreen;  
	/// <summary>
	/// Built in Start and searched linearly by GetParam, so its entries need not follow the enum
	/// order.
	/// </summary>
	private DialogParam[] _dialogParam = null;
	/// <summary>
	/// Non-generic queue of boxed Queparam values. It holds requests that wait while another dialog
	/// is still opening.
	/// </summary>
	private Queue _dialogQue;
	
	/// <summary>
	/// Set when OpenDialog dequeues a request and cleared in OnOpenScreen. This allows only one
	/// dialog to be in its opening phase at a time.
	/// </summary>
	private bool isOpen;
	/// <summary>
	/// Makes OpenMask start the fade-in only while the background is hidden; OnCloseMask clears it.
	/// </summary>
	private bool isViewMask;
	
	/// <summary>
	/// ReleaseActive keeps this array packed from index 0, so the highest occupied slot holds the
	/// topmost dialog.
	/// </summary>
	private GameObject[] _dialogActive = null;
	
	private GameObject _dialogCurrent;
	private GameObject _screenController;
	private static Dictionary<string, int> pb = null;
	private static Dictionary<string, int> pc = null;

	private struct Queparam
	{
		public DIALOG_ID dialogid;
		public object[] param;
		public Action<string> listener;
	}
	
	//-------------------------------------------------
	void Start()
	{
		// Camera, background and mask all start hidden, and OpenDialog turns them on when needed.
		if (null != _dialogCamera)
			_dialogCamera.SetActive(true);
		_dialogCamera.SetActive(false);
		_dialogBg.SetActive(false);
		_maskScreen.SetActive(false);
		
		// DIALOG_NULL has no row, so GetParam returns null for it. Several ids share
		// Dialog_WebViewCommon, but each instance can still be told apart because it is named
		// after its id.
		_dialogParam = new DialogParam[]{
			new DialogParam(DIALOG_ID.DIALOG_COMMON, "Dialog_Common", BG_TRUE, false),
			new DialogParam(DIALOG_ID.DIALOG_COMMON_STICK_LAW, "Dialog_CommonStickLaw", BG_TRUE, false),
			new DialogParam(DIALOG_ID.DIALOG_EVENT_PLAYER, "Dialog_EventPlayer", BG_TRUE, false),
			new DialogParam(DIALOG_ID.DIALOG_TRAINING_RESULT, "Dialog_TrainingResult", BG_TRUE, false),
			new DialogParam(DIALOG_ID.DIALOG_ARBEIT_DETAIL, "Dialog_ArbeitDetail", BG_BLACK, false),
			new DialogParam(DIALOG_ID.DIALOG_ARBEIT_RESULT, "Dialog_ArbeitResult", BG_FALSE, false),
			new DialogParam(DIALOG_ID.DIALOG_RECREATION_DETAIL, "Dialog_RecreationDetail", BG_BLACK, false),
			new DialogParam(DIALOG_ID.DIALOG_RECREATION_RESULT, "Dialog_RecreationResult", BG_FALSE, false),
			new DialogParam(DIALOG_ID.DIALOG_ITEM_DETAIL, "Dialog_ItemDetail", BG_TRUE, false),
			new DialogParam(DIALOG_ID.DIALOG_SOUND_MENU, "Dialog_SoundMenu", BG_TRUE, false),
			new DialogParam(DIALOG_ID.DIALOG_SORT, "Dialog_Sort", BG_TRUE, false),
			new DialogParam(DIALOG_ID.DIALOG_USERPOLICY, "Dialog_WebViewCommon", BG_TRUE, false),
			new DialogParam(DIALOG_ID.DIALOG_JOB_DETAIL, "Dialog_JobDetail", BG_FALSE, false),
			new DialogParam(DIALOG_ID.DIALOG_INFOMATION, "Dialog_WebViewCommon", BG_TRUE, true),
			new DialogParam(DIALOG_ID.DIALOG_SEARCH_DETAIL, "Dialog_SearchDetail", BG_TRUE, false),
			new DialogParam(DIALOG_ID.DIALOG_SEARCH_RESULT, "Dialog_SearchResult", BG_TRUE, false),
			new DialogParam(DIALOG_ID.DIALOG_JOBCOLLECTION_DETAIL, "Dialog_JobCollection_Detail", BG_TRUE, false),
			new DialogParam(DIALOG_ID.DIALOG_EQUIP_DETAIL, "Dialog_EquipDetail", BG_TRUE, false),
			new DialogParam(DIALOG_ID.DIALOG_EQUIP_UP, "Dialog_EquipUP", BG_TRUE, false),
			new DialogParam(DIALOG_ID.DIALOG_FRIEND_DETAIL, "Dialog_FriendDetail", BG_TRUE, false),
			new DialogParam(DIALOG_ID.DIALOG_CHANGE_EQUIP, "Dialog_ChangeEquip", BG_TRUE, false),
			new DialogParam(DIALOG_ID.DIALOG_CLASS_DETAIL, "Dialog_ClassDetail", BG_TRUE, false),
			new DialogParam(DIALOG_ID.DIALOG_ADVENTURE, "Dialog_Adventure", BG_TRUE, true),
			new DialogParam(DIALOG_ID.DIALOG_ADVENTURE_SELECT, "Dialog_AdventureSelect", BG_TRUE, false),
			new DialogParam(DIALOG_ID.DIALOG_ADVENTURE_RESULT, "Dialog_AdventureResult", BG_TRUE, false),
			new DialogParam(DIALOG_ID.DIALOG_BATTLE_PREPARE, "Dialog_BattlePrepare", BG_TRUE, false),
			new DialogParam(DIALOG_ID.DIALOG_BATTLE_RESULT, "Dialog_BattleResult", BG_TRUE, false),
			new DialogParam(DIALOG_ID.DIALOG_BATTLE_OFFICIAL_SCORE_RESULT, "Dialog_BattleOfficialScoreResult", BG_TRUE, false),
			new DialogParam(DIALOG_ID.DIALOG_BATTLE_OFFICIAL_RESULT, "Dialog_BattleOfficialResult", BG_TRUE, false),
			new DialogParam(DIALOG_ID.DIALOG_FESTIVAL_RESULT, "Dialog_FestivalResult", BG_TRUE, false),
			new DialogParam(DIALOG_ID.DIALOG_MISSION_DETAIL, "Dialog_MissionDetail", BG_TRUE, false),
			new DialogParam(DIALOG_ID.DIALOG_EVENT_DAILY, "Dialog_EventDaily", BG_FALSE, false),
			new DialogParam(DIALOG_ID.DIALOG_GACHA_CHECK, "Dialog_GachaCheck", BG_TRUE, false),
			new DialogParam(DIALOG_ID.DIALOG_GACHA_RESULT, "Dialog_GachaResult", BG_TRUE, false),
			new DialogParam(DIALOG_ID.DIALOG_GACHA_EVENT, "Dialog_GachaEvent", BG_TRUE, false),
			new DialogParam(DIALOG_ID.DIALOG_GACHA_OMAKE, "Dialog_GachaOmake", BG_TRUE, false),
			new DialogParam(DIALOG_ID.DIALOG_MERGE_JOB_RESULT, "Dialog_MergeJobResult", BG_FALSE, false),
			new DialogParam(DIALOG_ID.DIALOG_MERGE_EQUIP_RESULT, "Dialog_MergeEquipResult", BG_FALSE, false),
			new DialogParam(DIALOG_ID.DIALOG_OPTION, "Dialog_Option", BG_TRUE, false),
			new DialogParam(DIALOG_ID.DIALOG_OPTION_PUSH, "Dialog_Option_Push", BG_TRUE, false),
			new DialogParam(DIALOG_ID.DIALOG_CODE_INPUT, "Dialog_Input_Code", BG_TRUE, false),
			new DialogParam(DIALOG_ID.DIALOG_CODE_INVITE, "Dialog_Invite_Code", BG_TRUE, false),
			new DialogParam(DIALOG_ID.DIALOG_HELP, "Dialog_Help", BG_TRUE, false),
			new DialogParam(DIALOG_ID.DIALOG_SELL, "Dialog_Sell", BG_TRUE, false),
			new DialogParam(DIALOG_ID.DIALOG_SELL_FINISH, "Dialog_Sell_Finish", BG_TRUE, false),
			new DialogParam(DIALOG_ID.DIALOG_SNS_FEED, "Dialog_SnsFeed", BG_TRUE, false),
			new DialogParam(DIALOG_ID.DIALOG_GACHA_COMPARATIVELY, "Dialog_WebViewGachaComparatively", BG_TRUE, false),
			new DialogParam(DIALOG_ID.DIALOG_WEB_VIEW, "Dialog_WebViewCommon", BG_TRUE, false),
			new DialogParam(DIALOG_ID.DIALOG_WEB_VIEW_MAINETENANCE_INFO, "Dialog_WebViewMaintenanceInfo", BG_TRUE, false),
			new DialogParam(DIALOG_ID.DIALOG_JOB_ENDING_IMAGE, "Dialog_JobEnding", BG_FALSE, false),
			new DialogParam(DIALOG_ID.DIALOG_AP_SHORTAGE, "Dialog_ApShortage", BG_TRUE, false),
			new DialogParam(DIALOG_ID.DIALOG_ITEM_USE, "Dialog_ItemUse", BG_TRUE, false),
			new DialogParam(DIALOG_ID.DIALOG_SHOP, "Dialog_Shop", BG_TRUE, false),
			new DialogParam(DIALOG_ID.DIALOG_MAINTENANCE, "Dialog_Maintenance", BG_TRUE, false),
			new DialogParam(DIALOG_ID.DEBUG_LIST, "Debug_DialogList", BG_TRUE, false)
		};
		
		_dialogQue = new Queue();
		
		_dialogActive = new GameObject[MAX_DIALOG_NUM];
		
		isOpen = false;
		isViewMask = false;
	}
	
	//Param取得
	private DialogParam GetParam( DIALOG_ID dialogid )
	{
		// Null rows are skipped and the first row with a matching id is returned.
		for (int i = 0; i < _dialogParam.Length; i++)
		{
			if ( null != _dialogParam[i] )
			{
				if (_dialogParam[i]._id == dialogid) 
				{
					return _dialogParam[i];
				}
			}
		}
		
		return null;
	}
	
  
    /// <summary>
    /// Queues the request and then tries to open it. If another dialog is still opening, the
    /// request waits until OnOpenScreen drains the queue.
    /// </summary>
    public void SetDialog(DIALOG_ID dialogId, Action<string> listener = null)
	{
		Queparam qparam = new Queparam();
		qparam.dialogid = dialogId;
		qparam.listener = listener;
		_dialogQue.Enqueue( qparam );
		OpenDialog();
	}
	
	private void OpenDialog()
	{
		if( _dialogQue.Count <= 0 )
			return ;
		
		if( isOpen == true )
			return ;
		
		// The mask screen is turned on here, so CheckDialogMask reports busy until OnOpenScreen
		// finds the queue empty.
		isOpen = true;
		_dialogCamera.SetActive(true);
		_maskScreen.SetActive(true);
		
		Queparam param = (Queparam)_dialogQue.Dequeue();
		DIALOG_ID id = param.dialogid;
		GameObject go = null;
		
		DialogParam dialogparam = GetParam(id);
		
		if (dialogparam == null)
		{
			Debug.Log ("vhs_DialogController.GetParam( DIALOG_ID ID[ " + id + " ] = NULL )");
			return;
		}
		
		// The leading slash makes Find match only root objects. An existing instance with the same
		// id is removed from the slots and destroyed, so the new one replaces it instead of
		// stacking.
		GameObject temp =  GameObject.Find( "/" + id.ToString() );
	
		if (temp != null)
		{
			ReleaseActive(temp);
			GameObject.Destroy(temp);
		}
		
		
		// If Resources.Load finds nothing, the whole block below is skipped and no dialog is
		// created.
		string f = "Prefabs/Dialog/" + dialogparam._prefab;
		GameObject tempobj = Resources.Load(f, typeof(GameObject)) as GameObject;
		
		if (tempobj != null) 
		{
			go = Instantiate(tempobj) as GameObject;
			if( go == null )
			{
				Debug.Log( "vhs_DialogController.OpenDialog( DialogParam == null )" );
				return ;
			}
			go.SetActive(true);
			// Naming the instance after the id is what lets ReleaseDialog find it and lets
			// OnCreateScreen switch on go.name.
			go.name = id.ToString();
			
			if(dialogparam._stopmap)
			{
				vhs_Controller.root.mapController.StopMap();
			}

			//セットされているDialogBaseスクリプトをとる
			vhs_DialogBase dbscript =  go.GetComponent<vhs_DialogBase>();
			
			if( dbscript == null )
			{
				Debug.Log( "vhs_DialogController.OpenDialog( dbscript == null )" );
				return;
			}
			
			// Because the slots are packed, the first empty slot equals the number of open
			// dialogs.
			int active = GetIndex();

			//z座標を調整
			float depth = (float)( -1 - active * 1 );
			// Example: slot 0 gives z -1 and the background -0.5; slot 1 gives z -2 and the
			// background -1.5. The background therefore sits between the new top dialog and the
			// ones beneath it.
			go.transform.localPosition = new Vector3(0,0,depth);
			
			float bgdepth = (float)( -0.5f - active * 1 );
			_dialogBg.transform.localPosition = new Vector3(0,0,bgdepth);
			//Layerを合わせる
			NGUITools.SetLayer( _dialogBg, go.layer );
			
			UIPanel _panel= _dialogBg.transform.Find("Anchor/Panel_DialogBG").GetComponent<UIPanel>();
			// The row's alpha darkens the background, so BG_BLACK at 0.9 covers more than BG_TRUE
			// at 0.6.
			_panel.SetAlphaRecursive(dialogparam._bg, true );
			
			// The slot is recorded before CreateScreen, so GetCurrentDialog sees the dialog at
			// once.
			_dialogActive[active] = go;
			
			//アクティブフラグはオフに
			//表示アニメーションはCreateScreenで読んでもらう。
			dbscript.SetActivePanel(false);
			dbscript.GetComponent<vhs_DialogBase>().CreateScreen(param.listener);
		}
	}
	
	//ダイアログの実処理開始。
	public void OnCreateScreen(GameObject go)
	{
		// Shows the panel, starts the open animation and fades the background in; OpenMask does
		// nothing if the background is already visible.
		go.GetComponent<vhs_DialogBase>().SetActivePanel(true);
		go.GetComponent<vhs_DialogBase>().OpenScreen();
		OpenMask();
		
		switch( go.name)
		{
		case "DIALOG_SELL":
			vhs_Controller.root.soundController.PlaySE( (int)vhs_SoundController.SEPlayId.DIALOGOPEN, false, 1.0f );
			break;
		case "DIALOG_ADVENTURE":
			// Lowers the BGM to BG_FALSE over OPEN_MASK_FRAME; ReleaseDialog raises it to 0.5 when
			// this dialog closes.
			vhs_Controller.root.soundController.UpdateBgmVolume(BG_FALSE, OPEN_MASK_FRAME );
			vhs_Controller.root.soundController.PlaySE( (int)vhs_SoundController.SEPlayId.DIALOGOPEN, false, 1.0f );
			break;
		case "DIALOG_USERPOLICY":
		case "DIALOG_INFOMATION":
		case "DIALOG_WEB_VIEW":
		case "DIALOG_WEB_VIEW_MAINETENANCE_INFO":
			//ウェブビューを表示状態にする
			vhs_Controller.root.goScreenCover.SetActive( false );
			break;
		}
		
	}
	
	//ダイアログの表示開始が終わった時に呼ぶ
	public void OnOpenScreen(GameObject go)
	{
		// isOpen must be cleared first, because OpenDialog returns early while it is true. The
		// mask stays on as long as queued requests keep opening.
		isOpen = false;
		if( _dialogQue.Count > 0 )
		{
			OpenDialog();
		}
		else
		{
			//表示イベントがない場合、表示用ダイアログを消す
			_maskScreen.SetActive(false);
		}
	}
	
    /// <summary>
    /// Does nothing when no root object carries the id's name. Otherwise the mask stays on until
    /// OnCloseScreen turns it off.
    /// </summary>
    public void ReleaseDialog(DIALOG_ID dialogId)
    {
		GameObject temp =  GameObject.Find( "/" + dialogId.ToString() );
		
		if( temp == null )
		{
			return;
		}
		_maskScreen.SetActive(true);
		switch( dialogId.ToString())
		{
		case "DIALOG_ADVENTURE":
			// Reverses the BGM change made in OnCreateScreen for this dialog.
			vhs_Controller.root.soundController.UpdateBgmVolume(0.5f, OPEN_MASK_FRAME );
			vhs_Controller.root.soundController.PlaySE( (int)vhs_SoundController.SEPlayId.DIALOGOPEN, false, 1.0f );
			break;
		case "DIALOG_USERPOLICY":
		case "DIALOG_INFOMATION":
		case "DIALOG_WEB_VIEW":
		case "DIALOG_WEB_VIEW_MAINETENANCE_INFO":
			//ウェブビューを非表示状態にする
			vhs_Controller.root.goScreenCover.SetActive( true );
			break;
		}
		temp.GetComponent<vhs_DialogBase>().CloseScreen();
    }
	
	/// <summary>
	/// The slots are repacked before Destroy, and GetCurrentDialog reads the slots rather than the
	/// scene. When no dialog remains, the camera goes off, the map restarts and Time.timeScale
	/// returns to 1.
	/// </summary>
	public void OnCloseScreen(GameObject go)
	{
		ReleaseActive(go);
			
		GameObject.Destroy(go);
		
		_maskScreen.SetActive(false);
		//削除
		if(null == GetCurrentDialog() )
		{
			_dialogCamera.SetActive(false);
			vhs_Controller.root.mapController.StartMap();
			
			Time.timeScale = 1.0f;
		}
	}

	/// <summary>
	/// Returns -1 when all five slots are occupied.
	/// </summary>
	private int GetIndex()
	{
        for (int i = 0; i < MAX_DIALOG_NUM; i++)
		{
			if (_dialogActive[i] == null)
			{
				return i;
			}
        }
		return -1;
	}
	
	//リリースダイアログ
	private void ReleaseActive(GameObject go)
	{
		//エラーフラグ再チェック
		bool errorflg = go.GetComponent<vhs_DialogBase>().CheckErrorDialog();

		for (int i = 0; i < MAX_DIALOG_NUM; i++)
		{
			if ( _dialogActive[i] == go)
			{
				_dialogActive[i] = null;
			}
		}

		// Example: with slots [A,B,C] and B released, the slots become [A,null,C] and are then
		// repacked to [A,C], so C moves from slot 2 to slot 1.
		GameObject[] tempActive = new GameObject[MAX_DIALOG_NUM];
		int C = 0;
		//繰り上げリスト作り
		for (int i = 0; i < MAX_DIALOG_NUM; i++)
		{
			if (_dialogActive[i] != null)
			{
				tempActive[C] = _dialogActive[i];
				_dialogActive[i] = null;
				C++;
			}
		}
		
		_dialogActive = tempActive;
		
		//残りの管理をC-1し当てはめる
		int activeNum = -1;
		// Reapplies the same z formula OpenDialog uses, so C in the example moves from -3 to -2.
		// activeNum ends at the last occupied slot, which is the topmost dialog.
		for (int i = 0; i < MAX_DIALOG_NUM; i++)
		{
			if( _dialogActive[i] != null )
			{
				float depth = (float)(-i -1);
				
				_dialogActive[i].transform.localPosition = new Vector3(0,0,depth);
				activeNum = i;
			}
		}
		
		if( activeNum != -1 )
		{
			// The background moves behind the new top dialog and takes its layer, and that dialog
			// is told to refresh through UpdateScreen.
			float bgdepth = (float)(-0.5f - ( activeNum  ) );
			_dialogBg.transform.localPosition = new Vector3(0,0,bgdepth);
			NGUITools.SetLayer( _dialogBg, _dialogActive[activeNum].layer );
			_dialogActive[activeNum].GetComponent<vhs_DialogBase>().UpdateScreen();
			if( errorflg )
			{
				// For an error dialog, the tutorial is refreshed with SCREEN_NULL and the name of
				// the dialog now on top.
				vhs_Controller.root.tutorialController.UpdateScreen(vhs_ScreenController.SCREEN_ID.SCREEN_NULL, _dialogActive[activeNum].name);
			}
		}
		else
		{
			//残りが0だったら削除
			OnCloseMask();
			// With no dialogs left, the background is hidden at once without a fade, isViewMask is
			// reset so the next OpenMask fades again, and the tutorial receives the current screen
			// with an empty name.
			if( errorflg )
			{
				vhs_Controller.root.tutorialController.UpdateScreen(vhs_Controller.root.screenController.GetCurrentScreen(), string.Empty);
			}
		}
	}
	
	public GameObject GetCurrentDialog()
	{
		// Scans from the highest slot down, so it returns the topmost dialog.
		for (int i = MAX_DIALOG_NUM-1; i >= 0; i--)
		{
			if (_dialogActive[i] != null)
			{
				return _dialogActive[i];
			}
        }
		
		return null;
	}
	
	private void OpenMask()
	{
		if( isViewMask == true )
			return ;
		
		isViewMask = true;
		
		//初期化
		TweenAlpha.Begin( _dialogBg, 0f, 0);
		TweenAlpha.Begin( _dialogBg, OPEN_MASK_FRAME, 1.0f );
		_dialogBg.SetActive(true);
	}
	
	private void CloseMask()
	{
		// Mirrors OpenMask: alpha snaps to 1 and fades to 0, and the finish callback hides the
		// background.
		TweenAlpha.Begin( _dialogBg, 0f, 1.0f);
		TweenAlpha tweenObj = TweenAlpha.Begin( _dialogBg, CLOSE_MASK_FRAME, 0 );
		
		tweenObj.onFinished = delegate(UITweener t) { OnCloseMask(); };
	}
	
	private void OnCloseMask()
	{
		_dialogBg.SetActive(false);
		isViewMask = false;
	}
	
	public void DeleteBg()
	{
		// Sets the same alpha as BG_FALSE, leaving the background object active.
		UIPanel _panel= _dialogBg.transform.Find("Anchor/Panel_DialogBG").GetComponent<UIPanel>();
		_panel.SetAlphaRecursive(0.1f, true );		
	}
	
	/// <summary>
    /// ダイアログ表示中か、トランザクションイベントの起動中かの確認
    /// </summary>
    /// <returns></returns>
    public bool CheckDialogMask()
    {
        // The mask is active from OpenDialog until OnOpenScreen finds the queue empty, and from
        // ReleaseDialog until OnCloseScreen.
        if (_maskScreen.activeInHierarchy)
        {
            return true;
        }
        return false;
    }
}
