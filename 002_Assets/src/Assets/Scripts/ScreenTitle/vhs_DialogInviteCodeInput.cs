/*
 * Builds the invite-code dialog. It first finds the invite campaign whose begin/end window
 * contains the current UTC Unix time. It then switches on one reward icon button for each
 * invite_type 1 bonus row of that campaign, and sets the button positions. OK sends the typed code
 * to the server. On success it reloads user data and then opens a help dialog, and that dialog's
 * OK moves to the campaign screen. A failed result at either step only registers an error listener
 * whose body is empty.
 */
using UnityEngine;

public class vhs_DialogInviteCodeInput : vhs_DialogBase
{
    private staticdata.invitebonusdata[] _invitebonusdata;
    /// <summary>
    /// Counts the icon buttons switched on so far. It supplies the two-digit suffix of the next
    /// button's child name and drives the layout choice. It starts at zero.
    /// </summary>
    private int Invite_Button_Count;
    private staticdata.inviteserial[] _inviteserial;
    private int InviteCampaignFlag;
    private staticdata.item[] _item_data;
    private int BUTTON_C = 1;
    private string[] Dialog_Title = new string[]{string.Empty,string.Empty};
	private string[] Dialog_Body = new string[] { "招待コードを確認しました\n報酬はプレゼントボックスに送られます" , "招待コードを確認して、\nもう一度入力してください" };
    /// <summary>
    /// 1-based campaign number, matched against invite_id. It keeps its default of 1 when no serial
    /// window contains the current time.
    /// </summary>
    private int InviteCampaignID = 1;

   	public override void CreateScreen( System.Action<string> listener = null )
	{
	  	_invitebonusdata = DATAPOOL.root.sd_invitebonusdata;
        _inviteserial = DATAPOOL.root.sd_inviteserial;
        _item_data = DATAPOOL.root.sd_item;
        // Seconds since 1970 in UTC, compared with the begin and end of each serial row.
        long unixTime = GetUnixTime(System.DateTime.UtcNow);
        for (int i = 0; i < _inviteserial.Length; i++)
        {
            // Both bounds are exclusive. When several windows contain now, the last matching index
            // wins. For example, a match at index 2 sets the campaign number to 3.
            if (_inviteserial[i].begin < unixTime
               && _inviteserial[i].end > unixTime)
            {
                InviteCampaignID = i + 1;
                InviteCampaignFlag = 1;
            }
        }

        // Counts the matching rows in advance, so that the layout below knows the total before any
        // button is placed.
        int OpenNum = 0;
        for (int i = 0; _invitebonusdata.Length > i; i++)
        {
            if (_invitebonusdata[i].invite_type == 1
               && InviteCampaignID == _invitebonusdata[i].invite_id)
            {
                OpenNum++;
            }
        }
        for (int i = 0; _invitebonusdata.Length > i; i++)
		{
            Debug.Log("_invitebonusdata[i].invite_type=" + _invitebonusdata[i].invite_type);
            if (_invitebonusdata[i].invite_type == 1
                && InviteCampaignID == _invitebonusdata[i].invite_id)
            {	
                // The child name comes from the running count. The fourth button found, for
                // example, is "Button_IconImage_03".
                GameObject InviteButton = transform.Find("Anchor/Panel_Button/Button_IconImage_" + Invite_Button_Count.ToString("D2")).gameObject;
                InviteButton.SetActive(true);
                staticdata.item wItem = GetItemDataForId(_invitebonusdata[i].item_id);
                //サムネデータ取得
                UITexture thumbnail = InviteButton.GetComponent<UITexture>();
                // The icon asset name is the item's itemicon number after "icon_item_".
                // GetItemDataForId falls back to the first item when the id is not found.
                string fileName = "icon_item_" + wItem.itemicon.ToString();
                AssetBundle assetBundle = VGDownloader.DownloadManager.FindContainsAsset(fileName);
                if (assetBundle != null)
                {    
                    thumbnail.mainTexture = (Texture2D)assetBundle.Load(fileName, typeof(Texture2D));
                }
                else
                {   //漏れていたら「上限で消化済み」の画像を反映
                    assetBundle = VGDownloader.DownloadManager.FindContainsAsset("icon_item_9199999");       
                    thumbnail.mainTexture = (Texture2D)assetBundle.Load("icon_item_9199999", typeof(Texture2D));
                }

                // The count goes up before the layout checks, so the first placed button sees 1
                // and the second sees 2.
                Invite_Button_Count++;
                // With one reward the icon is centred at x 0. With two rewards they sit at x -60
                // and x 60. With three or more, the buttons keep their prefab positions.
                if (OpenNum == 1)
                {
                    InviteButton.transform.localPosition = new Vector3(0, -60, -20);
                }
                else if (OpenNum == 2)
                {
                    if (Invite_Button_Count == 1)
                    {
                        InviteButton.transform.localPosition = new Vector3(-60, -60, -20);
                    }
                    else
                    {
                        InviteButton.transform.localPosition = new Vector3(60, -60, -20);
                    }
                }
              }
		}

        GameObject[] objects = new GameObject[]
		{
			transform.Find( "Anchor/Panel_Button/Button_Cancel" ).gameObject,
			transform.Find( "Anchor/Panel_Button/Button_OK" ).gameObject,
		};
		GameObject InvitaLabel = transform.Find( "Anchor/Panel_Window/Invita_Label" ).gameObject;
		vhs_DataDialogCommon.DialogCommonParam param = vhs_DataDialogCommon.GetParam();

		base.CreateScreen( listener );
	}

