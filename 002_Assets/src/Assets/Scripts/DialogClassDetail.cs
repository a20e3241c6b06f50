/*
 * Shows the cost of the selected training in a dialog and, when the player accepts, takes the
 * money and AP from local data and moves to the puzzle screen. CreateScreen reads the training
 * record into _data once, and ButtonClicked and OnNetworkResult both reuse it, so CreateScreen
 * must run before any button is handled. The accept path calls OnNetworkResult directly with a
 * fixed string instead of waiting for a server reply.
 */
using UnityEngine;

public class vhs_DialogClassDetail : vhs_DialogBase
{
    private staticdata.training _data;

    public override void CreateScreen(System.Action<string> listener = null)
    {
        _data = vhs_DataTraining.root.data;

        transform.Find("Anchor/Panel_Label/Label_Name").gameObject.GetComponent<UILabel>().text = _data.name;

        // Money is shown through vhs_TextFunction.AddComma, while AP is shown as the plain
        // integer.
        transform.Find("Anchor/Panel_Label/Label_Money").gameObject.GetComponent<UILabel>().text = vhs_TextFunction.AddComma(_data.consume_num);

        transform.Find("Anchor/Panel_Label/Label_Ap").gameObject.GetComponent<UILabel>().text = _data.consume_ap.ToString();

        transform.Find("Anchor/Panel_Label/Label_Detail").gameObject.GetComponent<UILabel>().text = string.Empty;

        base.CreateScreen(listener);
    }

    public override void CloseScreen()
    {
        OnCloseScreen();
    }

    protected override void ButtonClicked(string btnname)
    {
        switch (btnname)
        {
            case "Button_Back":
                vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_CLASS_DETAIL);
                break;
            case "Button_Accept":
                vhs_Controller.root.mainStatus.StopAutoUpdate();
                // Costs are negated into deltas, so a consume_num of 500 passes -500 to the
                // tutorial money.
                vhs_DataPool.root.UpdateTutorialMoney(-_data.consume_num);
                vhs_DataPool.root.UpdateTutorialAp(-_data.consume_ap);
                // OnNetworkResult ignores its argument, so the string passed here has no effect.
                OnNetworkResult("Complete");
                break;
            default:
                break;
        }
    }

    private void OnNetworkResult(string result)
    {
        // The status display gets the same negative deltas that the data pool got in
        // ButtonClicked.
        vhs_Controller.root.mainStatus.UpdateAp(-_data.consume_ap);
        vhs_Controller.root.mainStatus.UpdateMoney(-_data.consume_num);

        vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_CLASS_DETAIL);
        vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_PUZZLE);
    }

    public void OnApShortage(string buttonname)
    {
        switch (buttonname)
        {
            case "Button_Cancel":
                break;
            case "Button_Ok":
                // Ok sets AP to 100 in both the data pool and the status display. Both shortage
                // handlers then close the common dialog whatever button was pressed.
                vhs_DataPool.root.ap = 100;
                vhs_Controller.root.mainStatus.UpdateAp(100);
                break;
        }
        vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);
    }

    public void OnMoneyShortage(string buttonname)
    {
        switch (buttonname)
        {
            case "Button_Cancel":
                break;
            case "Button_Ok":
                break;
        }
        vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);
    }
}
