/*
 * Plays the gacha reveal animation. Every frame, Update paints random item icons into each slot
 * that is not yet settled, which gives a shuffling look. A tap on any button other than OK starts
 * StopAnim, which settles one slot at a time to the icon of the matching lottery result and
 * reschedules itself every 0.5 seconds. The shared counter _step divides settled slots (below it)
 * from shuffling ones. Once it reaches _GachaCount the OK button appears, and OK swaps this dialog
 * for the result dialog. CreateScreen must run first, since it caches the item table, the slots
 * and the OK button.
 */
using UnityEngine;
using System.Collections.Generic;

public class vhs_GachaEvent : vhs_DialogBase
{
    //==================================================
    //	var
    //==================================================
    private List<UITexture> _images;
    private GameObject _buttonOK;
    private bool _fstop;
    private int _step;
    /// <summary>
    /// Set from outside before CreateScreen. A value of 1 selects the single-slot "One" layout; any
    /// other value selects the "Ten" layout with that many slots.
    /// </summary>
    public static int _GachaCount;
    private staticdata.item[] _item_data_all;

    //==================================================
    //	Method
    //==================================================
    // Update is called once per frame
    void Update()
    {
        // Starting at _step leaves settled slots untouched, so only the unsettled slots keep
        // changing icon each frame.
        for ( int cnt = _step; cnt < _GachaCount; cnt ++ ){
            int _index = Random.Range( 0, _item_data_all.Length - 1 );
            int _iconid = _item_data_all[ _index ].itemicon;
            string TexName = "icon_item_" + _iconid;
            AssetBundle _tex = VGDownloader.DownloadManager.FindContainsAsset( TexName );
            if ( _tex != null ){
                _images[ cnt ].mainTexture = _tex.Load( TexName, typeof(Texture2D) ) as Texture2D;
            }
        }
        if ( _step == _GachaCount ){
            _buttonOK.SetActive( true);
        }
    }
    //==================================================
    //	vhs_DialogBase
    //==================================================
    public override void CreateScreen(System.Action<string> listener = null)
    {
        _item_data_all = DATAPOOL.root.sd_item;
        _buttonOK = transform.Find( "Anchor/Panel_Button/Button_OK" ).gameObject;
        _buttonOK.SetActive( false );
        _fstop = false;
        _step = 0;
        _images = new List<UITexture>();
        
        // For the other layout the slots are found by padded name: a count of 10 collects
        // Texture_00 to Texture_09.
        if ( _GachaCount == 1 ){
            transform.Find( "Anchor/Panel_Item/One" ).gameObject.SetActive( true );
            transform.Find( "Anchor/Panel_Item/Ten" ).gameObject.SetActive( false );
            _images.Add( transform.Find( "Anchor/Panel_Item/One/Texture" ).GetComponent<UITexture>() );
        } else {
            transform.Find( "Anchor/Panel_Item/One" ).gameObject.SetActive( false );
            transform.Find( "Anchor/Panel_Item/Ten" ).gameObject.SetActive( true );
            for ( int cnt = 0; cnt < _GachaCount; cnt ++ ){
                _images.Add( transform.Find( "Anchor/Panel_Item/Ten/Texture_" + cnt.ToString("D2") ).GetComponent<UITexture>() );
            }
        }
        base.CreateScreen();
    }
    protected override void ButtonClicked(string btnname)
    {
        switch (btnname){
        case "Button_OK":
            vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_GACHA_EVENT );
            vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_GACHA_RESULT );
            break;
        default:
            // _fstop makes only the first non-OK tap start the StopAnim chain; later taps return
            // here.
            if( _fstop){return;};
            _fstop = true;
            StopAnim();
            break;
        }
    }
    void StopAnim( string result = "" ){
        // Ends the chain once every slot is settled; Update then shows the OK button.
        if ( _step >= _GachaCount ){
            return;
        }
        // Slot _step gets the icon of lottery entry _step, so the lottery array must hold at least
        // _GachaCount entries.
        int ID = DATAPOOL.root.gacha_exec_result.lottery[ _step ].id;
        staticdata.item sd_data = vhs_DataPool.root.GetSDItemID( ID );
        string TexName = "icon_item_" + sd_data.itemicon;
        AssetBundle _tex = VGDownloader.DownloadManager.FindContainsAsset( TexName );

        if ( _tex != null ){
            _images[ _step ].mainTexture = _tex.Load( TexName, typeof(Texture2D) ) as Texture2D;
        }

        _step ++;
        // Each round adds a new vhs_Wait component and hands it StopAnim with 0.5f. With 10 slots,
        // slot 0 settles on the tap and slot 9 settles about 4.5 seconds later.
        vhs_Wait w = gameObject.AddComponent<vhs_Wait>();
        w.SetWait( 0.5f, StopAnim );

    }
}
