/*
 * Serial-code dialog. On creation it clears the input label. It then shows either the invite
 * heading or the serial heading, depending on whether the shared dialog message contains "招待".
 * Button_C turns the typed text into an integer, with empty or unparsable input becoming 0, and
 * sends it with the current campaignId. A normal result opens the success help dialog. Every
 * click, matched or not, is forwarded to the listener afterwards.
 */
using UnityEngine;

public class vhs_DialogSerialCodeInput : vhs_DialogBase
{
   private int BUTTON_C = 1;
   private string[] Dialog_Title = new string[]{"入力完了" , "入力エラー"};
   private string[] Dialog_Body = new string[] { "シリアルコードを確認しました\n報酬はプレゼントボックスに送られます" , "シリアルコードを確認して、\nもう一度入力してください" };
   private string serial_code;


   public override void CreateScreen( System.Action<string> listener = null )
	{
	
   GameObject[] objects = new GameObject[]
   {
   transform.Find( "Anchor/Panel_Button/Button_C" ).gameObject,
    
		};
		GameObject InvitaLabel = transform.Find( "Anchor/Panel_Window/Invita_Label" ).gameObject;
        GameObject SerialLabel = transform.Find("Anchor/Panel_Window/Serial_Label").gameObject;
        // The label is cleared first, so serial_code read back from it starts as an empty string.
        transform.Find("Anchor/Panel_Button/Input/Label").gameObject.GetComponent<UILabel>().text = string.Empty;
		vhs_DataDialogCommon.DialogCommonParam param = vhs_DataDialogCommon.GetParam();
        serial_code = transform.Find("Anchor/Panel_Button/Input/Label").gameObject.GetComponent<UILabel>().text;
        // IndexOf returns -1 when the text is absent, and in that case the serial label is the one
        // shown.
        if (param._message.IndexOf("招待") == -1)
		{
            InvitaLabel.SetActive(false);
            SerialLabel.SetActive(true);
		}
		else 
		{
            InvitaLabel.SetActive(true);
            SerialLabel.SetActive(false);
		}
		base.CreateScreen( listener );
	}

    public override void CloseScreen()
    {
        OnCloseScreen();
    }

    protected override void OnCloseScreen()
    {
        vhs_Controller.root.dialogController.OnCloseScreen(gameObject);
    }

    protected override void ButtonClicked(string buttonname)
    {
   switch (buttonname)
		{
			case "Button_Back":
				vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_CODE_INPUT );
				break;
			case "Button_C":
				serial_code = transform.Find("Anchor/Panel_Button/Input/Label").gameObject.GetComponent<UILabel>().text;
                // Null and empty input both become "0" before validation.
                if (serial_code == null)
                {
                    serial_code = "0";
                }
                if (serial_code == string.Empty)
                {
                    serial_code = "0";
                }
                // Text that int.TryParse rejects becomes "0", and that includes values outside the
                // int range. This keeps int.Parse below from throwing. For example, "12a" gives 0,
                // while "007" stays as it is and parses to 7.
                serial_code = FlippedInaccurateCharacter(serial_code);
                Debug.Log("serial_code=" + serial_code);

				int campaign = vhs_DataCommon.root.campaignId;
				int serialnum = int.Parse(serial_code);
            
				vhs_Controller.root.networkController.SetSerialNum(campaign,serialnum, OnSetSerialNum);

				break;
			case "Button_Cancel":
				vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_CODE_INPUT );
				break;
		}

         // Runs after the switch for every button name, including names that no case handles.
         if (_listener != null)
         {
             _listener(buttonname);
		}
    }

    /// <summary>
    /// Returns the input unchanged when it parses as an int, and returns "0" otherwise.
    /// </summary>
    string FlippedInaccurateCharacter(string input_text)
    {
        int OutInt;
        if (!int.TryParse(input_text, out OutInt))
        {
            input_text = "0";
        }
     return input_text;
    }


    /// <summary>
    /// Only "rc_normal" is acted on. It opens the help dialog with the first title and body and no
    /// callback, and any other result is ignored here.
    /// </summary>
    private void OnSetSerialNum(string result)
    {
        if (result == "rc_normal")
        {
            vhs_DataCommon.root.helpTitle = Dialog_Title[0];
            vhs_DataDialogCommon.ReplaceTable[] table = new vhs_DataDialogCommon.ReplaceTable[] { new vhs_DataDialogCommon.ReplaceTable("$HELP_TEXT$", Dialog_Body[0]) };
            vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.DIALOG_HELP, table);
            vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_HELP, null);
        }
    }
}
