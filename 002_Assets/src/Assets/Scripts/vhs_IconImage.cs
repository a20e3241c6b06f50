/*
 * Drives an icon widget built from child objects found by name. Initialize caches those children
 * and hides them, and every later method uses the cached references, so Initialize must run first.
 * The setter methods toggle overlays such as the cursor, equip badge, number, limit, special and
 * compatibility markers, and they swap sprite names on those overlays. Several markers share the
 * one cursor object, so the last call decides its sprite. SetImage stores an id and loads the
 * matching texture from a downloaded asset bundle.
 */
using UnityEngine;
using static VGDownloader;

public class vhs_IconImage : MonoBehaviour {

	//------------------------------------
	// public
	//------------------------------------

	// グレード(ソートタイプ)は添え字マッチで割り当ててます
	public enum SORT {
		/// <summary>
		/// Each member's position is the index into SORTPATH in SetNumber, so reordering members
		/// changes which background sprite appears; GRADE and ABILITY land on empty entries and
		/// take their own branches there.
		/// </summary>
		ID,
		PHYSICAL,
		FIGHTING,
		INTELLIGENCE,
		CHARMING,
		ELEGANT,
		GRADE,
		LEVEL,
		ABILITY,
	};


	/// <summary>
	/// Cast to int and used as the index into ICONPATH, so JOB picks the first prefix and ITEM the
	/// second.
	/// </summary>
	public enum TYPE {
		JOB,
		ITEM,
	};


	protected int _type;

	protected int _sorttype;
	protected int _id;
	protected int _wait;
	protected bool _isInitialize;
	/// <summary>
	/// -1 means no texture load is pending; otherwise Update counts it up toward _wait.
	/// </summary>
	protected int _counter;

	//------------------------------------
	// インスタンス
	//------------------------------------
	protected GameObject _image;

	protected GameObject _cursor;
	protected UISprite		_cursorsp;

	protected GameObject _equip;
	protected UISprite		_equipsp;

	protected GameObject _bg;

	protected GameObject _numgo;
	protected GameObject _numbg;
	protected UISprite		_numbgsprite;
	protected vhs_Number	_numbers;

	protected GameObject _selectnumgo;
	protected UISprite		_selectnumsp;

	protected GameObject _special;

	protected GameObject _label;

	protected GameObject _limit;
	protected UISprite		_limitsp;

	protected GameObject							_compatibility;

	//------------------------------------
	// 画像継続性系
	//------------------------------------
	protected string[] ICONPATH = new string[]{ "icon_pc_", "icon_item_" };
	/// <summary>
	/// One entry per SORT member, read in SetNumber's default branch; for example LEVEL (7) picks
	/// button_job_lv.
	/// </summary>
	protected string[] SORTPATH					= new string[]
	{
		"button_job_id",
		"button_job_physical",
		"button_job_fighting",
		"button_job_intelligence",
		"button_job_charming",
		"button_job_elegant",
		string.Empty,
		"button_job_lv",
		string.Empty
	};
	protected string[] SORTRANKPATH					= new string[]
	{
		string.Empty,
		"button_job_D",
		"button_job_C",
		"button_job_B",
		"button_job_A",
		"button_job_S",
		string.Empty
	};
	/// <summary>
	/// Indexed directly by the ability number in SetNumber, so numbers 1 to 8 have sprites; 0 is
	/// filtered out before the lookup.
	/// </summary>
	protected string[] SORTABILITYPATH				= new string[]
	{
		string.Empty,
		"ability_01",
		"ability_02",
		"ability_03",
		"ability_04",
		"ability_05",
		"ability_06",
		"ability_07",
		"ability_08",
		string.Empty
	};
	/// <summary>
	/// Indexed by the limit-break count in SetLimit; counts 1 to 4 map to sprites, and 0 hides the
	/// icon before any lookup.
	/// </summary>
	protected string[] LIMITPATH				= new string[]
	{
		string.Empty,
		"icon_limit_01",
		"icon_limit_02",
		"icon_limit_03",
		"icon_limit_04",
		string.Empty
	};

	protected Color32 CURSORDEFAULT	= new Color32( 0, 0, 255, 255 );

