/*
 * Shows the outcome of an adventure. CreateScreen copies the result parameters and reward item ids
 * from vhs_DataAdventure.root into inherited lists and sets the effect list, then hands off to the
 * base class to build the screen. Button_Ok writes the first five result parameters through
 * UpdateTutorialParam, re-enables the main menu and releases this dialog, while Button_Skip only
 * raises the inherited skip flag.
 */
using System;
using LitJson;
using UnityEngine;

public class vhs_DialogAdventureResult : vhs_DialogResultBase {
    private int[] _EFFECT_LIST = {0, 5, 12, 14, 16, 99};

    public override void CreateScreen( Action<string> listener = null ){
        // The effect list is assigned before base.CreateScreen runs.
        _effectList = _EFFECT_LIST;
        // Every result parameter is copied, so _param_list must be at least as long as
        // _resultparam or the indexing throws.
        for( int i = 0; i < vhs_DataAdventure.root._resultparam.Length; i++ ){
            _param_list[i] = vhs_DataAdventure.root._resultparam[i];
        }
        // With no item ids (null or empty), _item_id_list keeps whatever it held before.
        if( vhs_DataAdventure.root._resultitemid != null && vhs_DataAdventure.root._resultitemid.Length != 0 ){
            int num = vhs_DataAdventure.root._resultitemid.Length;
            int viewitem = 0;
            // The array is sized to the full id count so positions match the source, and a zero id
            // leaves its slot at the default 0.
            _item_id_list = new int[ num ];
            for( int i = 0; i < num; i++ ){
                int _item_id = vhs_DataAdventure.root._resultitemid[i];
                int _item_num = 1;
                if( _item_id == 0 ){
                    continue;
                }
                _item_id_list[i] = _item_id;
            }
        }
        base.CreateScreen( listener );
    }

    protected override void ButtonClicked( string btnname ){
        switch( btnname ){
        case "Button_Ok":
            // This assumes _resultparam holds at least five entries; result entry i goes to
            // tutorial parameter i.
            vhs_DataPool.root.UpdateTutorialParam(0, vhs_DataAdventure.root._resultparam[0]);
            vhs_DataPool.root.UpdateTutorialParam(1, vhs_DataAdventure.root._resultparam[1]);
            vhs_DataPool.root.UpdateTutorialParam(2, vhs_DataAdventure.root._resultparam[2]);
            vhs_DataPool.root.UpdateTutorialParam(3, vhs_DataAdventure.root._resultparam[3]);
            vhs_DataPool.root.UpdateTutorialParam(4, vhs_DataAdventure.root._resultparam[4]);
            vhs_Controller.root.mainStatus.ReleaseMainMenuDisabled();
            vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_ADVENTURE_RESULT);
            break;
        case "Button_Skip":
            _isSkip = true;
            break;
        }
    }
}
