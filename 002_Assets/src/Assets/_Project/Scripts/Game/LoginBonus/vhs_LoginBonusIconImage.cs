/*
 * Drives one icon cell: it loads a job or item texture from a downloaded asset bundle and toggles
 * overlays on child objects. These overlays are a cursor sprite used for selection and masking, an
 * equip badge, and a number or rank badge. Initialize must run before any other call, because it
 * caches the children that the other methods use and hides the overlays.
 */
using UnityEngine;


public class vhs_LoginBonusIconImage : MonoBehaviour {

	public enum TYPE {
		JOB,
		ITEM,
	}

	public enum SORT {
		ID,
		PHYSICAL,
		FIGHTING,
		INTELLIGENCE,
		CHARMING,
		ELEGANT,
		GRADE,
		LEVEL,
	}

	private int _type;
	private int _sorttype;
	private int _id;
	private int _wait;
	private bool _isInitialize;
	private int _counter;
	/// <summary>
	/// Indexed by TYPE, so JOB gives "icon_pc_" and ITEM gives "icon_item_".
	/// </summary>
	private string[] ICONPATH = new string[]
	{
		"icon_pc_",
		"icon_item_",
	};
	/// <summary>
	/// Indexed by SORT for the number-badge background; GRADE's entry is empty because SetNumber
	/// reads SORTRANKPATH for grade.
	/// </summary>
	private string[] SORTPATH = new string[]
	{
		"button_job_id",
		"button_job_physical",
		"button_job_fighting",
		"button_job_intelligence",
		"button_job_charming",
		"button_job_elegant",
		"",
		"button_job_lv",
	};
	/// <summary>
	/// Indexed directly by the grade number passed to SetNumber, so 1 gives "button_job_D" and 5
	/// gives "button_job_S"; indexes 0 and 6 give empty names.
	/// </summary>
	private string[] SORTRANKPATH = new string[]
	{
		"",
		"button_job_D",
		"button_job_C",
		"button_job_B",
		"button_job_A",
		"button_job_S",
		"",
	};
	private Color32 CURSORDEFAULT = new Color32( 0, 0, 255, 255 );
	private GameObject _image;
	private GameObject _cursor;
	private UISprite _cursorsp;
	private GameObject _equip;
	private UISprite _equipsp;
	private GameObject _bg;
	private GameObject _numgo;
	private GameObject _numbg;
	private UISprite _numbgsprite;
	private vhs_Number _numbers;
	private GameObject _selectnumgo;
	private UISprite _selectnumsp;
	private GameObject _label;

	public void Initialize( vhs_LoginBonusIconImage.TYPE type )
	{
		_type = (int)type;
		// An _id of -1 means no image yet, so SetImage does not skip the first real id.
		_id = -1;
		// A _counter of -1 keeps Update idle.
		_counter = -1;
		_image = transform.Find( "Image" ).gameObject;
		_cursor = transform.Find( "Cursor" ).gameObject;
		_cursorsp = _cursor.GetComponent<UISprite>();
		_equip = transform.Find( "Equip" ).gameObject;
		_equipsp = _equip.GetComponent<UISprite>();
		_bg = transform.Find( "Bg" ).gameObject;
		_numgo = transform.Find( "Numbers" ).gameObject;
		_numbers = _numgo.GetComponent<vhs_Number>();
		_numbg = transform.Find( "Num_Bg" ).gameObject;
		_numbgsprite = _numbg.GetComponent<UISprite>();

		_image.SetActive( false );
		_cursor.SetActive( false );
		_equip.SetActive( false );
		_numgo.SetActive( false );
		_numbg.SetActive( false );
		
		_isInitialize = true;
	}
	
	void Update()
	{
		if( !_isInitialize )
		{
			return;
		}
		
		// When _counter is not -1, Update counts frames and calls SetTexture once _counter reaches
		// _wait, then goes back to -1.
		if( _counter == -1 )
		{
			return;
		}
		_counter++;
		
		if( _counter < _wait )
		{
			return;
		}
		_counter = -1;
		
		//ロード
		SetTexture();
	}

	public void SetLongPress( bool isEnabled )
	{
		// Needs a vhs_MessageTransfar component on the same object.
		GetComponent<vhs_MessageTransfar>()._useLongPress = isEnabled;
	}

	public void SetButtonDisabled()
	{
		GetComponent<UIButton>().enabled = false;
		GetComponent<BoxCollider>().enabled = false;
	}
	