    /// <summary>
    /// Converts to UTC and subtracts midnight 1970-01-01. Any fractional second is cut off by the
    /// cast to long.
    /// </summary>
    private long GetUnixTime(System.DateTime targetTime)
    {
        System.DateTime baseDT = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
        targetTime = targetTime.ToUniversalTime();
        return (long)(targetTime - baseDT).TotalSeconds;
    }

    /// <summary>
    /// Linear search by ID. If no item matches, it returns the first element of the item table
    /// instead of null.
    /// </summary>
    private staticdata.item GetItemDataForId(int id)
    {
        foreach (staticdata.item data in _item_data)
        {
            if (data.ID == id)
            {
                return data;
            }
        }
        return _item_data[0];
    }

	public override void CloseScreen()
	{
		OnCloseScreen();
	}

	protected override void OnCloseScreen()
	{
		vhs_Controller.root.dialogController.OnCloseScreen( gameObject );
	}

	protected override void ButtonClicked( string buttonname )
	{
		switch (buttonname)
		{
			case "Button_Back":
				vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_SUBMENU );
				break;
			case "Button_OK":
				// The dialog is released before the code is read. The network call is given
				// SetInviteCode as its result callback.
				vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_CODE_INVITE );
				string invitecode = transform.Find( "Anchor/Panel_Button/Input/Label" ).GetComponent<UILabel>().text;
		        vhs_Controller.root.networkController.SetInviteCode(invitecode, SetInviteCode);
				break;
			case "Button_Cancel":
				vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_CODE_INVITE );
				break;
		}
	}

    /// <summary>
    /// Only "rc_normal" moves on, to a user-data reload. Any other result registers
    /// OnCloseNetworkError and stops here.
    /// </summary>
    private void SetInviteCode( string result )
    {
        if (result != "rc_normal")
        {
            vhs_Controller.root.networkController.SetErrorListener(OnCloseNetworkError);
            return;
        }
        if (result == "rc_normal")
        {
            vhs_Controller.root.networkController.GetUserData(onUpdateUserData);
        }
        Debug.Log("SetInviteCode=" + result);
    }

	/// <summary>
	/// After a successful reload, it puts the success text into the $HELP_TEXT$ slot of the help
	/// dialog. The title used is the empty first entry of Dialog_Title. The dialog is then opened
	/// with ReLodePage as its button callback.
	/// </summary>
	private void onUpdateUserData( string result )
	{
        Debug.Log("onUpdateUserData=" + result);
        if (result != "rc_normal")
        {
            vhs_Controller.root.networkController.SetErrorListener(OnCloseNetworkError);
            return;
        }
		vhs_DataCommon.root.helpTitle		= Dialog_Title[0];
		vhs_DataDialogCommon.ReplaceTable[] table = new vhs_DataDialogCommon.ReplaceTable[] { new vhs_DataDialogCommon.ReplaceTable( "$HELP_TEXT$" , Dialog_Body[0]) };
		vhs_DataDialogCommon.SetCommonParam( vhs_DataDialogCommon.COMMON_ID.DIALOG_HELP , table );
		vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_HELP , ReLodePage );
	}

	/// <summary>
	/// Only the button name "Button_Ok" leads anywhere, and it goes to the campaign screen. Every
	/// other name does nothing.
	/// </summary>
	private void ReLodePage( string btnname )
	{
		switch( btnname )
		{
			case "Button_Ok":
				vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_CAMPAIGN );
				break;
		}
	}
	

    private void OnCloseNetworkError(string buttonname)
    {
    }

}
