/*
 * Shows the job-change tree for one character and lets the player cycle through the usable
 * characters or open a job's detail screen. CreateScreen calls Initialize directly when coming
 * back from this screen or the detail screen; otherwise it first fetches job data and then the
 * selectable-character list from the server. Initialize builds the usable-character list, collects
 * the jobs whose character_id matches the static _charaID, creates the tree map once and hides its
 * mask. ButtonClicked depends on _data, _chara and _goMapMask, so Initialize must have run before
 * any click. OnCloseScreen destroys the map unless the next screen is the detail screen.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class vhs_ScreenJobTree : vhs_ScreenBase {
	//====================================================================
	//	定数
	//--------------------------------------------------------------------
	private const string	_BUTTON_LABEL = "Button_JobTree_";		// ボタンGameObject接头语
	/// <summary>
	/// The map clone is renamed to this so that the absolute paths "/Map_JobTree/..." used in this
	/// class can find it.
	/// </summary>
	private const string	_MAP_LABEL    = "Map_JobTree";			  // キャラ別転職先ツリーGameObject名称
  private const int		_CHARA_NUM    = 4;        			    // 看板娘の人数
	//====================================================================
	//	変数
 	//--------------------------------------------------------------------
	private GameObject	_parent;										// ボタン配置・親オブジェクト
	private GameObject	_panelMenu;	 									// パネルメニューオブジェクト
	private GameObject[]	_buttonJob; 								// ボタン配列
	private GameObject	_goMap;											// キャラ別転職先ツリー
	private GameObject  _goMapMask;                     // 娘通常時マスク
	/// <summary>
	/// Static, so the selected character is kept when the screen is rebuilt through SetScreen and
	/// can be set from outside through SetCharaID.
	/// </summary>
	public  static int	_charaID;										// 現在キャラID
	private staticdata.job[]	_sd_job;							// 看板娘別転職先データ配列
	private List<staticdata.job>	_data;						    // 選択された看板娘の転職先データ配列
	public GameObject 	_prefabMap;									// 転職先ツリープレハブ
	private List<staticdata.character> _chara;						// 看板娘繰り返しデータ
	/// <summary>
	/// Position of _charaID within _chara, set in Initialize and advanced by the change button.
	/// </summary>
	private int _view_chara_index;									// 看板娘表示繰り返し番号

	//--------------------------------------------------------------------
	// 画面生成
	public override void CreateScreen() {
		// Coming back from the tree or its detail screen skips the server round trip and rebuilds
		// from the data already held.
		if(vhs_Controller.root.screenController.GetLastScreen() == vhs_ScreenController.SCREEN_ID.SCREEN_JOBTREE
		|| vhs_Controller.root.screenController.GetLastScreen() == vhs_ScreenController.SCREEN_ID.SCREEN_JOBTREE_DETAIL)
		{
			//--転職情報リセット
			Initialize();
		}
		else
		{
			// サーバー通信：転職情報取得
			vhs_Controller.root.networkController.GetJobDiag( OnNetworkResult );
		}
	}

	//--------------------------------------------------------------------
	// ボタン押下
	public void ButtonClicked( string btnname ) {
		switch( btnname ) {
		case "Button_Back":
			vhs_Controller.root.mainStatus.ReleaseMainMenuDisabled();
			vhs_Controller.root.screenController.SetScreen(vhs_DataCharacter.root._jobtreeBack);
			break;
		case "Button_Change":
			// 転職先ツリーは破棄
			_goMap = transform.Find ("/Map_JobTree").gameObject;
			GameObject.Destroy(_goMap);
			// 変更時のみボタン表示 => SetScreenでのフローに戻して再接続・リセット
			_view_chara_index++;
			if(_view_chara_index >= _chara.Count)
			{
				_view_chara_index = 0;
			}
			_charaID = _chara[ _view_chara_index ].ID;
			// The last screen is now the job tree, so CreateScreen takes the Initialize branch and
			// rebuilds for the new _charaID without a server call.
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_JOBTREE);
			break;

		default:
			int iD = Int32.Parse( btnname.Substring( _BUTTON_LABEL.Length ) );
			// 戻るボタン表示のためデータ化
			vhs_DataCharacter.root._jobdetailBack = vhs_ScreenController.SCREEN_ID.SCREEN_JOBTREE;
			vhs_DataCharacter.root._musume = null;	// 娘情報破棄
			// Holds null when the ID is not among the current character's jobs.
			vhs_DataCharacter.root._musumejob = SearchDataID( iD );
			// 有効時のみクリック => マスク表示
			_goMapMask.SetActive(true);
			// 転職詳細画面へ
			vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_JOBTREE_DETAIL );
			break;
			
		}
	}
	//--------------------------------------------------------------------
	// 看板娘IDで転職詳細のデータ検索
	staticdata.job SearchDataID( int ID ) {
		// Linear search of the current character's jobs; the first match wins.
		for( int i = 0; i < _data.Count; i++ ) {
			if( _data[i].ID != ID ) continue;
			return _data[i];
		}
		return null;
	}
	//--------------------------------------------------------------------
	// 看板娘ID入力
	public static void SetCharaID(int ID) {
		_charaID = ID;
	}
	//--------------------------------------------------------------------
	// 看板娘ID取得
	public static int GetCharaID() {
		return _charaID;
	}
	//====================================================================
	//	サーバー通信
	//--------------------------------------------------------------------
	// 通信結果を処理する
	private void OnNetworkResult( string result ) {

		// 一旦time out条件で戻す
		_returnScreen = vhs_DataCharacter.root._jobtreeBack;
		// On a network error the base screen is still created, so the screen finishes opening
		// before the return handled by CheckNetworkError.
		if(CheckNetworkError(result, ReturnScreen)) {
			base.CreateScreen();	// 通信失敗時もスクリーンを作成して終了
			return;
		}
		// 通信成功したためダウンロード可能リストを取得する
		vhs_Controller.root.networkController.GetSelectableCharacter(OnGetSelectableCharacter);
	}
	//--------------------------------------------------------------------
	// 通信結果を処理する
	private void OnGetSelectableCharacter( string result = "" ) {
		// ダウンロード可能リストを更新したためフラグセット
		vhs_DataCommon.root.updateSelectCharacter = false;		
		Initialize();
		// The change button is only useful with two or more usable characters.
		if(_chara.Count == 1)
		{
			// 変更ボタンを看板娘2人以上の時のみ表示
			GameObject goCBtn = transform.Find("/Map_JobTree/Camera/Anchor_Top/Panel/Button_Change").gameObject;
			goCBtn.SetActive(false);
		}
	}
	//--------------------------------------------------------------------
	// 看板娘別転職先のビジュアルツリーを生成
	private void Initialize() {
		// 看板娘情報繰り返し抽出準備
		staticdata.character[] sd_chara = DATAPOOL.root.sd_character;
		_chara = new List<staticdata.character>();
		for( int i = 0; i < sd_chara.Length; i++ ) {
			if(CheckUse( sd_chara[i].ID) )
			{
				if( _charaID == sd_chara[i].ID ) {
					// Records where _charaID lands in the new list; if _charaID is not usable, the
					// previous index is kept.
					_view_chara_index = _chara.Count;
				}
				_chara.Add( sd_chara[i] );
			}
		}

		// 看板娘データの転職先検索
		//====================================================================
		//	看板娘別転職先表示
		//--------------------------------------------------------------------
		// 現在キャラ別の転職先データを取得
		_sd_job = DATAPOOL.root.sd_job;
		// Rebuilt on every call, so only jobs of the current _charaID are searchable.
		_data = new List<staticdata.job>();



		for( int i = 0; i < _sd_job.Length; i++ )
		{
			if( _charaID == _sd_job[i].character_id )
			{
					_data.Add( _sd_job[i] );
			}
		}
		
		//====================================================================
		// 天託ツリーマップを生成
		// 複数回実行時は生成しない 
		if( !FindObjectOfType<vhs_MapJobTree>() ) {
			_goMap = Instantiate( _prefabMap ) as GameObject;	// 転職先ツリープレハブを参照から生成
			_goMap.name = _MAP_LABEL;					// 生成オブジェクト名をリネーム
		}

    // Found by absolute path, so the map named _MAP_LABEL must exist at this point; the mask
    // starts hidden and is shown when a job is opened.
    _goMapMask = transform.Find("/Map_JobTree/Camera/Anchor/Panel_Mask").gameObject;
    _goMapMask.SetActive(false);

		base.CreateScreen();
	}
	/// <summary>
	/// Character ID 1 is always usable; any other ID is usable only when it appears in
	/// girl_id_enum_result, and a null or empty array makes it unusable.
	/// </summary>
	bool CheckUse(int id)
	{
		if(id == 1)
		{
			return true;
		}
		else
		{
			if(DATAPOOL.root.girl_id_enum_result == null)
			{
				return false;
			}
			else
			{
				if(DATAPOOL.root.girl_id_enum_result.Length == 0)
				{
					return false;
				}
				else
				{
					for( int i=0; i<DATAPOOL.root.girl_id_enum_result.Length ;i++)
					{
						if(id == DATAPOOL.root.girl_id_enum_result[i])
						{
							return true;
						}
					}
				}
			}
			return false;
		}
	}
	public override void OnCloseScreen(){
		Transform m = transform.Find( "/Map_JobTree" );
		if(m!=null)
    {
      // The map is kept when the detail screen opens, so coming back reuses it instead of creating
      // a new one.
      if(vhs_Controller.root.screenController.GetCurrentScreen()!=vhs_ScreenController.SCREEN_ID.SCREEN_JOBTREE_DETAIL)
      {
			  GameObject.Destroy(m.gameObject);
      }
    }
	}
}
