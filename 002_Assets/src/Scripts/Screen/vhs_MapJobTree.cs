/*
 * Draws the job tree map for the character returned by vhs_ScreenJobTree.GetCharaID(). Start
 * slides the panel in and makes a button for each of that character's jobs except jobnumber 0,
 * placed from identity and karma. Each button is styled by the SearchJobData status, and the
 * graduation job is forced to status 2. One line object is made per unlock_job link. Each Update
 * schedules UpdateLine after 0.15 s, and each call lengthens every line by a step toward its
 * target button. A cursor for the current musume is tweened to a point derived from its otenba and
 * light values.
 */
using UnityEngine;

using static VGDownloader;
using System.Collections.Generic;

public class vhs_MapJobTree : MonoBehaviour {

	const string _BUTTON_LABEL = "Button_JobTree_";
	const string _BUTTON_PARENT = "Camera/Anchor/Panel_Menu/Button_JobTree/";
	const string _LINE_PARENT = "Camera/Anchor/Panel_Menu/Line";
	const int _LABEL_QUEEN = 1100981;
	const string _LINELABEL = "Line_";
	const float _MIN_SIZE = 16.0f;
	/// <summary>
	/// Number of growth steps: each SetLine adds length / 30, so a line reaches full length after
	/// about 30 calls.
	/// </summary>
	const float _COMPLETE_ANIMATION = 30.0f;

	/// <summary>
	/// Used in Start as a job ID: before tutorial phase 24, the job with this ID is drawn as
	/// locked.
	/// </summary>
	const int _DUMMY_LINE_MAX = 10;
	const string _LABEL_RANK = "jobmap_star_";

	/// <summary>
	/// Shared by every instance and set through SetGraduationJob. SearchJobData treats the job with
	/// this ID as status 2.
	/// </summary>
	public static int _graduationJobID;

	private GameObject _mapcursor = null;
	private Vector3 _basepos = new Vector3( 0.0f, 0.0f, 0.0f );
	private List<staticdata.job> _data;

	public	GameObject			_prefabButton = null;
	private	GameObject[]		_buttonJob = null;
	private GameObject			_parent = null;

	public GameObject			_prefabLine;
	/// <summary>
	/// Parallel lists: index i in the base, target and image lists describes the same line.
	/// </summary>
	private	List<Vector3>		_line_base;
	private	List<Vector3>		_line_target;
	private	List<GameObject>	_line_image;
	private GameObject			_line_parent;

