/*
 * Runs the opening of the tutorial and then lets the player enter their own name. While the input
 * parts are hidden, six voice clips play one after another and the opening text scrolls up. After
 * that, a button with a blinking cursor appears, and pressing it closes the opening and advances
 * the tutorial. The tutorial calls back OnPlayAdventure, the listener registered in CreateScreen,
 * to show the input parts. Accepting a checked name sends it to the server with SetUserName, and
 * on success the parts are hidden and the tutorial advances again.
 */
using System;
using UnityEngine;

public class vhs_ScreenNameEntry : vhs_ScreenBase
{
    public GameObject[] _goparts;
    private UIInput _label;
    private string[] _namelist;
    /// <summary>
    /// Position in _namelist, stepped forward by SetAutoName.
    /// </summary>
    private int _nameindex;
    public GameObject _openingpanel;
    public GameObject _openingtext;
    private bool _viewcursor;
    public GameObject[] _cursors;
    public GameObject _buttonopening;
    /// <summary>
    /// Set at Accept so that OnNameEntry sends the confirmed text.
    /// </summary>
    private string _playername;

    public override void CreateScreen()
    {
        _label = transform.Find("Camera/Anchor/Panel_NameInput/Input_Area/").GetComponent<UIInput>();
        string musumenamesource = string.Empty;

        _nameindex = 0;
        // Sample names are fetched with the fixed id 999 rather than a character id; the int
        // Random.Range picks an index from 0 to Length-1.
        _namelist = vhs_DataPool.root.GetSampleName(999);
        if (_namelist != null)
        {
            _nameindex = UnityEngine.Random.Range(0, _namelist.Length);
            musumenamesource = _namelist[_nameindex];
        }

        _label.text = musumenamesource;

        // The input parts, both cursors and the opening button all start hidden; the voice
        // sequence and the tutorial reveal them later.
        ViewParts(false);
        _cursors[0].SetActive(false);
        _cursors[1].SetActive(false);
        _buttonopening.SetActive(false);

        // OnPlayAdventure removes itself as listener after its first call.
        vhs_Controller.root.tutorialController.SetListener(OnPlayAdventure);

        base.CreateScreen();
    }

    public override void OnFinishScreen()
    {
        // Started by name so that the string form of StopCoroutine can be used on it later.
        StartCoroutine("PlayOpeningVoice");

        // A zero-duration tween puts the text at y = -690 at once; the 30-second tween then
        // scrolls it up to y = 0.
        TweenPosition.Begin(_openingtext, 0, new UnityEngine.Vector3(0, -690, 0));
        TweenPosition t = TweenPosition.Begin(_openingtext, 30, new UnityEngine.Vector3(0, 0, 0));
    }

    /// <summary>
    /// PlayVoice's return value is used as a delay in seconds, and each clip waits that long plus a
    /// fixed pause. If OP_J_001 returns 4.0, OP_J_002 starts 7.5 seconds after OP_J_001, and the
    /// fixed pauses add up to 11.5 seconds. The opening button appears only after the last clip's
    /// wait.
    /// </summary>
    System.Collections.IEnumerator PlayOpeningVoice()
    {
        yield return new UnityEngine.WaitForSeconds(1.5f);
        float wait = vhs_Controller.root.soundController.PlayVoice("OP_J_001");
        yield return new UnityEngine.WaitForSeconds(wait + 3.5f);

        wait = vhs_Controller.root.soundController.PlayVoice("OP_J_002");
        yield return new UnityEngine.WaitForSeconds(wait + 1.5f);

        wait = vhs_Controller.root.soundController.PlayVoice("OP_J_003");
        yield return new UnityEngine.WaitForSeconds(wait + 1.0f);

        wait = vhs_Controller.root.soundController.PlayVoice("OP_J_004");
        yield return new UnityEngine.WaitForSeconds(wait + 1.0f);

        wait = vhs_Controller.root.soundController.PlayVoice("OP_J_005");
        yield return new UnityEngine.WaitForSeconds(wait + 3.0f);

        wait = vhs_Controller.root.soundController.PlayVoice("OP_J_006");
        yield return new UnityEngine.WaitForSeconds(wait);

        _buttonopening.SetActive(true);
        // Started by name because ButtonClicked stops it with StopCoroutine("PlayCursor"), which
        // only affects coroutines started by name.
        StartCoroutine("PlayCursor");
    }

