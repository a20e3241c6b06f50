/*
 * Shows the available gachas as banner buttons. CreateScreen shows the coin balance, then takes
 * one of two paths. At tutorial phase 21 it builds a single tutorial button. Otherwise it starts a
 * network chain (gacha list, then festival enum), whose second callback keeps one gacha per list
 * value and builds the buttons. InitButtonList creates and places the buttons, and UpdateItems
 * fills their text and banners. Tapping a button looks up the gacha from the ID in its name and
 * opens the check dialog. _data, _viewlist and _buttonnum must stay in step, since button n shows
 * _data[n].
 */
using UnityEngine;
using System.Collections.Generic;

public class vhs_ScreenGachaList : vhs_ScreenBase
{
	//==================================================
	//	const
	//==================================================
    private const int _BUTTON_VIEW_NUM  = 1;
    /// <summary>
    /// Seeded into _viewlist, so any gacha whose list value is 999 counts as already shown and
    /// never gets a button.
    /// </summary>
    private const int _DUMMY_ID = 999;
    private const int _TYPE_TUTORIAL = 99;
    private const int _MAX_MENU_NUM = 7;
    private const float _BUTTON_BETWEEN = -420.0f;
    private const string _BUTTON_LABEL  = "Menu_";
    private const string _ICON_MONEY_IOS = "icon_ios_coin_line";
    private const string _ICON_MONEY_ANDROID = "icon_moba_coin_line";
    private int _buttonnum;
	//==================================================
	//	var
	//==================================================
	public GameObject   _prefabButton;
    private GameObject _panelM;
    private GameObject[] _buttonGacha;
    /// <summary>
    /// Static so the static UpdateBoard can reach it; it holds the number display of the most
    /// recently created screen.
    /// </summary>
    private static vhs_Number _coin;
    private staticdata.gacha[] _sddata;
    private List<staticdata.gacha> _data;
    private List<int> _viewlist;


    //==================================================
    //	vhs_ScreenBase
    //==================================================
	public override void CreateScreen(){

        SetMoneyTexture( _ICON_MONEY_ANDROID );
        transform.Find("Camera/Anchor_Top_Button/Panel/Button_ClosedBeta").gameObject.SetActive(false);

        _sddata = DATAPOOL.root.sd_gacha;

        _data = new List<staticdata.gacha>();
        _viewlist = new List<int>();
        _viewlist.Add( _DUMMY_ID );

        _panelM = transform.Find("Camera/Anchor/Panel_Menu").gameObject;
        _coin = transform.Find("Camera/Anchor_Top/Panel/Number/Numbers_Point").GetComponent<vhs_Number>();
        // UpdateBoard is handed over as the callback that redraws the coin count.
        vhs_Mobage.root.UpdateBalance( UpdateBoard );

        // Phase 21 skips the network and shows only the gacha with ID 9999.
        if( vhs_Controller.root.tutorialController.GetPhase() == 21 ){
            _buttonnum = _BUTTON_VIEW_NUM;
            _data.Add( vhs_DataPool.root.GetGachaDataFromID( 9999 ) );
            InitButtonList();

            base.CreateScreen();
        } else {
            vhs_Controller.root.mainStatus.SetMainMenuSelected( vhs_MainStatus.MENU.SHOP );
            // OnNetworkResult continues the chain when the list request answers.
            vhs_Controller.root.networkController.GetGachaList( OnNetworkResult );
        }
	}

    private void InitButtonList(){
        //取得したデータを基にボタンを生成

        _buttonGacha = new GameObject[ _buttonnum ];
        for( int cnt = 0; cnt < _buttonnum; cnt ++ ){
            _buttonGacha[ cnt ] = NGUITools.AddChild( _panelM, _prefabButton );
            // The name carries the gacha ID without padding, such as Menu_12, which ButtonClicked
            // parses back.
            _buttonGacha[ cnt ].name = _BUTTON_LABEL + _data[ cnt ].ID;
            // Buttons step down by 420, so the third button sits at y -840.
            _buttonGacha[ cnt ].transform.localPosition = new Vector3( 0, cnt * _BUTTON_BETWEEN, 0 );
        }

        //ガチャ詳細情報を反映

        UpdateItems();

        _panelM.GetComponent<UIPanel>().clipRange = new Vector4( 0, -143.0f, 640, 700 );
        //パネル設定
        if ( _buttonGacha.Length <= 1 ){
Destroy( transform.Find("Camera/Anchor/Panel_Menu").gameObject.GetComponent<UIDraggablePanel>() );
Destroy( transform.Find("Camera/Anchor/Panel_Menu").gameObject.GetComponent<UIGrid>() );
if ( _buttonGacha.Length > 0 ){
_buttonGacha[0].transform.localPosition = new Vector3( 0, -120, 0 );
}
        }
    }

