/*
 * Shows a recreation venue's name, money cost and AP cost next to the player's avatar at half
 * scale. The dialog opens only after the avatar has downloaded. Accept checks AP, then money. If
 * both pass, it stops status auto-update and disables the map menu. Then, in the tutorial, it
 * copies the costs into the shared vhs_DataRecreation record, applies them to the tutorial totals
 * and moves to the event player screen; outside the tutorial it sends the venue ID to the server.
 */
using System;
using UnityEngine;

public class vhs_DialogRecreationDetail : vhs_DialogBase
{
	private staticdata.playground _data;

	private vhs_Avatar _avatar;

	public override void CreateScreen(Action<string> listener = null)
	{
		_data = vhs_DataRecreation.root.data;
		((Component)base.transform.Find("Anchor/Panel_Label/Label_Name")).gameObject.GetComponent<UILabel>().text = _data.playground_name;
		((Component)base.transform.Find("Anchor/Panel_Numbers/Numbers_Money")).gameObject.GetComponent<vhs_Number>().UpdateNumber(vhs_TextFunction.AddPlusMinusComma(_data.consume_num), vhs_Number.NumberColor.BASECOLOR);
		((Component)base.transform.Find("Anchor/Panel_Numbers/Numbers_Ap")).gameObject.GetComponent<vhs_Number>().UpdateNumber("-" + _data.consume_ap, vhs_Number.NumberColor.BASECOLOR);
		GameObject avatarRoot = ((Component)base.transform.Find("Anchor/Panel_Avatar/Avatar")).gameObject;
		GameObject gameObject = NGUITools.AddChild(avatarRoot);
		_avatar = gameObject.AddComponent<vhs_Avatar>();
		_avatar.Initialize(string.Empty, vhs_DataPool.root.GetMyAvatarParts(), OnDownloadedAvatar, true);
		_avatar.SetScale(0.5f, 0.5f);
	}

	public void OnDownloadedAvatar(string result)
	{
		_avatar.GotoAndPlay("_joy");
		// Opening is held back until the avatar download callback arrives.
		base.CreateScreen();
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
			vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_RECREATION_DETAIL);
			break;
		case "Button_Accept":
		{
			if (!vhs_DialogCheckAp.root.CheckAP(_data.consume_ap))
			{
				break;
			}
			// Negating the signed cost gives the amount needed: consume_num of -500 needs money of
			// at least 500.
			if (vhs_DataPool.root.GetMoney() < -_data.consume_num)
			{
				string itemNameFromId = vhs_DataPool.root.GetItemNameFromId(999);
				vhs_DataDialogCommon.ReplaceTable[] replacetables = new vhs_DataDialogCommon.ReplaceTable[1]
				{
					new vhs_DataDialogCommon.ReplaceTable("$MONEY_NAME$", itemNameFromId)
				};
				vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.MONEY_SHORTAGE, replacetables);
				vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);
				break;
			}
			vhs_Controller.root.mainStatus.StopAutoUpdate();
			vhs_Controller.root.mainStatus.SetMainMenuDisabled(vhs_MainStatus.MENU.MAP);
			if (vhs_Controller.root.tutorialController.CheckTutorial())
			{
				vhs_DataRecreation.root.name = _data.playground_name;
				// AP is negated into a signed change, while money is copied already signed, so
				// both hold deltas for the Update calls below.
				vhs_DataRecreation.root.ap = -_data.consume_ap;
				vhs_DataRecreation.root.stress = _data.change_num;
				vhs_DataRecreation.root.money = _data.consume_num;
				vhs_DataRecreation.root.eventid = "cc" + _data.gimmick_id;
				vhs_DataRecreation.root.message = string.Empty;
				vhs_DataPool.root.UpdateTutorialMoney(vhs_DataRecreation.root.money);
				vhs_DataPool.root.UpdateTutorialStress(vhs_DataRecreation.root.stress);
				vhs_DataPool.root.UpdateTutorialAp(vhs_DataRecreation.root.ap);
				SetNextScreen();
				break;
			}
			int playgroundId = _data.ID;
			vhs_Controller.root.networkController.DoRecreation(playgroundId, delegate(string result)
			{
				OnNetworkResult(result);
			});
			break;
		}
		}
	}

	private void OnNetworkResult(string result)
	{
	}

	private void SetNextScreen()
	{
		vhs_Controller.root.mainStatus.UpdateAp(vhs_DataRecreation.root.ap);
		vhs_Controller.root.mainStatus.UpdateMoney(vhs_DataRecreation.root.money);
		vhs_DataEventPlayer.root.type = vhs_ScreenEventPlayer.TYPE.RECREATION;
		vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_EVENTPLAYER);
	}

	public void OnApShortage(string buttonname)
	{
		switch (buttonname)
		{
		case "Button_Ok":
			// OK refills AP to 100 in both data and display; either button then closes the common
			// dialog.
			vhs_DataPool.root.ap = 100;
			vhs_Controller.root.mainStatus.UpdateAp(100);
			break;
		case "Button_Cancel":
			break;
		}
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);
	}
}
