/*
 * Lets the player type a name, or fill in a random one from vhs_NameEntryText.NAME_AUTO_LIST, and
 * goes to the map screen on accept when the field is not empty.
 */
using UnityEngine;

public class vhs_MusumeNameEntry2nd : vhs_ScreenBase
{
    private UIInput _name;

    private System.Action<string> _listener;

    public override void CreateScreen()
    {
        _name = transform.Find("Camera/Anchor/Panel_NameInput/Input_Area/")
                        .gameObject.GetComponent<UIInput>();

        base.CreateScreen();
    }

    /// <summary>
    /// Random.Range with int bounds excludes the upper bound, so any list entry can be picked,
    /// including the one already shown.
    /// </summary>
    public void SetAutoName()
    {
        int nameListCount = vhs_NameEntryText.NAME_AUTO_LIST.Length;
        _name.text = vhs_NameEntryText.NAME_AUTO_LIST[UnityEngine.Random.Range(0, nameListCount)];
    }

    void ButtonClicked(string btnname)
    {
        string musumename = string.Empty;
        switch (btnname)
        {
            case "Button_Accept":
                musumename = _name.text;
                // Here NGWordCheck returns true for any non-empty text, and only then does Accept
                // move to the map. Empty input leaves the screen unchanged.
                if (NGWordCheck(_name.text))
                {
                    vhs_Controller.root.screenController.SetScreen(
                        vhs_ScreenController.SCREEN_ID.SCREEN_MAP);
                }
                break;
            case "Button_Auto":
                SetAutoName();
                break;
            default:
                musumename = string.Empty;
                break;
        }
    }

    public bool NGWordCheck(string name)
    {
        if (name == string.Empty)
        {
            return false;
        }

        return true;
    }
}
