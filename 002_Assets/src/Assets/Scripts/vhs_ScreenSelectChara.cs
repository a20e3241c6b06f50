/*
 * Shows a horizontally scrolling row of characters, 640 units apart, for choosing which one to
 * create. After the list is fetched or read from cache, it places one prefab per character, shows
 * a full image for usable ones and a black silhouette for others, and scrolls the panel to the
 * preselected id. From OnFinishScreen on, Update reads the panel offset each frame to work out the
 * centered character. That character's text, the arrows, the Decide button and the new icon follow
 * it, and Decide stores its id in makingmusumeid.
 */
using UnityEngine;

public class vhs_ScreenSelectChara : vhs_ScreenBase 
{
	/// <summary>
	/// Spacing between characters and also the clip width, so one character fills the view.
	/// </summary>
	private const float	BETWEEN_CHARA = 640.0f;

	public GameObject _prefabChara;
	public GameObject _newicon;

	private GameObject[]	_chara;
	private UIPanel			_panel;
	private GameObject		_arrowL;
	private GameObject		_arrowR;
	private UILabel			_detaillabel;
	private UIButton		_button;
	private staticdata.character[]		_data;
	private int _selectid;

	/// <summary>
	/// Set in OnFinishScreen; until then Update does nothing, so the centered character is not
	/// tracked during screen setup.
	/// </summary>
	private bool _selectcharacterinitialize;
	/// <summary>
	/// Set only when the list is fetched from the network; it gates the tutorial message in
	/// OnFinishScreen.
	/// </summary>
	private bool _viewtutorialmessage;

	//--------------------------------------------------------------------------------------
	/*  初期化します.
	*/
	//--------------------------------------------------------------------------------------
	public override	void	CreateScreen()
	{
		//娘を作ることができるようにするため、ダミーデータをつくる。
		if ( ( DATAPOOL.root.userdata != null ) && ( DATAPOOL.root.userdata.rank == 2 ) ) {
			// A rank 2 user has id 2 preselected.
			vhs_DataCommon.root.makingmusumeid = 2;
		}

		if(vhs_DataCommon.root.updateSelectCharacter)
		{
			_viewtutorialmessage = true;
			// The flag is cleared inside the callback, so later visits use the cached data.
			vhs_Controller.root.networkController.GetSelectableCharacter(OnGetSelectableCharacter);
			return;
		}
		OnGetSelectableCharacter();

	}
	private void OnGetSelectableCharacter(string result = "")
	{
		vhs_DataCommon.root.updateSelectCharacter = false;

		_newicon.SetActive(false);

		_arrowL		= this.transform.Find("Camera/Anchor/Button_Common/Sprite_Arrow_L").gameObject;
		_arrowR		= this.transform.Find("Camera/Anchor/Button_Common/Sprite_Arrow_R").gameObject;

		_panel 		= this.transform.Find("Camera/Anchor/Panel").GetComponent<UIPanel>();
		_detaillabel= this.transform.Find("Camera/Anchor/Panel_Label/Label_Text").GetComponent<UILabel>();
		_button		= this.transform.Find("Camera/Anchor/Button_Common/Button_Decide").GetComponent<UIButton>();

		GameObject	parentchara	= this.transform.Find("Camera/Anchor/Panel").gameObject;

		_data		= DATAPOOL.root.sd_character;
		_chara		= new GameObject[_data.Length];

		for(int i=0; i<_data.Length; i++)
		{
			_chara[i]			= NGUITools.AddChild( parentchara, _prefabChara );
			NGUITools.SetLayer( _chara[i], parentchara.layer );

			// Character i sits at x = i * 640, e.g. index 2 at 1280.
			_chara[i].transform.localPosition   = new Vector3(i*BETWEEN_CHARA, 0.0f, 0.0f);

			// Uses the first entry of stand_graid as the image name.
			string imagename	= _data[i].stand_graid[0];

		
			GameObject image	=_chara[i].transform.Find("Image").gameObject;
			GameObject shadow	=_chara[i].transform.Find("Image_Shadow").gameObject;

			if( CheckUse(_data[i].ID) )
			{	
				image.GetComponent<UITexture>().mainTexture = VGDownloader.DownloadManager.GetTextureLoader()(imagename, string.Empty);
				image.GetComponent<UITexture>().MakePixelPerfect();
				shadow.SetActive(false);
			}else
			{
				shadow.GetComponent<UITexture>().mainTexture = VGDownloader.DownloadManager.GetTextureLoader()(imagename, string.Empty);
				shadow.GetComponent<UITexture>().MakePixelPerfect();
				image.SetActive(false);

				// Zero duration tints the silhouette pure black at once.
				TweenColor.Begin( shadow, 0.0f, new Color32(0x00, 0x00, 0x00, 0xff) );
			}
		}

		_selectid	= vhs_DataCommon.root.makingmusumeid;
		// GetIndex returns -1 for an unknown id; the panel then sits at x 640, the offset in
		// GetViewCharaNumber is -640 and index 0 gets centered.
		int index	= GetIndex(_selectid);

		// Shifting the panel left by index * 640 while centering the clip on index * 640 shows
		// that character, e.g. index 2 gives panel x -1280 and a 640 by 1200 clip centered at
		// 1280.
		_panel.transform.localPosition 	= new Vector3(-index*BETWEEN_CHARA, .0f, 0.0f);
		_panel.GetComponent<UIPanel>().clipRange = new Vector4(index*BETWEEN_CHARA, 0.0f, BETWEEN_CHARA, 1200);
		
		GetViewCharaNumber();

		base.CreateScreen();
	}

