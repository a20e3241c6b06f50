/*
 * Friend search screen. It shows the player's own invite code, and it keeps the friend input label
 * and search button. Every button except Back reads the friend input label and asks the server for
 * that user's data. A result that passes CheckNetworkError moves to the search-result screen.
 */
using UnityEngine;

public class vhs_ScreenFriendSearch : vhs_ScreenBase
{
    private const int _LENGTH_UID = 24;
    private string _SearchInviteID;
    private UILabel _labelInviteID;
    private UIButton _buttonSearch;

    public override void CreateScreen()
    {
        // ★ 自分の招待コードの表示（本当は入力欄に他ユーザの招待コードを入力する）
        UILabel mylabeluid = transform.Find("Camera/Anchor/Panel_Input/Player/Label").GetComponent<UILabel>();
        mylabeluid.text = DATAPOOL.root.userdata.invite_code;

        // Cached here, but ButtonClicked looks the same label up again instead of using this
        // field.
        _labelInviteID = transform.Find("Camera/Anchor/Panel_Input/Friend/Input/Label").GetComponent<UILabel>(); ;
        _buttonSearch = transform.Find("Camera/Anchor/Button_Common/Button_Search").GetComponent<UIButton>();

        base.CreateScreen();
    }

    public void ButtonClicked(string btnname)
    {
        switch (btnname)
        {
            case "Button_Back":
                vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_FRIENDMENU);
                break;

            // Any button name other than Button_Back starts the search, so the exact search button
            // name does not matter.
            default:
                _SearchInviteID = transform.Find("Camera/Anchor/Panel_Input/Friend/Input/Label").GetComponent<UILabel>().text;
                vhs_Controller.root.networkController.GetOtherUserData(_SearchInviteID, OnNetworkResult);
                break;

        }
    }

    private void OnNetworkResult( string result )
    {
        // CheckNetworkError returning true means the error has been dealt with there, and the
        // screen stays where it is.
        if( CheckNetworkError( result ) )
        {
            return;
        }

        vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_FRIENDSEARCH_RESULT );
    }
}
