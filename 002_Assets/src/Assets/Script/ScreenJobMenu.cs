/*
 * Builds the job menu: one prefab button per MenuList entry under Panel_Menu, named Button_00 to
 * Button_02 by index, with textures from the download manager's texture loader. JOB is marked as
 * the selected main menu before the buttons are built. ButtonClicked saves the panel's scroll
 * position, then switches to the screen for the clicked name. For the graduates button it first
 * sets the job list's back target.
 */
using UnityEngine;

public class vhs_ScreenJobMenu : vhs_ScreenBase {
    // 職メニュー

    private const string _BUTTON_LABEL = "Button_";

    public GameObject _prefabButton = null;
    private GameObject _panelM = null;
    private GameObject[] _button = null;

    public override void CreateScreen()
    {
        vhs_Controller.root.mainStatus.SetMainMenuSelected(vhs_MainStatus.MENU.JOB);

        _panelM = transform.Find("Camera/Anchor/Panel_Menu").gameObject;

        // Index order matches the switch: 0 opens job merge, 1 opens the graduates list, and 2
        // opens the job delete screen.
        MenuList[] binfo = {
            new MenuList("強化", "menu_powerup", "icon_menu_05"),
            new MenuList("卒業生", "menu_list", "icon_menu_33"),
            new MenuList("別れる", "menu_part_ribbon", "icon_menu_07"),
        };

        _button = new GameObject[binfo.Length];
        for (int i = 0; i < binfo.Length; ++i)
        {
            _button[i] = NGUITools.AddChild(_panelM, _prefabButton);
            NGUITools.SetLayer(_button[i], _panelM.layer);

            _button[i].name = _BUTTON_LABEL + i.ToString("D2");

            UITexture img = _button[i].transform.Find("Image_Menu").GetComponent<UITexture>();
            img.mainTexture = VGDownloader.DownloadManager.GetTextureLoader()(binfo[i]._image, "menu_image");

            img = _button[i].transform.Find("Image").GetComponent<UITexture>();
            img.mainTexture = VGDownloader.DownloadManager.GetTextureLoader()(binfo[i]._iconimage, "menu_image");
        }
        base.CreateScreen();
    }

    public void
    ButtonClicked(string btnname)
    {
            // Saved on every click, Back included, under the SCREEN_CHARACTERTOP key.
            vhs_DataCommon.root.BackupScrollPosition(vhs_ScreenController.SCREEN_ID.SCREEN_CHARACTERTOP, _panelM);

        switch (btnname) {
            case "Button_Back":
                vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_MAP);
                break;

            case "Button_00":
                vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_MERGE_JOB_BASE);
                break;

            case "Button_01":
                //卒業生を見る
                vhs_DataCharacter.root._joblistBack = vhs_ScreenController.SCREEN_ID.SCREEN_JOBMENU;
                vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_JOBLIST);
                break;

            case "Button_02":
                vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_JOBDELETE);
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