	//------------------------------------
	// 初期化
	//------------------------------------
	public virtual void Initialize(TYPE type)
	{
		// _id starts at -1 so the first SetImage call is not skipped by its same-id check, unless
		// that call also passes -1.
		_type = (int)type;
		_id = -1;
		_counter = -1;
		// transform.Find returns null for a missing child, so each of these children must exist or
		// reading .gameObject throws.
		_image					= transform.Find("Image"				).gameObject;
		_cursor					= transform.Find("Cursor"				).gameObject;
		_cursorsp				= _cursor.GetComponent<UISprite>();
		_equip					= transform.Find("Equip"				).gameObject;
		_equipsp				= _equip.GetComponent<UISprite>();
		_bg						= transform.Find("Bg"					).gameObject;
		_numgo					= transform.Find("Numbers"				).gameObject;
		_numbers				= _numgo.GetComponent<vhs_Number>();
		_numbg					= transform.Find("Num_Bg"				).gameObject;
		_numbgsprite			= _numbg.GetComponent<UISprite>();
		_special				= transform.Find("Special"				).gameObject;

		_image     .SetActive(false);
		_cursor    .SetActive(false);
		_equip     .SetActive(false);
		_numgo     .SetActive(false);
		_numbg     .SetActive(false);
		_special   .SetActive(false);

		// Limit and Compatibility are optional children and their fields stay null when absent;
		// SetCompatibility allows for that, while SetLimit needs the Limit child to exist.
		Transform limitobj = transform.Find("Limit");
		if( limitobj != null )
		{
			_limit					= limitobj.gameObject;
			_limitsp				= _limit.GetComponent<UISprite>();
			_limit.SetActive(false);
		}

		Transform compatibilityobj = transform.Find("Compatibility");
		if( compatibilityobj != null )
		{
			_compatibility					= compatibilityobj.gameObject;
			_compatibility.SetActive(false);
		}

		// Set last, so Update does nothing until every cached reference is assigned.
		_isInitialize = true;
	}

	//------------------------------------
	// 更新
	//------------------------------------
	void Update() {
		// Frame countdown: when _counter is not -1 it grows by one per frame and loads the texture
		// once it reaches _wait, then returns to -1 so the load happens once. With _counter 0 and
		// _wait 3, the load runs on the third frame.
		if( !_isInitialize ) return;
		if( _counter == -1 ) return;
		_counter++;
		if( _counter < _wait ) return;
		_counter = -1;
		SetTexture();
	}

	// ロングプレス可能？
	public void SetLongPress( bool isEnabled )
	{
		// Needs a vhs_MessageTransfar component on the same object.
		GetComponent<vhs_MessageTransfar>()._useLongPress = isEnabled;
	}

	// ボタン不可能
	public void SetButtonDisabled( )
	{
		// Turns off both the button script and its collider, so the icon gets no input at all,
		// unlike SetButtonEnabled, which only flips UIButton.isEnabled.
		GetComponent<UIButton>().enabled = false;
		GetComponent<BoxCollider>().enabled = false;
	}

	//------------------------------------
	// ボタン押下許可
	//------------------------------------
	public void SetButtonEnabled( bool isEnabled )
	{
		// When disabled, the cursor overlay is shown with the icon_off sprite; enabling only hides
		// the cursor, whatever sprite it had.
		GetComponent<UIButton>().isEnabled = isEnabled;
		if( !isEnabled )
		{
			_cursorsp.spriteName = "icon_off";
			SetCursor();
		}
		else
		{
			ReleaseCursor();
		}
	}

	//------------------------------------
	// 画像を持つアイテムを設定する
	//------------------------------------
	public void SetImage(int id, int waitframe = 0)
	{
		// Returns early for an unchanged id. _wait is stored, but this method loads the texture
		// straight away instead of through Update's countdown.
		if( _id == id ) return;
		_id = id;
		_wait = waitframe;
		SetTexture();
	}
	public void ReleaseImage()
	{
		_image.SetActive(false);
	}

	// 選択ナンバー表示を設定する
	public void SetSelectNumber( int number = 0 )
	{
		// Zero shows the icon_off cursor instead of a number. Other values are clamped to 1..10,
		// so -5 shows icon_select_1 and 12 shows icon_select_10.
		if( number == 0 ) {
			if( _cursorsp.spriteName != "icon_off" ) {
				_cursorsp.spriteName = "icon_off";
			}
			SetCursor();
			return;
		}
		if( number < 1 ) { number = 1; } else
		if( number > 10 ) { number = 10; }
		_cursorsp.spriteName = "icon_select_"+number.ToString();
		SetCursor();
	}
	public void ReleaseSelectNumber()
	{
		ReleaseCursor();
	}

	public void SetCursorEnabled(bool isEnabled)
	{
		if( _cursor.activeSelf != isEnabled )
		{
			_cursor.SetActive( isEnabled );
		}
	}
	public void SetCursor()
	{
		if( !_cursor.activeSelf )
		{
			_cursor.SetActive(true);
		}
	}
	public void ReleaseCursor()
	{
		if( _cursor.activeSelf )
		{
			_cursor.SetActive(false);
		}
	}
	/// <summary>
	/// True only while the cursor overlay is hidden; the off, selection-number, party and
	/// equip-mask states all use that same object.
	/// </summary>
	public bool SelectableCursor()
	{
		return !_cursor.activeSelf;
	}

