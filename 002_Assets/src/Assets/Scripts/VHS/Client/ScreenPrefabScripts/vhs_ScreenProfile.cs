/*
 * Shows the player's profile on three tabs. CreateScreen loads the heroine's standing image,
 * caches the three tab panels and requests user data. The reply handler builds the base screen and
 * requests the grade data, and the grade reply fills every label through UpDateLabel. A failed
 * request at either step still builds the base screen but skips the remaining steps, with
 * ReturnToSubMenu passed to the error check. ButtonClicked switches tabs so that one panel is
 * active at a time, or returns to the sub menu.
 */
using UnityEngine;

public class vhs_ScreenProfile : vhs_ScreenBase
{
//=============================================================================
// .NET
//-----------------------------------------------------------------------------

//=============================================================================
// CONST
//-----------------------------------------------------------------------------
	private const	string		_TAB_PASS				= "Camera/Anchor/Panel_Menu/Panel_Tab/Tabs/Panel_Profile_";
	private const	int			_TAB_NUM				= 3;

//=============================================================================
// STRUCT
//-----------------------------------------------------------------------------

//*****************************************************************************
// PARAMETER
//*****************************************************************************

	//==========================================================================
	// INSTANCE
	//--------------------------------------------------------------------------
	// タブのパネル
	GameObject[]	_Tab_Panel = new GameObject[_TAB_NUM];

	// Use this for initialization
	public override void CreateScreen()
	{
		int heroine = vhs_DataPool.root.GetMusumeBaseID();
		staticdata.character heroineData = vhs_DataPool.root.GetCharacterDataFromID(heroine);
		// Without character data for the heroine ID, the texture keeps its prefab image; otherwise
		// the first entry of stand_graid is loaded.
		if( heroineData != null )
		{
			UITexture texture = GameObject.Find("Camera/Anchor/Panel_Menu/Panel_Image/Texture").GetComponent<UITexture>();
			texture.mainTexture = (Texture)VGDownloader.DownloadManager.GetTextureLoader()(heroineData.stand_graid[0], string.Empty);
			texture.MakePixelPerfect();
		}
		
		//背景画像で仮実装
		GameObject _image = transform.Find("Camera/Anchor/Panel_Menu/Panel_Image/Texture").gameObject;
		// Set after MakePixelPerfect, so this scale is the one that remains; the negative X flips
		// the image horizontally.
		_image.transform.localScale = new Vector3(-480f, 900, 1f);
	
		// タブのパネルを取得
		int index = 0;
		foreach (GameObject obj in _Tab_Panel)
		{
			// Slot 0 gets Panel_Profile_1 and so on, up to slot 2 and Panel_Profile_3, matching
			// the tab order ButtonClicked uses.
			_Tab_Panel[index] = transform.Find(_TAB_PASS + (index + 1).ToString()).gameObject;
			index++;
		}

		// base.CreateScreen is not called here; it waits for this request's reply in
		// onUpdateUserData.
		vhs_Controller.root.networkController.GetUserData(onUpdateUserData);
	}
	
