/*
 * Lets the player name a newly made character, with a random sample name filled in as the default.
 * CreateScreen looks up the character chosen in vhs_DataCommon.root.makingmusumeid, shows its
 * stand texture and picks the starting name. Accept checks the name, then opens a confirm dialog;
 * Ok there starts a chain of network calls (CreateMusume, DebugGetGenerated, GetJobMusume). Each
 * callback goes on only on "rc_normal" and turns the network mask off when it stops. In tutorial
 * phase 10 the input parts stay hidden until the tutorial calls OnPlayAdventure, and the back
 * button is disabled.
 */
using System;
using UnityEngine;

public class vhs_MusumeNameEntry : vhs_ScreenBase
{
    private UIInput _label;
    private int _characterid;
    /// <summary>
    /// Set at Accept so that OnNameEntry sends the name the player confirmed, even if the input
    /// changes while the dialog is open.
    /// </summary>
    private string _musumename;
    private string[] _namelist;
    /// <summary>
    /// Position in _namelist; SetAutoName steps it forward from the random start.
    /// </summary>
    private int _nameindex;
    public GameObject _character;
	/// <summary>
	/// Objects shown or hidden together by ViewParts.
	/// </summary>
	public GameObject[] _goparts;

    public override void CreateScreen()
    {
        _label = transform.Find("Camera/Anchor/Panel_NameInput/Input_Area/").GetComponent<UIInput>();

        _characterid = vhs_DataCommon.root.makingmusumeid;

        staticdata.character charadat = vhs_DataPool.root.GetCharacterDataFromID(_characterid);
        // Fallback graphic used when no character data is found; the default name then stays
        // empty.
        string graid = "st_3100011";
        string musumenamesource = string.Empty;
        if (charadat!=null)
        {
            graid = charadat.stand_graid[0];
            musumenamesource = charadat.charaname;
        }

        _nameindex = 0;
        // A sample name list, when one exists, replaces the character's own name as the default.
        _namelist = vhs_DataPool.root.GetSampleName(_characterid);
        if (_namelist != null)
        {
            // The int overload of Random.Range excludes its upper bound, so a list of 5 gives an
            // index from 0 to 4.
            _nameindex = UnityEngine.Random.Range(0, _namelist.Length);
            musumenamesource = _namelist[_nameindex];
        }

        _label.text = musumenamesource;
        // GetTextureLoader returns a delegate, which is called at once with the graphic id.
        Texture2D musumetex = VGDownloader.DownloadManager.GetTextureLoader()(graid,string.Empty);
        _character.GetComponent<UITexture>().mainTexture = musumetex;

        // During tutorial phase 10, the input parts are hidden and OnPlayAdventure is registered
        // so the tutorial can reveal them later.
        if (vhs_Controller.root.tutorialController.GetPhase() == 10)
        {
			ViewParts(false);
			vhs_Controller.root.tutorialController.SetListener(OnPlayAdventure);
			transform.Find("Camera/Anchor/Button_Common/Button_Back").gameObject.SetActive(false);
        }

		base.CreateScreen();
    }

    private void ViewParts(bool isView)
    {
        for (int i = 0; i < _goparts.Length; ++i)
        {
            _goparts[i].SetActive(isView);
        }        
    }

    /// <summary>
    /// Tutorial callback: shows the parts and removes itself as listener, so it runs only once.
    /// </summary>
    public void OnPlayAdventure (string result)
    {
        ViewParts(true);
        vhs_Controller.root.tutorialController.SetListener(null);
    }

    private void ButtonClicked(string btnname)
    {
        switch (btnname)
        {
            case "Button_Back":
                // Back is ignored in phase 10, matching the hidden button.
                if (vhs_Controller.root.tutorialController.GetPhase() == 10)
                {
                    break;
                }
                vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_CHARA_SELECT);
                break;
            case "Button_Accept":
                // NGWordCheck returns true on rejection and has already shown any error dialog, so
                // nothing more happens here.
                if (NGWordCheck(_label.text)) break;
                _musumename = _label.text;
                vhs_DataDialogCommon.ReplaceTable[] tables;
                // The confirm text has its $MUSUME_NAME$ placeholder replaced with the entered
                // name.
                tables = new vhs_DataDialogCommon.ReplaceTable[] { new vhs_DataDialogCommon.ReplaceTable("$MUSUME_NAME$", _musumename) };
                vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.MUSUME_NAME_CHECK, tables);
                vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON, OnNameEntry);
                break;
            case "Button_Auto":
                SetAutoName();
                break;
            default:
                break;
        }
    }

    public void OnNameEntry(string buttonname)
    {
        // The confirm dialog closes for any button; only Ok goes on to the server.
        vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);
        switch (buttonname)
        {
            case "Button_Ok":
                // The mask stays on across all three chained calls until a failure or the final
                // step turns it off.
                vhs_Controller.root.networkController.SetNetworkMask(true);
                vhs_Controller.root.networkController.CreateMusume(_musumename, _characterid , OnCreateMusume);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Cycles forward through the sample names and wraps to the start: with 3 names, index 2
    /// becomes 3 and then resets to 0. It does nothing when there is no list.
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
    /// Returns true to reject a name. An empty string is rejected without a dialog. A name made
    /// only of ASCII or ideographic spaces is rejected with NAME_NG. A name longer than 6 UTF-16
    /// characters is rejected with NAME_LENGTH_OVER, so 7 characters fail and 6 pass.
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
            // iscolorcode stays true only when every character is one of the two space kinds.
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

    private void OnCreateMusume(string result)
    {
        switch (result)
        {
            case "rc_normal":
                break;
            default:
                UnityEngine.Debug.Log("OnDebugSetMusumeName.Error:" + result);
                vhs_Controller.root.networkController.SetNetworkMask(false);
                return;
        }
        // The second step of the chain runs only after creation succeeds.
        vhs_Controller.root.networkController.DebugGetGenerated(OnDebugGetGenerated);
    }

    private void OnDebugGetGenerated(string result)
    {
        switch (result)
        {
            case "rc_normal":
                break;
            default:
                UnityEngine.Debug.Log("OnDebugGetGenerated.Error:" + result);
                vhs_Controller.root.networkController.SetNetworkMask(false);
                return;
        }
        // The final step of the chain; its callback decides where the screen goes next.
        vhs_Controller.root.networkController.GetJobMusume(OnGetJobMusume);
    }

    private void OnGetJobMusume(string result)
    {
        switch (result)
        {
            case "rc_normal":
                break;
            default:
                UnityEngine.Debug.Log("OnGetJobMusume.Error:" + result);
                vhs_Controller.root.networkController.SetNetworkMask(false);
                return;
        }
		// In the tutorial, the parts are hidden again and the tutorial advances. Otherwise the
		// game returns to the initialize screen. Both branches turn the mask off.
		if (vhs_Controller.root.tutorialController.GetPhase() == 10)
        {
			ViewParts(false);
			vhs_Controller.root.networkController.SetNetworkMask(false);
			vhs_Controller.root.tutorialController.NextTutorial(string.Empty);
		}
		else
		{
			vhs_Controller.root.networkController.SetNetworkMask(false);
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_INITIALIZE);
		}
    }
}
