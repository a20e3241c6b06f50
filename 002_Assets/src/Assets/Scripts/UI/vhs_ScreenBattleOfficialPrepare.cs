/*
 * Sets up the preparation screen for an official battle. CreateScreen writes fixed team parameters
 * and helper counts into vhs_Number displays found by path under Panel_Numbers. It then clones
 * _BUTTON_VIEW_NUM copies of the button prefab under the menu panel, sets each up as a job icon,
 * and finally runs the base setup. ButtonClicked maps button names to other screens. The help
 * button and a network result of "rc_normal" both go to SetNextScreen, which updates the shared
 * cheer count and opens the common confirmation dialog.
 */
using UnityEngine;
using staticdata;

public class vhs_ScreenBattleOfficialPrepare : vhs_ScreenTweenActionBase
{
	public string	_BUTTON_LABEL;
	public int		_BUTTON_VIEW_NUM = 0; 

	public GameObject	_prefabButton;
	public GameObject	_panelMenu;
	private GameObject[]	_button;
	private vhs_IconImage[]	_icon;

	/// <summary>
	/// Entry i is written to the child named Param_i. A new entry needs a matching Param_N child,
	/// or transform.Find returns null and the chained .gameObject call throws.
	/// </summary>
	private int[] _teamParam =
	{
		160, 600, 140, 256, 128,
	};

	private int	_numHelper;
	private int _numHelperMax;

	//////////////////////////////////////////////////////////////////////////////////


	public override void CreateScreen()
	{

		for (int i = 0; i < _teamParam.Length; i++)
		{
			transform.Find( @"Camera/Anchor/Panel_Numbers/Param_" + i).gameObject.GetComponent<vhs_Number>().UpdateNumber(_teamParam[i].ToString(), vhs_Number.NumberColor.BASECOLOR);
		}

		_numHelperMax	= 50000;
		_numHelper		= 12345;

		transform.Find( "Camera/Anchor/Panel_Numbers/Numbers_HelperNumMax").gameObject.GetComponent<vhs_Number>().UpdateNumber(_numHelperMax.ToString(), vhs_Number.NumberColor.BASECOLOR);
		transform.Find( "Camera/Anchor/Panel_Numbers/Numbers_HelperNum").gameObject.GetComponent<vhs_Number>().UpdateNumber(_numHelper.ToString(), vhs_Number.NumberColor.BASECOLOR);

		_numHelperMax	= 50000;
		_numHelper		= 12345;

		transform.Find( "Camera/Anchor/Panel_Numbers/Numbers_HelperNumMax").gameObject.GetComponent<vhs_Number>().UpdateNumber(_numHelperMax.ToString(), vhs_Number.NumberColor.BASECOLOR);
		transform.Find( "Camera/Anchor/Panel_Numbers/Numbers_HelperNum").gameObject.GetComponent<vhs_Number>().UpdateNumber(_numHelper.ToString(), vhs_Number.NumberColor.BASECOLOR);
		
		
		//////////////////////////////////	


		// アイどレースボタンの生成  

		int num = _BUTTON_VIEW_NUM;

		// Both arrays are sized from the inspector value. With 0, the loop creates no buttons.
		_button = new GameObject[num];
		_icon = new vhs_IconImage[num];

		for (int i = 0; i < num; i++)
		{
			_button[i] = NGUITools.AddChild(_panelMenu, _prefabButton);
			// The index is formatted with three digits, so button 7 gets the suffix "007".
			_button[i].name = _BUTTON_LABEL + i.ToString("D3");
			_icon[i] = _button[i].GetComponent<vhs_IconImage>();
			_icon[i].Initialize(vhs_IconImage.TYPE.JOB);

			_icon[i].SetImage(1,0);

		}

		//////////////////////////////////	
		
		base.CreateScreen();


		}

	//////////////////////////////////////////////////////////////////////////////////

	public void ButtonClicked(string btnname)
	{
		switch(btnname)
		{
		case "Button_Back":
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_BATTLE_OFFICIAL_TOP);
			break;
		case "Button_Edit":
			// Stored in the shared character data before switching, naming this screen as the
			// formation menu's back target.
			vhs_DataCharacter.root._formationBack = vhs_ScreenController.SCREEN_ID.SCREEN_BATTLE_OFFICIAL_PREPARE; 
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_FORMATIONMENU);
			break;
		case "Button_Help":
			SetNextScreen();
			break;
		case "Button_Join":
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_BATTLE_OFFICIAL_CONTENDER);
			break;

			case "Button_setItem":
			break;

		case "Button_RemoveItem":
			break;

		}
	}

	//////////////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// Raises the network result event.
	/// </summary>
	/// <param name="result">API 処理結果</param>
	private void OnNetworkResult(string result)
	{
		// Any result other than "rc_normal" returns here, and no dialog is shown.
		if (result != "rc_normal")
		{
			return;
		}
		
		
		SetNextScreen();
	}
	//////////////////////////////////////////////////////////////////////////////////
	
	/// <summary>
	/// 次の画面へ.
	/// </summary>
	private void SetNextScreen()
	{	
		// This changes the shared matching result, so every call adds another 10.
		vhs_DataBattleOfficial.root.matchingResult.cheer_cnt += 10;	
		
		int num	= 10;
		// The common dialog text has its $FEED_MEMBERS$ placeholder replaced by num, which here
		// gives "10".
		vhs_DataDialogCommon.ReplaceTable[]	param = new vhs_DataDialogCommon.ReplaceTable[1] 
		{
			new vhs_DataDialogCommon.ReplaceTable("$FEED_MEMBERS$", num.ToString()),
		};
				
		// The replacement table is registered under the confirm id first, and then the common
		// dialog is opened with no callback.
		vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.BATTLEEVENT_FEED_CONFIRM, param);
		vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON,null);
	}
}