	public void SetMask()
	{
	}
	public void ReleaseMask()
	{
	}

	/// <summary>
	/// With usemask, the cursor also switches to icon_off, which replaces any selection number
	/// shown before.
	/// </summary>
	public void SetEquipMyself(bool usemask=true)
	{
		_equipsp.spriteName = "icon_equip_myself";
		if( !_equip.activeSelf )
		{
			_equip.SetActive( true );
		}
		if( !usemask ) return;
		_cursorsp.spriteName = "icon_off";
		SetCursor();
	}
	public void SetEquipOthers(bool usemask=true)
	{
		_equipsp.spriteName = "icon_equip_others";
		if( !_equip.activeSelf )
		{
			_equip.SetActive( true );
		}
		if( !usemask ) return;
		_cursorsp.spriteName = "icon_off";
		SetCursor();
	}
	public void ReleaseEquip()
	{
		if( _equip.activeSelf )
		{
			_equip.SetActive(false);
		}
	}

	public void SetFormed(bool isSelect = false)
	{
		string resultString;
		resultString = isSelect ? "icon_party_on" : "icon_party_off";
		_cursorsp.spriteName = resultString;
		SetCursor();
	}

	// 固有ジョブかどうか
	public void SetSpecial( bool isEnabled )
	{
		if( _special.activeSelf == isEnabled ) return;
		_special.SetActive( isEnabled );
	}

	// 限界突破回数を設定する
	public void SetLimit(int limitnum)
	{
		// limitnum indexes LIMITPATH directly once zero has been handled.
		if( limitnum == 0 ) { _limit.SetActive(false); return; }
		_limit.SetActive( true );
		_limitsp.spriteName = LIMITPATH[limitnum];
	}

	public void SetNumber( SORT type, int number )
	{
		int tidx = (int)type;
		// -1 hides both the digits and their background for every sort type.
		if( number == -1 )
		{
			_numbg.SetActive( false );
			_numgo.SetActive( false );
			return;
		}

		switch( type ){
		// GRADE shows neither digits nor a background.
		case SORT.GRADE:
			_numbg.SetActive( false );
			_numgo.SetActive( false );
			break;
		// The ability number only picks a background sprite; the digits stay hidden.
		case SORT.ABILITY:
			if( number == 0 )
			{
				_numbg.SetActive( false );
				_numgo.SetActive( false );
				return;
			}
			_numbgsprite.spriteName = SORTABILITYPATH[number];
			_numbg.SetActive( true );
			_numgo.SetActive( false );
			break;
		default:
			// BASECOLOR keeps the number widget's current color. PHYSICAL (1) with number 42 shows
			// 42 over button_job_physical.
			_numbers.UpdateNumber( number.ToString(), vhs_Number.NumberColor.BASECOLOR );
			_numbgsprite.spriteName = SORTPATH[tidx];
			_numbg.SetActive( true );
			_numgo.SetActive( true );
			break;
		}
	}

	public void LevelupNumber()
	{
		// The zero-length tween snaps the scale to 3x, and the second tween then shrinks it back
		// to 1x over 0.2 seconds.
		TweenScale.Begin( _numgo, 0.0f, new Vector3( 3.0f,3.0f,1.0f ) );
		TweenScale.Begin( _numgo, 0.2f, new Vector3( 1.0f,1.0f,1.0f ) );
	}

	public void ReleaseNumber()
	{
		_numbg.SetActive( false );
		_numgo.SetActive( false );
	}

	public void SetCompatibility( bool isEnabled )
	{
		if( _compatibility == null ) return;
		if( _compatibility.activeSelf == isEnabled ) return;
		_compatibility.SetActive( isEnabled );
	}

	//------------------------------------
	// 処理
	//------------------------------------
	private void SetTexture() {
		// The asset name is the type prefix plus the id, so ITEM with id 12 gives icon_item_12. If
		// no downloaded bundle contains it, the image is left as it was.
		string texturePath = ICONPATH[ _type ] + _id;
		AssetBundle assetBundle = DownloadManager.FindContainsAsset( texturePath );
		if(assetBundle != null)
		{
			UITexture tex = _image.GetComponent<UITexture>();
			tex.mainTexture = (Texture2D)assetBundle.Load( texturePath, typeof(Texture2D) );
			_image.SetActive(true);
		}
	}

}