	/// <summary>
	/// Copies the cached user and grade values into labels and adds unit suffixes such as 人, 勝 and
	/// 敗; it runs only after both requests have succeeded.
	/// </summary>
	private void UpDateLabel()
	{
		//-----------------------------
		// TAB1
		//-----------------------------
		transform.Find	("Camera/Anchor/Panel_Menu/Panel_Tab/Tabs/Panel_Profile_1/HighScore/Label")			.GetComponent<UILabel>().text = "" + DATAPOOL.root.user_grade_result.max_score;
		transform.Find	("Camera/Anchor/Panel_Menu/Panel_Tab/Tabs/Panel_Profile_1/PlayerName/Label")			.GetComponent<UILabel>().text = "" + DATAPOOL.root.userdata.name;
		transform.Find	("Camera/Anchor/Panel_Menu/Panel_Tab/Tabs/Panel_Profile_1/SchoolLevel/Label")			.GetComponent<UILabel>().text = "" + DATAPOOL.root.userdata.level;
		transform.Find	("Camera/Anchor/Panel_Menu/Panel_Tab/Tabs/Panel_Profile_1/TrainingNumber/Label")		.GetComponent<UILabel>().text = "" + DATAPOOL.root.userdata.rank + "人";
		
		//-----------------------------
		// TAB2
		//-----------------------------
		transform.Find	("Camera/Anchor/Panel_Menu/Panel_Tab/Tabs/Panel_Profile_2/Defeat/Label")				.GetComponent<UILabel>().text = "" + DATAPOOL.root.user_grade_result.growth_total_lose + "敗";
		transform.Find	("Camera/Anchor/Panel_Menu/Panel_Tab/Tabs/Panel_Profile_2/Victories/Label")				.GetComponent<UILabel>().text = "" + DATAPOOL.root.user_grade_result.growth_total_win + "勝";
		
		//-----------------------------
		// TAB3
		//-----------------------------
		transform.Find	("Camera/Anchor/Panel_Menu/Panel_Tab/Tabs/Panel_Profile_3/Defeat/Label")				.GetComponent<UILabel>().text = "" + DATAPOOL.root.user_grade_result.event_total_lose + "敗";
		transform.Find	("Camera/Anchor/Panel_Menu/Panel_Tab/Tabs/Panel_Profile_3/Victories/Label")				.GetComponent<UILabel>().text = "" + DATAPOOL.root.user_grade_result.event_total_win + "勝";
		
		transform.Find	("Camera/Anchor/Panel_Menu/Panel_Tab/Tabs/Panel_Profile_3/HighestPoint /Label")			.GetComponent<UILabel>().text = "" + DATAPOOL.root.user_grade_result.max_win_point.theme_name + "  " + DATAPOOL.root.user_grade_result.max_win_point.win_point + "ポイント";

		// A rank of 0 means no ranking and shows "-"; otherwise theme and rank are joined, e.g.
		// theme "A" with rank 5 gives "A  5位".
		if( DATAPOOL.root.user_grade_result.max_rank.rank == 0 )
		{
			transform.Find( "Camera/Anchor/Panel_Menu/Panel_Tab/Tabs/Panel_Profile_3/HighestRanking/Label").GetComponent<UILabel>().text = "-";
		}
		else
		{
			transform.Find	("Camera/Anchor/Panel_Menu/Panel_Tab/Tabs/Panel_Profile_3/HighestRanking/Label")	        .GetComponent<UILabel>().text = "" + DATAPOOL.root.user_grade_result.max_rank.theme_name + "  " + DATAPOOL.root.user_grade_result.max_rank.rank + "位";
		}
	}

	private void ButtonClicked(string btnname )
	{
		switch(btnname)
		{
		case "Button_Back":
			vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_SUBMENU );
			break;
		case "Tab_01":
			Debug.Log( "TAB_1" );
			// Each tab case activates its own panel and deactivates the other two.
			_Tab_Panel[0].SetActive( true );
			_Tab_Panel[1].SetActive( false );
			_Tab_Panel[2].SetActive( false );
			break;
		case "Tab_02":
			Debug.Log( "TAB_2" );
			_Tab_Panel[0].SetActive( false );
			_Tab_Panel[1].SetActive( true );
			_Tab_Panel[2].SetActive( false );
			break;
		case "Tab_03":
			Debug.Log( "TAB_3" );
			_Tab_Panel[0].SetActive( false );
			_Tab_Panel[1].SetActive( false );
			_Tab_Panel[2].SetActive( true );
			break;
		}
	}

	/// <summary>
	/// Dialog callback: releases the common dialog for any button, and only Button_Ok goes on to
	/// the code confirmation screen.
	/// </summary>
	public void OnUseItem( string btnname )
	{
		vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON );
		switch(btnname)
		{
		case "Button_Ok":
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_CODECONFIRM);
			break;
		}
	}
	
	/// <summary>
	/// Dialog callback: releases the common dialog and opens the item list, whatever button was
	/// pressed.
	/// </summary>
	public void OnUpdateItem( string btnname )
	{
		vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON );
		vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_ITEMLIST);
	}

	void onUpdateUserData( string result )
	{
		// On an error the base screen is still built, but the grade request is not sent.
		if( CheckNetworkError( result, ReturnToSubMenu ) )
		{
			base.CreateScreen();
			return;
		}
		
		base.CreateScreen( );
		vhs_Controller.root.networkController.GetUserGrade( onUpdateUserGrade );
	}
	
	void onUpdateUserGrade( string result )
	{
		if( CheckNetworkError( result, ReturnToSubMenu))
		{
			base.CreateScreen( );
			return;
		}
		
		// Labels are filled only on this path, after both replies have passed the error check.
		UpDateLabel ();
	}
}
