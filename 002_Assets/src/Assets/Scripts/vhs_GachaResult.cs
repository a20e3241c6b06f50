/*
 * Builds the gacha result dialog. CreateScreen looks up the static item for each lottery result
 * and stacks one row per item 210 units apart. Each row gets a name, an icon and five stat
 * numbers, and the window and OK button are then sized and placed to fit. OpenScreen pops the
 * dialog's target objects in with a short fade and scale and reports the open once. OK closes the
 * dialog, releases the background, records the gacha id and returns to the gacha list screen.
 */
using UnityEngine;

public class vhs_GachaResult : vhs_DialogBase
{
    //==================================================
    //	const
    //==================================================
    private const string _LABEL_ITEM = "Item_";
    private const float _BETWEEN_ITEM = 210.0f;
    private const int _PARAM_NUM = 5;
    public GameObject _iconimage;
    //==================================================
    //	var
    //==================================================
    public GameObject _prefabResultItem;
    private GameObject[] _item;

    //==================================================
    //	vhs_DialogBase
    //==================================================
    public override void CreateScreen(System.Action<string> listener = null)
    {
        // The row count comes from vhs_GachaCheck, and the lottery result must hold at least that
        // many entries.
        int _item_num = vhs_GachaCheck.GetGachaCount();

        staticdata.item[] _data = new staticdata.item[ _item_num ];
        for ( int cnt = 0; cnt < _data.Length; cnt ++ ){
            _data[ cnt ] = vhs_DataPool.root.GetSDItemID( DATAPOOL.root.gacha_exec_result.lottery[ cnt ].id );
        }

        GameObject _base = transform.Find("Anchor/DragPanel/Panel_Item").gameObject;
        _item = new GameObject[ _item_num ];
        for ( int cnt = 0; cnt < _item.Length; cnt ++ ){
            _item[ cnt ] = NGUITools.AddChild( _base, _prefabResultItem );
            _item[ cnt ].name = _LABEL_ITEM + cnt.ToString("D2");
            // Rows go downward from y 0, so row 2 sits at y -420.
            _item[ cnt ].transform.localPosition = new Vector3( 0, _BETWEEN_ITEM * cnt * -1.0f, 0 );
            SetItemData( _item[ cnt ], _data[ cnt ] );

//チュートリアル用の特定アイテム回収
vhs_DataPool.root.AddTutorialEquip( _data[ cnt ].ID );
        }

        //gameobject初期化

        GameObject _window = transform.Find("Anchor/DragPanel/Panel_Window/Sprite_Window").gameObject;
        // The window height grows with the rows: 1 item gives 380, and 10 items give 2270.
        _window.transform.localScale = new Vector3( 640, 170.0f + _BETWEEN_ITEM * _item.Length, 1 );

        GameObject _button = transform.Find("Anchor/DragPanel/Panel_Button/Button_Ok").gameObject;
        // Keeps the button below the last row: 1 item puts it at y -140, and 3 items at y -560.
        _button.transform.localPosition = new Vector3( 0, 70.0f + _BETWEEN_ITEM * _item.Length * -1.0f, 0 );

        // With a single row there is nothing to scroll, so the drag component is removed.
        // Otherwise the drag panel is moved up to y 100.
        if ( _item.Length == 1 ){
            Destroy( transform.Find("Anchor/DragPanel").GetComponent<UIDraggablePanel>() );
        } else {
            GameObject _dpanel = transform.Find("Anchor/DragPanel").gameObject;
            _dpanel.transform.localPosition = new Vector3( 0, 100, 0 );
        }
        base.CreateScreen( listener );
    }

    public override void OpenScreen()
    {
        // Without targets nothing animates and OnOpenScreen is never reached.
        if( _targetgo == null ){ Debug.Log("vhs_DialogBase.OpenScreen( _targetgo == null )" ); return; }

        bool first = false;

        for (int i = 0; i < _targetgo.Length; i++)
        {
            GameObject go = _targetgo[i];
            // Animation stops at the first null entry; later entries are not touched.
            if (go == null) break;

            // The zero-duration tweens snap alpha and scale to 0 before the 0.1 second tweens
            // raise them to 1, so each pop-in starts from invisible.
            TweenAlpha.Begin( go, 0, 0);
            TweenAlpha tweenAlpha = TweenAlpha.Begin( go, 0.1f, 1f);

            Vector3 SCL_01 = new Vector3( 0f, 0f, 0f);
            Vector3 SCL_02 = new Vector3( 1f, 1f, 1f);
            TweenScale.Begin( go, 0f, SCL_01);
            TweenScale tweenScale = TweenScale.Begin( go,  0.1f, SCL_02);	
            tweenScale.method = UITweener.Method.EaseOut;

            // Only the first target's fade calls OnOpenScreen, so it fires once however many
            // targets there are.
            if ( first == false ){
                first = true;
                tweenAlpha.onFinished = delegate{
                    OnOpenScreen();
                };
            }
        }
    }

    //==================================================
    //	Callback
    //==================================================
    protected override void ButtonClicked(string btnname)
    {
        switch (btnname){
        case "Button_Ok":
            vhs_Controller.root.mainStatus.ReleaseMainMenuDisabled();
            vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_GACHA_RESULT );
            vhs_Controller.root.mapController.ReleaseBg();
            // Passes the id of the gacha just drawn to vhs_DataGacha before switching to the list
            // screen.
            vhs_DataGacha.root.SetNextStepGachaId( DATAPOOL.root.gacha_exec_result.gacha_id );
            vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_GACHALIST );
            break;
        }
        return;
    }
    //==================================================
    //	Method
    //==================================================
    private void SetItemData( GameObject item, staticdata.item data ){

        UILabel label = item.transform.Find( "Label/Name" ).GetComponent<UILabel>();
        label.text = data.item_name;

        GameObject teximg = item.transform.Find("Image").gameObject;
        GameObject icon = NGUITools.AddChild( teximg, _iconimage );
        NGUITools.SetLayer( icon, teximg.layer );

        vhs_IconImage icon_img = icon.GetComponent<vhs_IconImage>();
        icon_img.Initialize( vhs_IconImage.TYPE.ITEM );
        icon_img.SetButtonDisabled();
        icon_img.SetImage( data.itemicon );

        // Each item needs equip data with at least _PARAM_NUM add entries. Param_00 to Param_04
        // show add[0] to add[4].
        staticdata.equip param = vhs_DataPool.root.GetEquipFromID( data.ID );
        for ( int cnt = 0; cnt < _PARAM_NUM; cnt ++ ){
            item.transform.Find("Number/Param_" + cnt.ToString("D2")).GetComponent<vhs_Number>().
                UpdateNumber( param.add[ cnt ].num.ToString(), vhs_Number.NumberColor.BASECOLOR );
        }
    }
}
