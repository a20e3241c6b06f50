/*
 * Builds the detail screen for the job stored in vhs_DataCharacter.root._musumejob. SearchJobData
 * turns the job's job_map_result entry into a status: 0 when the entry is missing or has neither
 * flag, 1 when unl is 1, and 2 when lib is 1. That status picks which images are shown.
 * CreateScreen then stacks checkbox rows downward from y = -120. For status 0 the rows are the
 * prerequisite jobs (GetUnlockCheck) plus one unlock item. For statuses 1 and 2 there is one row
 * per need entry, filled by GetNeedText and GetNeedCheck. The map's Label_OpenDetail is hidden
 * here and shown again by the Back button, and OnCloseScreen removes the map object unless the job
 * tree screen is current.
 */
using UnityEngine;

using static VGDownloader;

public class vhs_JobTreeDetail : vhs_ScreenBase {

	/// <summary>
	/// Job being shown. CreateScreen sets it before any row is built, and every branch reads it.
	/// </summary>
	private staticdata.job	_data;

	const string	_LABEL_CHECKBOX = "CheckBox_";
	/// <summary>
	/// Vertical step between rows. It is negative so each row sits below the last; row 2 with no
	/// long labels lands at -120 + 2 * -34 = -188.
	/// </summary>
	const float		_BETWEEN_LABEL = -34.0f;

	// 条件の状態
	const int	_NEED_NULL  = 0;
	const int	_NEED_PARAM = 1;
	const int	_NEED_ITEM  = 2;
	const int	_NEED_JOB   = 3;

	// 状態
	const int	_UNLOCK_ITEMS = 1;

	const int	_LABEL_QUEEN = 1100981;

	// パラメータ
	const int	_PARAM_1 =		1;
	const int	_PARAM_2 =		2;
	const int	_PARAM_3 =		3;
	const int	_PARAM_4 =		4;
	const int	_PARAM_5 =		5;

	public	GameObject		_prefabCheckBox = null;
	public	GameObject		_prefabCharacter = null;

	/// <summary>
	/// Label on the separate map object. It is hidden while the detail is open and shown again by
	/// Button_Back.
	/// </summary>
	GameObject		_goMapText = null;

