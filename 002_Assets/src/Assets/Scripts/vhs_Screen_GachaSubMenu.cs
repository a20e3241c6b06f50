/*
 * Plays the opening of the gacha sub-menu and routes its four menu buttons. CreateScreen hides
 * both panels and resets the menu counter. OnOpenScreen fades and slides in the image panel; when
 * that ends, OnFinishImage parks the menus at x 500. SetMoveMenu then slides the menus in one by
 * one, rescheduling itself every 0.1 seconds. The slide started for the last menu reports
 * FinishOpenScreen to the screen controller.
 */
using UnityEngine;

public class vhs_Screen_GachaSubMenu : vhs_ScreenBase
{
	//==================================================
	//	const
	//==================================================
	private const int	_MAX_MENU_NUM		= 4;
	//==================================================
	//	var
	//==================================================
    private GameObject _panelI;
    private GameObject _panelM;
    /// <summary>
    /// The index of the next menu to slide in. CreateScreen must reset it to 0, since SetMoveMenu
    /// stops once it runs past the last menu.
    /// </summary>
    private int _mindex;

	//==================================================
	//	Method
	//==================================================
    //===========================================================
    //	vhs_ScreenBase
    //===========================================================
    public override void CreateScreen(){
		_panelI = transform.Find( "Camera/Anchor/Panel_Image" ).gameObject;
		_panelM = transform.Find( "Camera/Anchor/Panel_Menu" ).gameObject;
        _panelI.SetActive( false );
        _panelM.SetActive( false );
        _mindex = 0;
        base.CreateScreen();

	}
	public override void OnOpenScreen()
	{
        _panelI.SetActive( true );
        TweenAlpha.Begin( _panelI, 0.0f, 0.0f );
        TweenAlpha.Begin( _panelI, 0.2f, 1.0f );

        Vector3 initPos = _panelI.transform.localPosition;
        // Snaps the panel to x -200, then eases it to x 0 over 0.2 seconds, keeping y and z.
        TweenPosition.Begin( _panelI, 0.0f, new Vector3( -200.0f, initPos.y, initPos.z ) );
        TweenPosition mono = TweenPosition.Begin( _panelI, 0.2f, new Vector3( 0.0f, initPos.y, initPos.z ) );
        mono.method = UITweener.Method.EaseOut;
        mono.onFinished = delegate( UITweener t )
        {
            OnFinishImage();
        };
	}
    //==================================================
    //	Method
    //==================================================
    private void OnFinishImage(){
        _panelM.SetActive( true );
        for( int cnt = 0; cnt < _MAX_MENU_NUM; cnt ++ ){
            // "Menu_0" plus cnt gives Menu_00 to Menu_03, the same names GetMenu builds with D2.
            GameObject menu = _panelM.transform.Find( "Menu_0" + cnt ).gameObject;
            Vector3 initPos = menu.transform.localPosition;
            TweenPosition.Begin( menu , 0.0f, new Vector3( 500, initPos.y, initPos.z ) );
        }

        SetMoveMenu();
    }

    private void SetMoveMenu( string result = "" ){
        GameObject menu = GetMenu( _mindex );
        // GetMenu returns null once no child of that name exists, which ends the rescheduling
        // chain.
        if ( menu == null ){
            return;
        }

        Vector3 initPos = menu.transform.localPosition;
        TweenPosition mono = TweenPosition.Begin( menu, 0.3f, new Vector3( 0.0f, initPos.y, initPos.z ) );
        _mindex ++;
        // Menus start at 0, 0.1, 0.2 and 0.3 seconds and each slides for 0.3 seconds.
        // FinishOpenScreen therefore runs about 0.6 seconds after the image settles.
        if ( _mindex == _MAX_MENU_NUM ){
            mono.onFinished = delegate( UITweener t )
            {
                vhs_Controller.root.screenController.FinishOpenScreen();
            };
        }

        // Each step adds a new vhs_Wait component to the menu panel and hands it SetMoveMenu with
        // 0.1f.
        vhs_Wait w = _panelM.AddComponent<vhs_Wait>();
        w.SetWait( 0.1f, SetMoveMenu );
    }

    public void ButtonClicked(string btnname)
    {
        switch (btnname)
        {
        case "Button_Back"://back button
            vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_MAP);
            break;
        // Menu_00 has no action.
        case "Menu_00":
            break;
        case "Menu_01":
            vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_GACHALIST);
            break;
        case "Menu_02":
            vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_SHOP );
            break;
        case "Menu_03":
            vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_TRADE);
            break;
        }
        return;
    }

    private GameObject GetMenu( int index ){
        Transform _menu_t = _panelM.transform.Find( "Menu_" + index.ToString("D2") );
        if ( _menu_t == null ){
            return null;
        }
        return _menu_t.gameObject;
    }
}