	void Start() {

		// Jumps the anchor 540 units right at once, then tweens it back over 0.15 s, so the map
		// slides in.
		TweenPosition.Begin( transform.Find( "Camera/Anchor" ).gameObject, 0.0f, new Vector3( 540.0f, 0.0f, 0.0f ) );
		TweenPosition.Begin( transform.Find( "Camera/Anchor" ).gameObject, 0.15f, new Vector3( 0.0f, 0.0f, 0.0f ) );

		SortJobCollection();

		// _data is rebuilt here from sd_job in its stored order and keeps only this character's
		// jobs.
		_data = new List<staticdata.job>();
		for( int i = 0; i < DATAPOOL.root.sd_job.Length; i++ ) {
			if( vhs_ScreenJobTree.GetCharaID() == DATAPOOL.root.sd_job[ i ].character_id ) {
				// The jobnumber 0 entry gets no button; its jobst only picks the character icon on
				// the Change button.
				if( DATAPOOL.root.sd_job[ i ].jobnumber == 0 ) {
					UITexture _changeButton = transform.Find( "Camera/Anchor_Top/Panel/Button_Change/Character" ).GetComponent<UITexture>();
					_changeButton.mainTexture = GetImageFromAssetBundle( "icon_character_" + DATAPOOL.root.sd_job[ i ].jobst.ToString() );
				}
				else {
					_data.Add( DATAPOOL.root.sd_job[ i ] );
				}
			}
		}

		_buttonJob = new GameObject[ _data.Count ];
		_parent = transform.Find( "Camera/Anchor/Panel_Menu/Button_Job" ).gameObject;

		_line_base = new List<Vector3>();
		_line_target = new List<Vector3>();
		_line_image = new List<GameObject>();

		for( int i = 0; i < _data.Count; i++ ) {
			_buttonJob[ i ] = NGUITools.AddChild( _parent, _prefabButton );
			// The name carries the job ID, and GetVectorFromID parses it back, so the name must
			// stay prefix plus ID.
			_buttonJob[ i ].name = _BUTTON_LABEL + _data[ i ].ID.ToString();
			_buttonJob[ i ].transform.localPosition = GetJobPosition( _data[ i ].ID );

			UITexture _img		= _buttonJob[ i ].transform.Find( "Image" ).GetComponent<UITexture>();
			UITexture _name		= _buttonJob[ i ].transform.Find( "Name" ).GetComponent<UITexture>();
			UITexture _lock		= _buttonJob[ i ].transform.Find( "Lock" ).GetComponent<UITexture>();
			UITexture _rank		= _buttonJob[ i ].transform.Find( "Rank" ).GetComponent<UITexture>();

			// e.g. grade 5 loads "jobmap_star_05".
			_rank.mainTexture = GetImageFromAssetBundle( _LABEL_RANK + _data[ i ].grade.ToString( "D2" ) );

			_lock.mainTexture = Resources.Load( "icon_checkbox/icon_lock_S" ) as Texture2D;

			int _status = SearchJobData( _data[ i ] );

			if( vhs_Controller.root.tutorialController.GetPhase() < 24 ) {
				if( _data[ i ].ID == _DUMMY_LINE_MAX ) {
					_status = 0;
				}
			}

			// Status 0 shows a generic shadow icon and font, and the real name only for
			// _LABEL_QUEEN; the lock stays visible. Status 1 shows the job's shadow icon with the
			// lock hidden. Status 2 shows the white icon.
			switch( _status ) {
			case 0 :
				_img.mainTexture = GetImageFromAssetBundle( "mapicon_1000000_shadow" );
				_name.mainTexture = GetImageFromAssetBundle( "map_jobfont_1100000" );
				if( _data[ i ].jobname_gra == _LABEL_QUEEN ) {
					_name.mainTexture = GetImageFromAssetBundle( "map_jobfont_" + _data[ i ].jobname_gra.ToString() );
				}
				break;
			case 1 :
				_img.mainTexture = GetImageFromAssetBundle( "mapicon_" + _data[ i ].jobst.ToString() + "_shadow" );
				_name.mainTexture = GetImageFromAssetBundle( "map_jobfont_" + _data[ i ].jobname_gra.ToString() );
				_lock.gameObject.SetActive( false );
				break;
			case 2 :
				_img.mainTexture = GetImageFromAssetBundle( "mapicon_" + _data[ i ].jobst.ToString() + "_white" );
				_name.mainTexture = GetImageFromAssetBundle( "map_jobfont_" + _data[ i ].jobname_gra.ToString() );
				_lock.gameObject.SetActive( false );
				break;
			}
		}

		_line_parent = transform.Find( _LINE_PARENT ).gameObject;

		// This runs after every button exists, because GetVectorFromID searches _buttonJob. Each
		// link runs from the prerequisite's button to this job's button.
		for( int j = 0; j < _data.Count; j++ ) {
			if( ( _data[ j ] != null ) && ( _data[ j ].unlock_job != null ) ) {
				for( int k = 0; k < _data[ j ].unlock_job.Length; k++ ) {

					_line_base.Add( GetVectorFromID( _data[ j ].unlock_job[ k ] ) );
					_line_target.Add( GetVectorFromID( _data[ j ].ID ) );

					// The line keeps the prefab's starting x-scale and grows from there in
					// SetLine.
					_line_image.Add( NGUITools.AddChild( _line_parent, _prefabLine ) );

				}
			}
		}

		_mapcursor = transform.Find( "Camera/Anchor/Panel_Menu/MapCursor" ).gameObject;

		// The cursor is shown only when the tree belongs to the current musume.
		if( vhs_ScreenJobTree.GetCharaID() == vhs_DataPool.root.GetMusume().girl_id ) {
			
			_mapcursor.GetComponent<UITexture>().mainTexture = GetImageFromAssetBundle( "cursor_" + vhs_ScreenJobTree.GetCharaID().ToString( "D2" ) );
			_mapcursor.transform.localPosition = new Vector3( 0.0f, 0.0f, 0.0f );
			_basepos = new Vector3( 0.0f, 0.0f, 0.0f );
			// e.g. otenba 50 gives x = 0 and light 40 gives y = -20.
			_basepos.x = 6.0f * vhs_DataPool.root.GetMusumeOtenba() - 300.0f;
			_basepos.y = -4.5f * vhs_DataPool.root.GetMusumeLight() + 160.0f;
			_basepos.z = -3.0f;
			// The delay matches the 0.15 s slide-in before the cursor moves.
			vhs_Wait wait = gameObject.AddComponent<vhs_Wait>();
			wait.SetWait( 0.15f, AnimCursor );
		}
		else {
			_mapcursor.SetActive( false );
		}
			
		if( vhs_Controller.root.screenController.GetCurrentScreen() == vhs_ScreenController.SCREEN_ID.SCREEN_GRADUATION ) {
			transform.Find( "Camera/Anchor_Top/Panel/Button_Change" ).gameObject.SetActive( false );
			// 卒業画面の場合は、ボタンを押せなくしておく
			for( int i = 0; i < _buttonJob.Length; i++ ) {
				_buttonJob[ i ].GetComponent<UIButton>().isEnabled = false;
			}
		}

		if( vhs_Controller.root.screenController.GetCurrentScreen() == vhs_ScreenController.SCREEN_ID.SCREEN_GRADUATION ) {
			transform.Find( "Camera/Anchor_Bottom/Panel/Label_OpenDetail" ).gameObject.SetActive( false );
		}
		if( vhs_Controller.root.tutorialController.GetPhase() < 24 ) {
			transform.Find( "Camera/Anchor_Bottom/Panel/Label_OpenDetail" ).gameObject.SetActive( false );
		}
	}