	public void SetButtonEnabled(  bool isEnabled )
	{
		//アイコンボタンの有効状態
		GetComponent<UIButton>().isEnabled = isEnabled;
		//アイコンの見え方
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

	/// <summary>
	/// Repeating the current id returns early and does not reload; otherwise SetTexture runs at
	/// once and waitframe is only stored.
	/// </summary>
	public void SetImage( int id, int waitframe=0 )
	{
		if( _id == id )
		{
			return;
		}

		_id = id;
		_wait = waitframe;
		//ロード
		SetTexture();
	}

	public void ReleaseImage()
	{
		//アイコンを消す
		_image.SetActive( false );
	}
	
	/// <summary>
	/// A value of 0 shows the "icon_off" mask. Any other value is clamped to 1..10, so -3 gives
	/// "icon_select_1" and 15 gives "icon_select_10".
	/// </summary>
	public void SetSelectNumber( int number=0 )
	{
		if( number == 0 )
		{
			if( _cursorsp.spriteName != "icon_off" )
			{
				_cursorsp.spriteName = "icon_off";
			}
			SetCursor();
			return;
		}
		
		if( number<1 )
		{
			number = 1;
		}
		if( number>10 )
		{
			number = 10;
		}

		_cursorsp.spriteName = "icon_select_" + number.ToString();
		SetCursor();
	}

	public void ReleaseSelectNumber()
	{
		ReleaseCursor();
	}

	public void SetCursorEnabled( bool isEnabled )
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
			_cursor.SetActive( true );
		}
	}

	public void ReleaseCursor()
	{
		if( _cursor.activeSelf )
		{
			_cursor.SetActive( false );
		}
	}
	
	/// <summary>
	/// The cursor also serves as the mask and party overlay, so the icon counts as selectable only
	/// while that child is hidden.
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
	/// The badge is always shown; with usemask the cursor is also set to "icon_off" and shown as a
	/// mask.
	/// </summary>
	public void SetEquipMyself( bool usemask = true )
	{
		_equipsp.spriteName = "icon_equip_myself";
		if( !_equip.activeSelf )
		{
			_equip.SetActive( true );
		}

		if( !usemask )
		{
			return;
		}

		_cursorsp.spriteName = "icon_off";
		SetCursor();
	}
	
	public void SetEquipOthers( bool usemask = true )
	{
		_equipsp.spriteName = "icon_equip_others";
		if( !_equip.activeSelf )
		{
			_equip.SetActive( true );
		}

		if( !usemask )
		{
			return;
		}

		_cursorsp.spriteName = "icon_off";
		SetCursor();
	}

	public void ReleaseEquip()
	{
		if( _equip.activeSelf )
		{
			_equip.SetActive( false );
		}
	}
	
	public void SetFormed( bool isSelect = false )
	{
		var spr = isSelect ? "icon_party_on" : "icon_party_off";
		_cursorsp.spriteName = spr;
		SetCursor();
	}

	/// <summary>
	/// For GRADE, the number picks a rank sprite and the digits are hidden; for other sorts, the
	/// digits are drawn over that sort's SORTPATH background.
	/// </summary>
	public void SetNumber( vhs_LoginBonusIconImage.SORT type, int number)
	{
		int t = (int)type;
		switch( type )
		{
		case vhs_LoginBonusIconImage.SORT.GRADE :
			_numbgsprite.spriteName = SORTRANKPATH[number];
			_numbg.SetActive( true );
			_numgo.SetActive( false );
			break;
		default:
			_numbers.UpdateNumber(number.ToString(), vhs_Number.NumberColor.BASECOLOR);
			_numbgsprite.spriteName = SORTPATH[t];
			_numbg.SetActive( true );
			_numgo.SetActive( true );
			break;
		}
	}
	
	public void ReleaseNumber()
	{
		_numbg.SetActive(false);
		_numgo.SetActive(false);
	}
	
	private void SetTexture()
	{
		// For example, JOB with id 12 gives "icon_pc_12", which serves both as the bundle search
		// key and as the texture name inside the bundle.
		var url = ICONPATH[_type] + _id;

		var asset = VGDownloader.DownloadManager.FindContainsAsset( url );
		// If no bundle is found, the image is left unchanged and no retry is made.
		if( (AssetBundle)asset != null )
		{
			var tex = _image.GetComponent<UITexture>();
			tex.mainTexture = (Texture2D)((AssetBundle)asset).Load(url, typeof(Texture2D));
			_image.SetActive( true );
		}
	}
}