	public override void CreateScreen() {

		_data = vhs_DataCharacter.root._musumejob;
		// 0, 1 or 2, which chooses the branch below.
		int _status = SearchJobData( _data );

		GameObject _panelImg		= transform.Find( "Camera/AnchorC/Panel_Image" ).gameObject;
		GameObject _panelLabel		= transform.Find( "Camera/Anchor/Panel_Menu/Panel_Label" ).gameObject;
		GameObject _labelName		= transform.Find( "Camera/Anchor/Panel_Menu/Panel_Label/Name" ).gameObject;
		GameObject _labelQuestion	= transform.Find( "Camera/Anchor/Panel_Menu/Panel_Label/Sprite_Question" ).gameObject;

		GameObject _windowLock		= transform.Find( "Camera/Anchor/Panel_Menu/Panel_Window/Window_Lock" ).gameObject;
		GameObject _windowUnLock	= transform.Find( "Camera/Anchor/Panel_Menu/Panel_Window/Window_UnLock" ).gameObject;

		UITexture _grade = transform.Find( "Camera/Anchor/Panel_Menu/Panel_Grade/job_grade" ).GetComponent<UITexture>();
		// The grade is padded to two digits, e.g. grade 3 loads "icon_grade/jobstar_03".
		_grade.mainTexture = Resources.Load( "icon_grade/jobstar_" + _data.grade.ToString( "D2" ) ) as Texture2D;

		// キャラクター追加
		GameObject ch = NGUITools.AddChild( _panelImg, _prefabCharacter );
		GameObject _imgChara	= ch.transform.Find( "Image" ).gameObject;
		GameObject _imgShadow	= ch.transform.Find( "Image_Shadow" ).gameObject;
		GameObject _imgLock		= ch.transform.Find( "Lock" ).gameObject;

		_labelQuestion.SetActive( false );

		// The leading "/" searches from the scene root, so Map_JobTree must already be loaded when
		// this screen is built.
		_goMapText = transform.Find( "/Map_JobTree/Camera/Anchor_Bottom/Panel/Label_OpenDetail" ).gameObject;
		_goMapText.SetActive( false );

		GameObject[] _checkBox;
		GameObject _texCheck;

		// ラベル関係
		int _allLabelNum	= 0;

		int _nowLabelNum	= 0;
		float _extensionLabel	= 0.0f;

		if( _status == _NEED_NULL ) {
			_imgChara.SetActive( false );

			// キャラクターの背景
			staticdata.character[] chara = DATAPOOL.root.sd_character;
			int id = vhs_ScreenJobTree.GetCharaID();
			// There is no break, so if several characters share the ID the last one's first
			// stand_graid image is used.
			for( int i = 0; i < chara.Length; i++ ) {
				if( id == chara[ i ].ID ) {
					_imgShadow.GetComponent<UITexture>().mainTexture = GetImageFromAssetBundle( chara[ i ].stand_graid[ 0 ].ToString() );
				}
			}

			_windowUnLock.SetActive( false );

			// Only a job whose jobname_gra equals _LABEL_QUEEN shows its real name while locked;
			// every other job shows the question sprite instead.
			if( _data.jobname_gra == _LABEL_QUEEN ) {
				_labelName.GetComponent<UILabel>().text = _data.jobname;
				_labelName.transform.localPosition = new Vector3( 30.0f, -50.0f, 0.0f );
			}
			else {
				_labelName.SetActive( false );
				_labelQuestion.SetActive( true );
			}

			if( _data.unlock_job != null ) {
				_allLabelNum = _data.unlock_job.Length;
			}

			// One extra slot is kept for the item row, e.g. 2 unlock jobs give an array of 3.
			_allLabelNum ++;
			_checkBox = new GameObject[ _allLabelNum ];

			// 獲得済みのジョブ
			if( _data.unlock_job != null ) {
				for( int i = 0; i < _data.unlock_job.Length; i++ ) {
					_checkBox[ _nowLabelNum ] = NGUITools.AddChild( _panelLabel, _prefabCheckBox );
					_checkBox[ _nowLabelNum ].name = _LABEL_CHECKBOX + _nowLabelNum.ToString( "D2" );
					// y = -120 + index * -34 + extension. The third row after one long label sits
					// at -120 - 68 - 34 = -222.
					_checkBox[ _nowLabelNum ].transform.localPosition = new Vector3( 0.0f, -120.0f + ( _nowLabelNum * _BETWEEN_LABEL ) + _extensionLabel, 0.0f );
					_checkBox[ _nowLabelNum ].transform.Find( "Label" ).GetComponent<UILabel>().text = vhs_DataPool.root.GetJobFromID( _data.unlock_job[ i ] ).jobname + "になったことがある";

					// A label over 10 characters leaves this row in place but pushes every later
					// row down by one more step.
					if( _checkBox[ _nowLabelNum ].transform.Find( "Label" ).GetComponent<UILabel>().text.Length > 10 ) {
						_extensionLabel += _BETWEEN_LABEL;
					}
					// Only the first row moves itself down: a long first label shifts by 17 and
					// adds 17 to the offset. Row 0 ends at -137 and row 1 at -120 - 34 - 51 =
					// -205.
					if( _nowLabelNum == 0 && _extensionLabel != 0.0f ) {
						_checkBox[ _nowLabelNum ].transform.localPosition = new Vector3( 0.0f, _checkBox[ _nowLabelNum ].transform.localPosition.y + -17.0f, 0.0f );
						_extensionLabel += -17.0f;
					}

					_texCheck = _checkBox[ _nowLabelNum ].transform.Find( "Check" ).gameObject;
					// The row is ticked when the prerequisite job has a nonzero lib; otherwise it
					// shows the lock icon.
					if( GetUnlockCheck( _data.unlock_job[ i ] ) ) {
						_texCheck.GetComponent<UITexture>().mainTexture = Resources.Load( "icon_checkbox/check_box_on" ) as Texture2D;
					}
					else {
						_texCheck.GetComponent<UITexture>().mainTexture = Resources.Load( "icon_checkbox/check_box_lock" ) as Texture2D;
					}

					_nowLabelNum ++;
				}
			}

			// アイテム
			staticdata.item _item = vhs_DataPool.root.GetSDItemID( _data.unlock_id );
			if( _item != null ) {
				_checkBox[ _nowLabelNum ] = NGUITools.AddChild( _panelLabel, _prefabCheckBox );
				_checkBox[ _nowLabelNum ].name = _LABEL_CHECKBOX + _nowLabelNum.ToString( "D2" );
				_checkBox[ _nowLabelNum ].transform.localPosition = new Vector3( 0.0f, -120.0f + ( _nowLabelNum * _BETWEEN_LABEL ) + _extensionLabel, 0.0f );
				_checkBox[ _nowLabelNum ].transform.Find( "Label" ).GetComponent<UILabel>().text = _item.item_text;

				if( _checkBox[ _nowLabelNum ].transform.Find( "Label" ).GetComponent<UILabel>().text.Length > 10 ) {
					_extensionLabel += _BETWEEN_LABEL;
				}
				if( _nowLabelNum == 0 && _extensionLabel != 0.0f ) {
					_checkBox[ _nowLabelNum ].transform.localPosition = new Vector3( 0.0f, _checkBox[ _nowLabelNum ].transform.localPosition.y + -17.0f, 0.0f );
					_extensionLabel += -17.0f;
				}

				_texCheck = _checkBox[ _nowLabelNum ].transform.Find( "Check" ).gameObject;
				// The row is ticked when the player holds at least one of unlock_id.
				if( vhs_DataPool.root.GetItemNumFromID( _data.unlock_id ) > 0 ) {
					_texCheck.GetComponent<UITexture>().mainTexture = Resources.Load( "icon_checkbox/check_box_on" ) as Texture2D;
				}
				else {
					_texCheck.GetComponent<UITexture>().mainTexture = Resources.Load( "icon_checkbox/check_box_lock" ) as Texture2D;
				}

				_nowLabelNum ++;
			}
		}
		else if( _status == 1 ) {
			// キャラクターを非表示
			_imgChara.SetActive( false );
			_imgLock.SetActive( false );

			// ジョブの画像設定
			_imgShadow.GetComponent<UITexture>().mainTexture = GetImageFromAssetBundle( "st_" + _data.jobst.ToString() );

			_labelName.GetComponent<UILabel>().text = _data.jobname;
			_windowLock.SetActive( false );

			// Counts one row per param element across all needs, e.g. needs with 2 and 1 params
			// give 3 rows.
			for( int i = 0; i < _data.need.Length; i++ ) {
				for( int j = 0; j < _data.need[ i ].param.Length; j++ ) {
					_allLabelNum ++;
				}
			}
			_checkBox = new GameObject[ _allLabelNum ];

			for( int m = 0; m < _data.need.Length; m++ ) {
				for( int n = 0; n < _data.need[ m ].param.Length; n++ ) {
					_checkBox[ _nowLabelNum ] = NGUITools.AddChild( _panelLabel, _prefabCheckBox );
					_checkBox[ _nowLabelNum ].name = _LABEL_CHECKBOX + _nowLabelNum.ToString( "D2" );
					_checkBox[ _nowLabelNum ].transform.localPosition = new Vector3( 0.0f, -120.0f + ( _nowLabelNum * _BETWEEN_LABEL ) + _extensionLabel, 0.0f );
					// n indexes type, param and paramnum in parallel, so each of those arrays must
					// be at least as long as param.
					_checkBox[ _nowLabelNum ].transform.Find( "Label" ).GetComponent<UILabel>().text = GetNeedText( _data.need[ m ], n );

					if( _checkBox[ _nowLabelNum ].transform.Find( "Label" ).GetComponent<UILabel>().text.Length > 10 ) {
						_extensionLabel += _BETWEEN_LABEL;
					}

					_texCheck = _checkBox[ _nowLabelNum ].transform.Find( "Check" ).gameObject;
					// The row is ticked only when the condition is met and the first musume's
					// girl_id equals the tree's character; otherwise it shows the plain off box
					// rather than a lock.
					if( GetNeedCheck( _data.need[ m ], n ) && ( DATAPOOL.root.userdata.musume[ 0 ].girl_id == vhs_ScreenJobTree.GetCharaID() ) ) {
						_texCheck.GetComponent<UITexture>().mainTexture = Resources.Load( "icon_checkbox/check_box_on" ) as Texture2D;
					}
					else {
						_texCheck.GetComponent<UITexture>().mainTexture = Resources.Load( "icon_checkbox/check_box_off" ) as Texture2D;
					}

					_nowLabelNum ++;
				}
			}
		}
		else if( _status == 2 ) {
			// キャラクターを非表示
			_imgShadow.SetActive( false );
			_imgLock.SetActive( false );

			// ジョブの画像設定
			_imgChara.GetComponent<UITexture>().mainTexture = GetImageFromAssetBundle( "st_" + _data.jobst.ToString() );

			_labelName.GetComponent<UILabel>().text = _data.jobname;
			_windowLock.SetActive( false );

			for( int i = 0; i < _data.need.Length; i++ ) {
				for( int j = 0; j < _data.need[ i ].param.Length; j++ ) {
					_allLabelNum ++;
				}
			}
			_checkBox = new GameObject[ _allLabelNum ];

			for( int m = 0; m < _data.need.Length; m++ ) {
				for( int n = 0; n < _data.need[ m ].param.Length; n++ ) {
					_checkBox[ _nowLabelNum ] = NGUITools.AddChild( _panelLabel, _prefabCheckBox );
					_checkBox[ _nowLabelNum ].name = _LABEL_CHECKBOX + _nowLabelNum.ToString( "D2" );
					_checkBox[ _nowLabelNum ].transform.localPosition = new Vector3( 0.0f, -120.0f + ( _nowLabelNum * _BETWEEN_LABEL ) + _extensionLabel, 0.0f );
					_checkBox[ _nowLabelNum ].transform.Find( "Label" ).GetComponent<UILabel>().text = GetNeedText( _data.need[ m ], n );

					if( _checkBox[ _nowLabelNum ].transform.Find( "Label" ).GetComponent<UILabel>().text.Length > 10 ) {
						_extensionLabel += _BETWEEN_LABEL;
					}

					_texCheck = _checkBox[ _nowLabelNum ].transform.Find( "Check" ).gameObject;
					if( GetNeedCheck( _data.need[ m ], n ) && ( DATAPOOL.root.userdata.musume[ 0 ].girl_id == vhs_ScreenJobTree.GetCharaID() ) ) {
						_texCheck.GetComponent<UITexture>().mainTexture = Resources.Load( "icon_checkbox/check_box_on" ) as Texture2D;
					}
					else {
						_texCheck.GetComponent<UITexture>().mainTexture = Resources.Load( "icon_checkbox/check_box_off" ) as Texture2D;
					}

					_nowLabelNum ++;
				}
			}
		}

		// Runs only after all rows exist.
		base.CreateScreen();
	}