	void Update() {
		// Adds a new vhs_Wait every frame; each one calls UpdateLine after 0.15 s.
		vhs_Wait wait = gameObject.AddComponent<vhs_Wait>();
		wait.SetWait( 0.15f, UpdateLine );

	}

	void SortJobCollection() {
		staticdata.job[] _array = DATAPOOL.root.sd_job;
		_data = new List<staticdata.job>();

		for( int i = 0; i < _array.Length; i++ ) {
			_data.Add( _array[ i ] );
		}
		// Sorts ascending by ID through subtraction.
		_data.Sort( ( staticdata.job a, staticdata.job b ) => { return a.ID - b.ID; } );
	}

	Texture2D GetImageFromAssetBundle( string name ) {
		AssetBundle asset = DownloadManager.FindContainsAsset( name );
		if( asset != null ) {
			return ( Texture2D )asset.Load( name, typeof( Texture2D ) );
		}
		return null;
	}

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
		// Applied after the lookup, so it overrides any flag values.
		if( job.ID == _graduationJobID ) {
			_ret = 2;
		}
		return _ret;
	}

	void UpdateLine( string result = "" ) {
		for( int i = 0; i < _line_base.Count; i++ ) {
			SetLine( _line_base[i], _line_target[i], i );
		}
	}

	void SetLine( Vector3 bpos, Vector3 tpos, int num ) {

		float _setRadian = Mathf.Atan2( tpos.y - bpos.y, tpos.x - bpos.x );
		// Converts the Atan2 result, which lies between -180 and 180 degrees, for the z rotation.
		float _setAngle = _setRadian * 180.0f / 3.14159265f;
		float _setLength = Vector3.Distance( bpos, tpos );

		if( _setLength < _MIN_SIZE ) {
			_setLength = _MIN_SIZE;
		}

		float _width = _setLength / _COMPLETE_ANIMATION;

		// The line grows from its current x-scale and is clamped at full length. A length of 300
		// grows by 10 per call.
		float _lengthX = _line_image[num].transform.localScale.x + _width;

		if( _lengthX > _setLength ) {
			_lengthX = _setLength;
		}

		// The line is anchored at the base point and rotated about it toward the target.
		_line_image[ num ].transform.localPosition = bpos;
		_line_image[ num ].transform.localScale = new Vector3( _lengthX, 1.0f, 1.0f );
		_line_image[ num ].transform.localEulerAngles = new Vector3( 0.0f, 0.0f, _setAngle );

		// もともと黒地に白の画像になり
		// UITextureの白り色で色調管理しようとしたらうまくいかなかった
		// Shadowを描画したらうまくいったので、しかたなく
		if( ( _setAngle >= -90 ) && ( _setAngle <= 90 ) ) {
			_line_image[ num ].transform.Find( "Sprite_Line_Shadow" ).gameObject.transform.localPosition = new Vector3( 0.0f, -3.0f, 0.0f );
		}

	}

	void AnimCursor( string result = "" ) {
		TweenPosition.Begin( _mapcursor, 1.0f, _basepos );
	}

	private Vector3 GetVectorFromID( int ID ) {
		Vector3 ret = new Vector3( 0.0f, 0.0f, 0.0f );

		// Matches by the ID parsed from each button name. If no button matches, the result is just
		// the (20, 50) offset from the origin.
		for( int i = 0; i < _buttonJob.Length; i++ ) {
			if( ID == int.Parse( _buttonJob[ i ].name.Substring( _BUTTON_LABEL.Length ) ) ) {
				ret = _buttonJob[ i ].transform.localPosition;
				break;
			}
		}

		ret.x += 20.0f;
		ret.y += 50.0f;

		return ret;
	}

	/// <summary>
	/// Must be called before Start for the override to show on this map.
	/// </summary>
	public static void SetGraduationJob( int jobID ) {
		_graduationJobID = jobID;
	}

	public Vector3 GetJobPosition( int jobID ) {

		Vector3 _returnValue = new Vector3( 0.0f, 0.0f, 0.0f );

		staticdata.job[] _data = DATAPOOL.root.sd_job;

		for( int i = 0; i < _data.Length; i++ ) {
			if( jobID == _data[ i ].ID ) {
				// identity 50 gives x = 0 and karma 20 gives y = 5. An ID not found in sd_job
				// returns the origin.
				float _posX = 6.0f * _data[ i ].identity - 300.0f;
				float _posY = -4.5f * _data[ i ].karma + 95.0f;
				_returnValue = new Vector3( _posX, _posY, 0.0f );
				break;
			}
		}

		return _returnValue;
	}

}
