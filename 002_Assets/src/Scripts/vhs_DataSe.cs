/*
 * Describes one loadable sound effect by its ID, file name, clip and protect flag, and defines the
 * shared IDs that callers pass to PlaySE. The properties only read and write the public fields.
 * Some constants share a value: SE_WINDOW_IN and SE_WINDOW_OUT both map to ID 3, and SE_NO_SELECT
 * and SE_ERROR both map to ID 5.
 */
using UnityEngine;

/// <summary>
/// SE読み込みデータ
/// </summary>
public class vhs_DataSe {
	/// <summary>ファイルネーム</summary>
	public string 		_fileName				= string.Empty;
	/// <summary>ファイルID</summary>
	public int 			_ID						= 0;
	/// <summary>AudioClip</summary>
	public AudioClip	_audioClip				= null;
	/// <summary>プロテクトフラグ</summary>
	public bool			_protect				= false;

	/// <summary>OK </summary>
    public const int SE_OK = 1;
	/// <summary>キャンセル </summary>
    public const int SE_CANCEL = 2;
	/// <summary>ウィンドウイン </summary>
    public const int SE_WINDOW_IN = 3;
	/// <summary>ウィンドウアウト </summary>
    public const int SE_WINDOW_OUT = 3;
	/// <summary>特殊OK </summary>
    public const int SE_SPECIAL_OK = 6;
	/// <summary>タブ </summary>
	public const int SE_TAB = 7;
    /// <summary>操作エラー </summary>
    public const int SE_NO_SELECT = 5;
    /// <summary>操作エラー </summary>
    public const int SE_ERROR = 5;
    
	/// ================================================================
	/// <summary>
	/// コンストラクタ
	/// </summary>
	//============================================	
	public vhs_DataSe(int id = 0, string filename = "", AudioClip audioclip = null, bool protect = false) {

		/// 初期化
		_ID = id;
		_fileName = filename;
		_audioClip = audioclip;
		// All parameters are optional, so new vhs_DataSe() gives ID 0, an empty file name, no clip
		// and protect set to false.
		_protect = protect;
	} // vhs_DataSe()

	/// ================================================================
	/// <summary>
	/// デストラクタ
	/// </summary>
	//============================================	
	~vhs_DataSe() {

		/// 初期化
		_audioClip = null;
	} // ~vhs_DataSe()

	public string fileName {
		get {
			return _fileName;
		}
		set {
			_fileName = value;
		}
	}

	public int ID {
		get {
			return _ID;
		}
		set {
			_ID = value;
		}
	}

	public AudioClip audioClip {
		get {
			return _audioClip;
		}
		set {
			_audioClip = value;
		}
	}

	public bool protect {
		get {
			return _protect;
		}
		set {
			_protect = value;
		}
	}
} // vhs_DataSe