	public override void OnFinishScreen()
	{
		_selectcharacterinitialize	= true;
		
		// The tutorial plays only for rank 2 users who arrived through a fresh fetch.
		if( (DATAPOOL.root.userdata!=null) && (DATAPOOL.root.userdata.rank==2) && _viewtutorialmessage  )
		{
			//チュートリアルステージのセリフ 
			vhs_EventController.root.PlayTutorialAdventure(1101);
		}
	}


	private int	GetIndex(int id)
	{
		// Linear search over the static character table; -1 when the id is absent.
		for(int i=0, max=_data.Length; i<max; i++)
		{
			if(id == _data[i].ID) return i;
		}

		return -1;
	}

	private bool CheckUse(int id)
	{
		//白衣は使えるキャラ
		if( id == 1 ) return true;

		// Apart from id 1, a character is usable only if its id is listed in girl_id_enum_result.
		if(DATAPOOL.root.girl_id_enum_result==null) 	return false;
		if(DATAPOOL.root.girl_id_enum_result.Length==0)	return false;

		for(int i=0, max=DATAPOOL.root.girl_id_enum_result.Length; i<max; i++)
		{
			if(id== DATAPOOL.root.girl_id_enum_result[i])	 return true;
		}
		return false;
	}

	private bool CheckNewCharacter( int id )
	{

		// Any missing level of new_selection data means the character is not new.
		if( DATAPOOL.root.userdata               == null )	return false;
		if( DATAPOOL.root.userdata.new_selection == null )	return false;
		if( DATAPOOL.root.userdata.new_selection.character == null )	return false;
		if( DATAPOOL.root.userdata.new_selection.character.Length == 0 ) return false;

		int				i;
		for( i = 0; i < DATAPOOL.root.userdata.new_selection.character.Length; i++ ) {
			if( id == DATAPOOL.root.userdata.new_selection.character[i] ) {
				return true;
			}
		}  


		return false;
	}

	public void	ButtonClicked(string btnname)
	{
		switch( btnname )
		{
		case "Button_Decide"	:
			//Datacommonに娘idを書き込み
			vhs_DataCommon.root.makingmusumeid = _selectid;
			
			vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_MUSUME_NAME_ENTRY );
			break;
		}
	}



	//--------------------------------------------------------------------------------------
	/*  表示しているキャラを求めます.
	*/
	//--------------------------------------------------------------------------------------
	private void	GetViewCharaNumber()
	{
		// Converts the panel offset to a scroll position, e.g. panel x -700 gives 700.
		int	x	= (int)(-1.0f*_panel.transform.localPosition.x);

		if( x <= 0 ) 
		{
			SetCenterCharacter(0);
			return;
		}

		// Picks the first character whose 640-wide slot, center plus or minus 320, contains the
		// position; 700 falls in 320..960, so index 1.
		for(int i=0; i<_data.Length; i++)
		{
			if( (_chara[i].transform.localPosition.x-320.0f) <= x )
			{
				if( x <= (_chara[i].transform.localPosition.x+320.0f) )
				{
					SetCenterCharacter(i);
					return;
				}
			}
		}
		// Positions past every slot fall back to the last character.
		SetCenterCharacter(_data.Length-1);
	}

	private void	SetCenterCharacter(int index)
	{
		_detaillabel.text	= _data[index].chara_text;
		_selectid			= _data[index].ID;

		//矢印の処理
		if(index==0)
		{
			_arrowL.SetActive(false);
			_arrowR.SetActive(true);
		}else if(index==(_data.Length-1))
		{
			_arrowL.SetActive(true);
			_arrowR.SetActive(false);
		}else
		{
			_arrowL.SetActive(true);
			_arrowR.SetActive(true);
		}
		

		// Decide is enabled only for usable characters, so a silhouette can be centered but not
		// chosen.
		if( CheckUse( _selectid ) )
		{
			_button.isEnabled	= true;
		}else
		{
			_button.isEnabled	= false;
		}
		
		//NEWアイコンの処理
		if(CheckNewCharacter(_selectid))
		{
			_newicon.SetActive(true);
		}else{
			_newicon.SetActive(false);
		}

	}
	
	
	private void	Update()
	{
		if( !_selectcharacterinitialize ) return;

		// Recomputed every frame so the label, arrows and buttons follow the player's dragging.
		GetViewCharaNumber();
	}
}
