/*
 * Builds the collection menu, two buttons from a fixed table, and routes clicks to the equipment
 * or job collection screens. Each button is named from its table index, and those names match the
 * Button_00 and Button_01 cases in ButtonClicked, so table order sets which screen each button
 * opens. The equipment button sets updateCollection, which makes that screen fetch fresh library
 * data.
 */
using UnityEngine;

public class vhs_ScreenCollectionMenu : vhs_ScreenBase 
{
	/// <summary>
	/// One menu entry: a label plus the names of the background texture and icon texture.
	/// </summary>
	private class	MenuList
	{
		public	string		_label;
		public	string		_image;
		public	string		_iconimage;
				
		public MenuList( string	label, string image, string iconimage )
		{
			_label 		= label; 
			_image 		= image; 
			_iconimage	= iconimage;
		}
	}

	private	const	string _BUTTON_LABEL	= "Button_";

	public GameObject 	_prefabButton;
	private GameObject 	_panelM;
	private	GameObject[]	_button;



	//--------------------------------------------------------------------------------------
	/*  初期化します.
	*/
	//--------------------------------------------------------------------------------------
	public override void CreateScreen()
	{
		// --------------------------------------------
		// ボタン作成
		// --------------------------------------------
		_panelM		= this.transform.Find("Camera/Anchor/Panel_Menu").gameObject;

		// Order here decides the button names: index 0 is Button_00, the equipment collection, and
		// index 1 is Button_01, the job collection.
		MenuList[] 	menudata		= 
			{
				new MenuList ("装備図鑑", "menu_book_equip", "icon_menu_32" ),
				new MenuList ("ジョブ図鑑", "menu_book_job", "icon_menu_31" )
			};

		_button		= new GameObject[menudata.Length];

			          
		for( int i = 0; i < menudata.Length; i++ )
		{
			_button[i]			= NGUITools.AddChild( _panelM, _prefabButton );
			NGUITools.SetLayer( _button[i], _panelM.layer );
			// Produces Button_00, Button_01, the exact strings ButtonClicked switches on.
			_button[i].name		= _BUTTON_LABEL + i.ToString("D2");

			UITexture	texture	= _button[i].transform.Find("Image_Menu").GetComponent<UITexture>();
			// GetTextureLoader returns a loader that is called right away with the texture name
			// and "menu_image".
			texture.mainTexture	= VGDownloader.DownloadManager.GetTextureLoader()( menudata[i]._image, "menu_image" );
			
			texture				= _button[i].transform.Find("Image").GetComponent<UITexture>();
			texture.mainTexture	= VGDownloader.DownloadManager.GetTextureLoader()( menudata[i]._iconimage, "menu_image" );
		}

		base.CreateScreen();
	}

	
	public void	ButtonClicked(string btnname)
	{
		switch( btnname )
		{
		case "Button_Back"	:
			vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_SUBMENU );
			break;

		case "Button_00"	:
			// Forces the equipment screen to request library data before building its list.
			vhs_DataCommon.root.updateCollection	= true;
			vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_COLLECTION_EQUIP );
			break;
			
		case "Button_01"	:
			// Leaves updateCollection as it is, so the job screen fetches only if the flag is
			// already set.
			vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_COLLECTION_JOB );
			break;
		}
	}
}