	/// <summary>
	/// Only "Button_Back" is handled; any other name does nothing.
	/// </summary>
	public void ButtonClicked( string btnname ) {

		switch( btnname ) {
		case "Button_Back" :
			_goMapText.SetActive( true );
			vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_JOBTREE );
			break;
		}

	}

	public override void OnCloseScreen() {

		// Keeps the map object alive while returning to the job tree screen and destroys it when
		// any other screen is current.
		if( transform.Find( "/Map_JobTree" ) != null ) {
			if( vhs_Controller.root.screenController.GetCurrentScreen() != vhs_ScreenController.SCREEN_ID.SCREEN_JOBTREE ) {
				Destroy( transform.Find( "/Map_JobTree" ).gameObject );
			}
		}

	}

	/// <summary>
	/// Looks up the bundle that contains the named asset and returns null when there is none, which
	/// leaves the texture empty.
	/// </summary>
	Texture2D GetImageFromAssetBundle( string name ) {
		AssetBundle asset = DownloadManager.FindContainsAsset( name );
		if( asset != null ) {
			return ( Texture2D )asset.Load( name, typeof( Texture2D ) );
		}
		return null;
	}

	/// <summary>
	/// Uses the first job_map_result entry with a matching id, and lib takes priority over unl.
	/// lib=0 with unl=1 gives 1, and no matching entry gives 0.
	/// </summary>
	int SearchJobData( staticdata.job job ) {
		int _ret = 0;

		for( int n = 0; n < DATAPOOL.root.job_map_result.Length; n++ ) {
			if( DATAPOOL.root.job_map_result[ n ].id == job.ID ) {
				if( DATAPOOL.root.job_map_result[ n ].lib == 1 ) {
					_ret = 2;
				}
				else if( DATAPOOL.root.job_map_result[ n ].unl == 1 ) {
					_ret = 1;
				}
				else {
					_ret = 0;
				}
				break;
			}
		}
		return _ret;
	}

	/// <summary>
	/// A param row is the parameter name, the threshold and a suffix, e.g. param 3 with paramnum 50
	/// gives "知力50以上". An unknown param code leaves the name empty. Item and job rows return
	/// need.text, which is shared by all entries of that need, and an unknown type returns an empty
	/// string.
	/// </summary>
	string GetNeedText( staticdata.job_need need, int number ) {

		if( need.type[ number ] == _NEED_NULL ) {
			return "条件なし";
		}
		else if( need.type[ number ] == _NEED_PARAM ) {
			string _paramName = string.Empty;
			switch( need.param[ number ] ) {
			case _PARAM_1:
				_paramName = "運動";
				break;
			case _PARAM_2:
				_paramName = "戦闘";
				break;
			case _PARAM_3:
				_paramName = "知力";
				break;
			case _PARAM_4:
				_paramName = "魅惑";
				break;
			case _PARAM_5:
				_paramName = "気品";
				break;
			}
			return _paramName + need.paramnum[ number ].ToString() + "以上";
		}
		else if( need.type[ number ] == _NEED_ITEM ) {
			return need.text;
		}
		else if( need.type[ number ] == _NEED_JOB ) {
			return need.text;
		}
		return string.Empty;
	}

	/// <summary>
	/// Type 0 is always met. A param row compares base parameter (param - 1) with paramnum using
	/// &gt;=, e.g. param 2 checks index 1. An item row needs a nonzero count. A job row needs any
	/// job_map_result entry with that id and a nonzero lib. Anything else is false.
	/// </summary>
	bool GetNeedCheck( staticdata.job_need need, int number ) {

		if( need.type[ number ] == _NEED_NULL ) {
			return true;
		}
		else if( need.type[ number ] == _NEED_PARAM ) {
			int[] _data = vhs_DataPool.root.GetMusumeBaseParams();
			int _param;
			_param = need.param[ number ] - 1;
			if( _data[ _param ] >= need.paramnum[ number ] ) {
				return true;
			}
			return false;
		}
		else if( need.type[ number ] == _NEED_ITEM ) {
			if( vhs_DataPool.root.GetItemNumFromID( need.param[ number ] ) != 0 ) {
				return true;
			}
			return false;
		}
		else if( need.type[ number ] == _NEED_JOB ) {
			int _param = need.param[ number ];
			for( int i = 0; i < DATAPOOL.root.job_map_result.Length; i++ ) {
				if( _param == DATAPOOL.root.job_map_result[ i ].id && DATAPOOL.root.job_map_result[ i ].lib != 0 ){
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Same test as the job case of GetNeedCheck: the entry must match the id and have a nonzero
	/// lib.
	/// </summary>
	bool GetUnlockCheck( int unlockJobID ) {
		for( int i = 0; i < DATAPOOL.root.job_map_result.Length; i++ ) {
			if( unlockJobID == DATAPOOL.root.job_map_result[ i ].id && DATAPOOL.root.job_map_result[ i ].lib != 0 ){
				return true;
			}
		}
		return false;
	}

}
