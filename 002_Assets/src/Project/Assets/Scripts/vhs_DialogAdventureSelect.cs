/*
 * Offers up to three choice buttons for an adventure branch. CreateScreen finds the three buttons
 * and their labels, hides and blanks all of them, then shows one button for each non-null message
 * in vhs_DataAdventure.root._select._message, with its text passed through ReplaceText. A click
 * forwards the button name to the stored _listener, so the caller decides what each choice does,
 * and closing defers to the dialog controller.
 */
using System;
using LitJson;
using UnityEngine;
using static VGDownloader;

public class vhs_DialogAdventureSelect : vhs_DialogBase {
    private const int MAX_SELECT_NUM = 3;
    private GameObject[] _button;
    private UILabel[] _label;

    public override void CreateScreen( Action<string> listener = null ){
        _button = new GameObject[MAX_SELECT_NUM];
        _button[0] = transform.Find("Anchor/Common_Button/Button_0").gameObject;
        _button[1] = transform.Find("Anchor/Common_Button/Button_1").gameObject;
        _button[2] = transform.Find("Anchor/Common_Button/Button_2").gameObject;
        _label = new UILabel[MAX_SELECT_NUM];
        _label[0] = _button[0].transform.Find("Label").GetComponent<UILabel>();
        _label[1] = _button[1].transform.Find("Label").GetComponent<UILabel>();
        _label[2] = _button[2].transform.Find("Label").GetComponent<UILabel>();
        // Everything starts hidden, so only slots with a message appear, and a null entry leaves
        // its button hidden and its label empty.
        _button[0].SetActive(false);
        _button[1].SetActive(false);
        _button[2].SetActive(false);
        _label[0].text = string.Empty;
        _label[1].text = string.Empty;
        _label[2].text = string.Empty;

        string[] selectmessage = vhs_DataAdventure.root._select._message;
        // Message i maps to button i, so the message array must hold at most MAX_SELECT_NUM
        // entries or indexing _label throws.
        for(int i = 0; i < selectmessage.Length; i++){
            if(selectmessage[i] == null){
                continue;
            }
            _label[i].text = vhs_DataAdventure.root.ReplaceText(selectmessage[i]);
            _button[i].SetActive(true);
        }

        base.CreateScreen( listener );
    }

    protected override void OnCloseScreen(){
        vhs_Controller.root.dialogController.OnCloseScreen(gameObject);
    }

    protected override void ButtonClicked( string buttonname ){
        // With no listener the click is ignored.
        if( _listener!= null ){
            _listener( buttonname );
        }
    }
}
