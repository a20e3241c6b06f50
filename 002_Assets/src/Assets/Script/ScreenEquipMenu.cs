/*
 * Shows three equipment menu buttons and switches screen when one is clicked. CreateScreen adds
 * the prefab buttons under Panel_Menu, then names and decorates each one from _MenuList, so each
 * button's name is the _btnname that ButtonClicked matches. Textures load from Resources under
 * menu_image.
 */
using UnityEngine;

public class vhs_ScreenEquipMenu : vhs_ScreenBase {

    //キャラメニュー
    private const int _BUTTON_NUM = 3;

    private const string _BUTTON_LABEL = "Button_";

    private GameObject _panelM = null;
    private GameObject[] _button = null;
    public GameObject _prefabButton = null;

    private vhs_DataMenu.MenuListClass[] _MenuList = null;

    public override void CreateScreen()
    {
        _panelM = transform.Find("Camera/Anchor/Panel_Menu").gameObject;
        _button = new GameObject[_BUTTON_NUM];
        // Buttons are created before _MenuList is filled. The second loop reads _MenuList by the
        // same index, so the list needs at least _BUTTON_NUM entries.
        for(int i=0;i<_BUTTON_NUM;i++){
            _button[i] = NGUITools.AddChild(_panelM, _prefabButton);
        }

        _MenuList = new vhs_DataMenu.MenuListClass[]
        {
            new vhs_DataMenu.MenuListClass("Button_EquipMerge", "menu_powerup", "強化"),
            new vhs_DataMenu.MenuListClass("Button_EquipList", "menu_list", "一覧"),
            new vhs_DataMenu.MenuListClass("Button_EquipSell", "menu_sell", "売却"),
        };

        for(int i=0; i<_BUTTON_NUM; i++){
            _button[i].name = _MenuList[i]._btnname;
            UITexture img = _button[i].transform.Find("Image_Menu").GetComponent<UITexture>();
            // The as cast gives null when the asset is missing or is not a Texture2D; for example,
            // the first button loads menu_image/menu_powerup.
            img.mainTexture = Resources.Load("menu_image/" + _MenuList[i]._nameimage) as Texture2D;
            UILabel label = _button[i].transform.Find("Label").GetComponent<UILabel>();
            label.text = _MenuList[i]._label;
        }

        base.CreateScreen();
    }

    public void ButtonClicked(string btnname)
    {
        switch (btnname) {
         case "Button_Back":
            vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_CHARACTERTOP);
            break;

        case "Button_EquipList":
            vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_EQUIPLIST);
            break;

        case "Button_EquipSell":
            vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_EQUIPSELL);
            break;

        case "Button_EquipMerge":
            vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_MERGE_EQUIP_BASE);
            break;
        }
    }
}
