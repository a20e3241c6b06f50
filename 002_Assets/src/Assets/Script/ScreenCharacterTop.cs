/*
 * Builds the character menu and routes its buttons to other screens. CreateScreen creates one
 * prefab button per MenuList entry under Panel_Menu, names it Button_ plus a two-digit index, and
 * loads its two textures through the download manager's texture loader. ButtonClicked saves
 * Panel_Menu's scroll position, then maps each index-based name to a screen. For some buttons it
 * first writes shared vhs_DataCharacter or vhs_DataMerge fields.
 */
using UnityEngine;

public class vhs_ScreenCharacterTop : vhs_ScreenBase {
    //キャラメニュー
    private const string _BUTTON_LABEL = "Button_";

    public GameObject _prefabButton = null;
    private GameObject _panelM = null;
    private GameObject[] _button = null;

    //キャラクターステータス
    public override void CreateScreen()
    {
        _panelM = transform.Find("Camera/Anchor/Panel_Menu").gameObject;

        // Array order fixes the button names: index 0 (equip) becomes Button_00 and index 5 (sell)
        // becomes Button_05. Reordering entries therefore changes what each switch case opens.
        MenuList[] binfo = {
            new MenuList("装備", "menu_equip","icon_menu_01"),
            new MenuList("卒業生", "menu_graduate","icon_menu_33"),
            new MenuList("強化", "menu_powerup","icon_menu_02"),
            new MenuList("限界突破", "menu_limit_break","icon_menu_28"),
            new MenuList("一覧", "menu_list","icon_menu_03"),
            new MenuList("売却", "menu_sell","icon_menu_04"),
        };

        _button = new GameObject[binfo.Length];
        for (int i = 0; i < binfo.Length; ++i)
        {
            _button[i] = NGUITools.AddChild(_panelM, _prefabButton);
            NGUITools.SetLayer(_button[i], _panelM.layer);

            _button[i].name = _BUTTON_LABEL + i.ToString("D2");

            UITexture img = _button[i].transform.Find("Image_Menu").GetComponent<UITexture>();
            // GetTextureLoader returns a function that is called with the image name and the
            // menu_image folder. Image_Menu gets the menu image and Image gets the icon.
            img.mainTexture = VGDownloader.DownloadManager.GetTextureLoader()(binfo[i]._image, "menu_image");

            img = _button[i].transform.Find("Image").GetComponent<UITexture>();
            img.mainTexture = VGDownloader.DownloadManager.GetTextureLoader()(binfo[i]._iconimage, "menu_image");
        }

        // チュートリアル中はスクロールを不可にする
        if (vhs_Controller.root.tutorialController.GetPhase() == vhs_DataTutorial.PHASE.GRADUATED_INPUT) {
            Destroy(_panelM.GetComponent<UIDraggablePanel>());
        }

        // Marks CHARACTER as the selected main menu entry before the base setup runs.
        vhs_Controller.root.mainStatus.SetMainMenuSelected(vhs_MainStatus.MENU.CHARACTER);

        base.CreateScreen();
    }

    public void
    ButtonClicked(string btnname)
    {
        // Runs on every click, Back included, and stores the position under the
        // SCREEN_CHARACTERTOP key.
        vhs_DataCommon.root.BackupScrollPosition(vhs_ScreenController.SCREEN_ID.SCREEN_CHARACTERTOP, _panelM);

        switch (btnname) {
            case "Button_Back":
                vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_MAP);
                break;

            case "Button_00":
                //むすめステータスへ
                vhs_DataCharacter.root._jobdetailScreen = vhs_ScreenController.SCREEN_ID.SCREEN_STATUS_MUSUME;
                vhs_DataCharacter.root._jobdetailBack = vhs_ScreenController.SCREEN_ID.SCREEN_CHARACTERTOP;
                vhs_DataCharacter.root._musume = vhs_DataPool.root.GetMusume();
                vhs_DataCharacter.root._musumejob = vhs_DataPool.root.GetJobFromID(vhs_DataPool.root.GetMusumeJobID());
                vhs_DataCharacter.root._playername = string.Empty;

                vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_STATUS_MUSUME);
                break;


            case "Button_01":
                //卒業生を見る
                vhs_DataCharacter.root._joblistBack = vhs_ScreenController.SCREEN_ID.SCREEN_CHARACTERTOP;
                vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_JOBLIST);
                break;

            case "Button_02":
                //むすめを強化
                vhs_DataMerge.root._limitbreak = false;
                vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_MERGE_EQUIP_BASE);
                break;

            case "Button_03":
                //むすめを限界突破
                vhs_DataMerge.root._limitbreak = true;
                vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_MERGE_EQUIP_BASE);
                break;

            case "Button_04":
                //むすめを見直す
                vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_EQUIPLIST);
                break;

            case "Button_05":
                //むすめを売る事にしました
                vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_EQUIPSELL);
                break;
        }
    }

    /// <summary>
    /// One menu entry, holding the label, menu image name and icon image name in constructor order.
    /// </summary>
    private class MenuList
    {
        public string _label;
        public string _image;
        public string _iconimage;

        public MenuList(string label, string image, string iconimage)
        {
            _label = label;
            _image = image;
            _iconimage = iconimage;
        }
    }
}
