/*
 * Friend menu screen with three image buttons that lead to the friend list, recommendation and
 * search screens. CreateScreen builds one button per MenuList entry, names it by its index and
 * loads its two textures, and ButtonClicked maps those names back to screens. The array order in
 * CreateScreen is what ties each picture to its destination.
 */
using UnityEngine;

/// <summary>
/// フレンドメニュー画面クラス
/// </summary>
public class vhs_ScreenFriendMenu : vhs_ScreenBase {
	
	/// <summary>
	/// Holds the texture names of one menu button along with its label.
	/// </summary>
	private class MenuList{
		public string		_label;
		public string		_image;
		public string		_iconimage;
		
		public MenuList( string label, string image, string iconimage ){
			_label = label;
			_image = image;
			_iconimage = iconimage;
		}
	}
	
	private const int	   _BUTTON_NUM	= 3;
	private const string _BUTTON_LABEL	= "Button_";

	private GameObject			 _panelM;
	private GameObject[]		 _button;

	public GameObject	 _prefabButton;
	
  //--------------------
  // Publicメンバ関数
  //--------------------
  /// <summary>
  /// 生成
  /// </summary>
  public override void CreateScreen()
  {	
    _panelM		= transform.Find( "Camera/Anchor/Panel_Menu" ).gameObject;

    MenuList[] _menulist = {
      new MenuList( "フレンド一覧",           "menu_friend_list",         "icon_menu_08" ),
      new MenuList( "おすすめフレンド",       "friend_recommendation",    "icon_menu_25" ),
      new MenuList( "フレンド検索",           "menu_search_friend",       "icon_menu_26" ),
    };

    // Buttons are named Button_00, Button_01 and Button_02 from the array index, and ButtonClicked
    // matches these exact names, so reordering the array changes which screen each picture opens.
    _button = new GameObject[ _menulist.Length ];
    for( int i = 0; i < _menulist.Length; i++ ){
      _button[ i ]        = NGUITools.AddChild( _panelM, _prefabButton );
      // Puts the new button on the menu panel's layer.
      NGUITools.SetLayer( _button[ i ], _panelM.layer );
      _button[ i ].name   = _BUTTON_LABEL + i.ToString( "D2" );

      UITexture _texture = _button[ i ].transform.Find( "Image_Menu" ).GetComponent<UITexture>();
      // The downloader's texture loader is called with the asset name and the "menu_image" group,
      // for both the menu picture and the icon.
      _texture.mainTexture = VGDownloader.DownloadManager.GetTextureLoader()( _menulist[ i ]._image, "menu_image" );
      _texture = _button[ i ].transform.Find( "Image" ).GetComponent<UITexture>();
      _texture.mainTexture = VGDownloader.DownloadManager.GetTextureLoader()( _menulist[ i ]._iconimage, "menu_image" );
    }

    base.CreateScreen();
  }

  //--------------------
  // Privateメンバ関数
  //--------------------
  //--------------------
  // Callbackメンバ関数
  //--------------------
  public void ButtonClicked( string btnname )
  {
    switch( btnname ){
    case "Button_Back":   // メニューボタン
      // Back leads to the sub menu screen; names not listed here are ignored.
      vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_SUBMENU );
      break;

    case "Button_00":     // フレンド一覧ボタン
      vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_FRIENDLIST );
      break;

    case "Button_01":     // フレンド推薦ボタン
      vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_FRIENDRECOMMEND );
      break;

    case "Button_02":     // フレンド検索ボタン
      vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_FRIENDSEARCH );
      break;
    }
  }
}