    /// <summary>
    /// Blinks in three 0.5-second phases (first cursor only, both cursors, neither) and then starts
    /// a fresh copy of itself, giving a 1.5-second loop until it is stopped by name.
    /// </summary>
    System.Collections.IEnumerator PlayCursor()
    {
        _cursors[0].SetActive(true);
        _cursors[1].SetActive(false);
        yield return new UnityEngine.WaitForSeconds(0.5f);
        _cursors[0].SetActive(true);
        _cursors[1].SetActive(true);
        yield return new UnityEngine.WaitForSeconds(0.5f);
        _cursors[0].SetActive(false);
        _cursors[1].SetActive(false);
        yield return new UnityEngine.WaitForSeconds(0.5f);
        StartCoroutine("PlayCursor");
    }

    private void ViewParts(bool isView)
    {
        for (int i = 0; i < _goparts.Length; ++i)
        {
            _goparts[i].SetActive(isView);
        }
    }

    public void OnPlayAdventure(string result)
    {
        ViewParts(true);
        vhs_Controller.root.tutorialController.SetListener(null);
    }

    public void ButtonClicked(string btnname)
    {
        switch (btnname)
        {
            case "Button_Opening":
                // Stopping the loop leaves the cursors in whatever phase they were in, so they are
                // hidden explicitly next.
                StopCoroutine("PlayCursor");
                _buttonopening.SetActive(false);
                _cursors[0].SetActive(false);
                _cursors[1].SetActive(false);
                _openingpanel.SetActive(false);
                vhs_Controller.root.tutorialController.NextTutorial(string.Empty);
                break;
            case "Button_Auto":
                SetAutoName();
                break;
            case "Button_Accept":
                // A true result means the name was rejected and an error dialog, if any, is
                // already open.
                if (NGWordCheck(_label.text)) break;
                _playername = _label.text;
                vhs_DataDialogCommon.ReplaceTable[] tables;
                tables = new vhs_DataDialogCommon.ReplaceTable[] { new vhs_DataDialogCommon.ReplaceTable("$MUSUME_NAME$", _playername) };
                vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.MUSUME_NAME_CHECK, tables);
                vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON, OnNameEntry);
                break;
            default:
                break;
        }
    }

    public void OnNameEntry(string buttonname)
    {
        // The confirm dialog closes for any button; only Ok sends the name.
        vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);
        switch (buttonname)
        {
            case "Button_Ok":
                vhs_Controller.root.networkController.SetUserName(_playername, OnSetPlayerName);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Steps to the next sample name and wraps at the end: with 4 names, index 3 goes to 0. It does
    /// nothing when no list was loaded.
    /// </summary>
    public void SetAutoName()
    {
        if (_namelist == null)
        {
            return;
        }
        _nameindex += 1;
        if (_nameindex >= _namelist.Length)
        {
            _nameindex = 0;
        }
        _label.text = _namelist[_nameindex];
    }

    /// <summary>
    /// Returns true to reject. An empty name is rejected without a dialog. A name of only ASCII or
    /// ideographic spaces shows NAME_NG. More than 6 UTF-16 characters shows NAME_LENGTH_OVER.
    /// </summary>
    public bool NGWordCheck(string name)
    {
        bool iscolorcode = true;
        if (name == string.Empty)
        {
            return true;
        }
        for (int i = 0; i < name.Length; i++)
        {
            char valc = name[i];
            if (valc != ' ' && valc != '　')
            {
                iscolorcode = false;
            }
        }
        if (iscolorcode)
        {
            vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.NAME_NG, null);
            vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON, null);
            return true;
        }
        if (name.Length > 6)
        {
            vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.NAME_LENGTH_OVER, null);
            vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON, null);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Only "rc_normal" moves on; any other result leaves the screen as it is, with no message.
    /// </summary>
    private void OnSetPlayerName(string result)
    {
        switch (result)
        {
            case "rc_normal":
                ViewParts(false);
                vhs_Controller.root.tutorialController.NextTutorial(string.Empty);
                break;
            default:
                break;
        }
    }
}