    private void UpdateItems(){
        //コイン枚数
        _coin.UpdateNumber( vhs_TextFunction.AddComma( vhs_Mobage.root.GetBalance() ), vhs_Number.NumberColor.BASECOLOR );
        for( int cnt = 0; cnt < _buttonnum; cnt ++ ){

            GameObject gaugebase = _buttonGacha[ cnt ].transform.Find("Label/Label_Limit").gameObject;
            gaugebase.SetActive( false );
            //詳細
            UILabel detail = _buttonGacha[ cnt ].transform.Find("Label/Label_Detail").gameObject.GetComponent<UILabel>();
            detail.text = _data[ cnt ].text;
            detail.transform.localPosition = new Vector3( 0, -180.0f, 0 );
//============================================================================
//	バナー画像設定
//============================================================================
            UITexture texgo = _buttonGacha[ cnt ].transform.Find("Texture").GetComponent<UITexture>();
            int texnum = _data[ cnt ].graphic_id;
            // A graphic_id of 7 gives "button_gacha_banner_007".
            string TexName = "button_gacha_banner_" + texnum.ToString("D3");

            texgo.mainTexture = VGDownloader.DownloadManager.GetTextureLoader()( TexName, string.Empty );
        }

    }

	//==================================================
	//	Callbask
	//==================================================
    public void ButtonClicked(string btnname)
    {

        if( btnname.IndexOf( _BUTTON_LABEL ) != -1 ){
            // Parses the text after "Menu_" as the ID: "Menu_12" gives 12. A rest that is not a
            // number makes int.Parse throw.
            int _ID = int.Parse( btnname.Substring( _BUTTON_LABEL.Length ) );
            // The lookup searches the full static table rather than _data, and yields null for an
            // unknown ID.
            vhs_DataGacha.root.data = GetGachaDataFromID( _ID );
            vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_GACHA_CHECK );
            return;
        }

        switch (btnname)
        {
        case "Button_Back"://back button
            vhs_Controller.root.mainStatus.ReleaseMainMenuDisabled();
            vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_MAP );
            break;
        case "Button_ClosedBeta":
            break;
        }
    }

    private void OnNetworkResult( string result ){
        // When CheckNetworkError returns true the chain stops here, and the screen is finished
        // without buttons.
        if( CheckNetworkError( result, ReturnToMap ) == true ){
            base.CreateScreen();
            return;
        }

        vhs_Controller.root.networkController.GetFestivalEnum( OnNetworkResult_Fes );
    }

    private void OnNetworkResult_Fes( string result ){

        if( CheckNetworkError( result, ReturnToMap ) == true ){
            base.CreateScreen();
            return;
        }
        vhs_DataGacha.root.data_event = DATAPOOL.root.themebattle_event_enum_result.eventTheme_found;
        staticdata.gacha[] _gachadata = DATAPOOL.root.gacha_enum_result.gacha_found;
        // The count restarts here, but _data and _viewlist keep whatever CreateScreen put in them.
        _buttonnum = 0;

        for ( int cnt = 0; cnt < _gachadata.Length; cnt ++ ){
            // List value 99 marks tutorial gachas, which are never listed here.
            if ( _gachadata[ cnt ].list == _TYPE_TUTORIAL ){ continue; }

            // Only the first gacha of each list value gets a button. List values 1, 1, 2 give two
            // buttons: the first list-1 gacha and the list-2 gacha.
            if( _viewlist.IndexOf( _gachadata[cnt].list ) == -1 ){
                _buttonnum ++;
                _data.Add( _gachadata[ cnt ] );
                _viewlist.Add( _gachadata[ cnt ].list );
            }
        }

        InitButtonList();

        //期間限定ガチャからガチャリストに戻ってきた時にガチャを再表示する為の分岐
        if( vhs_DataGacha.root.lastGachaID != -1 ){
            // Reopens the check dialog for the remembered gacha, then resets the id to -1 so this
            // happens only once.
            vhs_DataGacha.root.data = GetGachaDataFromID( vhs_DataGacha.root.lastGachaID );
            vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_GACHA_CHECK );
            vhs_DataGacha.root.lastGachaID = -1;
        }

        base.CreateScreen();
    }

    /// <summary>
    /// A linear search of sd_gacha by ID that returns null when no entry matches.
    /// </summary>
    private staticdata.gacha GetGachaDataFromID( int ID ){
        for(int cnt = 0; cnt < _sddata.Length; cnt ++ ){
            if ( ID == _sddata[ cnt ].ID ){
                return _sddata[ cnt ];
            }
        }

        return null;
    }

	//==================================================
	//	Method
	//==================================================

    static public void UpdateBoard( string result ){
        // The result string is ignored; the current balance is read again and shown with commas.
        _coin.UpdateNumber( vhs_TextFunction.AddComma( vhs_Mobage.root.GetBalance() ), vhs_Number.NumberColor.BASECOLOR );
    }

    private void SetMoneyTexture( string tex_name ){
        UITexture tex = transform.Find("Camera/Anchor_Top/Panel/icon").GetComponent<UITexture>();
        // Loads from Resources under icon_coin/; CreateScreen passes the Android icon name.
        tex.mainTexture = Resources.Load( "icon_coin/" + tex_name ) as Texture2D;
    }
}
