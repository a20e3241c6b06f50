/*
 * Builds the sell-finished dialog. Its buttons come from the common dialog parameters, it shows
 * the message text, and point and coin windows hold totals read from vhs_DataCommon. A window is
 * hidden when its total is zero, and the coin window moves up when both totals are nonzero. The
 * centre button is always renamed Button_Sell_Finish. A click plays a sound, then goes to the
 * listener or, without one, releases this dialog.
 */
using UnityEngine;

public class vhs_DialogSellFinish : vhs_DialogBase
{
	private const float _OFFSET_WINDOW_Y = 50.0f;

	private GameObject Coin_Window;
	private GameObject Point_Window;

	int Total_Point_Value = 0;
	int Total_Coin_Value = 0;
	
	private int BUTTON_R = 0;
	
	private int BUTTON_C = 1;
	private int BUTTON_L = 2;
	
	public override void CreateScreen ( System.Action<string> listener = null ) 
	{		
		UnityEngine.GameObject[] _buttons = 
			new UnityEngine.GameObject[]{ 
				transform.Find("Anchor/Panel_Button/Button_R").gameObject,
				transform.Find("Anchor/Panel_Button/Button_C").gameObject,
				transform.Find("Anchor/Panel_Button/Button_L").gameObject
			};
		
		UnityEngine.GameObject _buttonslabel_r =
			transform.Find("Anchor/Panel_Button/Button_R/Label").gameObject;
		UnityEngine.GameObject _buttonslabel_c =
			transform.Find("Anchor/Panel_Button/Button_C/Label").gameObject;
		UnityEngine.GameObject _buttonslabel_l =
			transform.Find("Anchor/Panel_Button/Button_L/Label").gameObject;
		
		UILabel _messageLabel = transform.Find("Anchor/Panel_Window/Label").gameObject.GetComponent<UILabel>();
		
		Coin_Window = transform.Find("Anchor/Panel_Window/Coin_Window").gameObject;
		Point_Window = transform.Find("Anchor/Panel_Window/Point_Window").gameObject;
		
		vhs_DataDialogCommon.DialogCommonParam dparam = vhs_DataDialogCommon.GetParam();
			
		// Both number displays start with helpTitle. A nonzero total below overwrites its display
		// with the comma-formatted total, so helpTitle stays only where the total is zero, and
		// that window is hidden.
		vhs_Number point =  transform.Find("Anchor/Panel_Window/Point_Window/Numbers_Point").gameObject.GetComponent<vhs_Number>();
		point.UpdateNumber(vhs_DataCommon.root.helpTitle ,vhs_Number.NumberColor.BASECOLOR);
		vhs_Number coin =  transform.Find("Anchor/Panel_Window/Coin_Window/Numbers_Coin").gameObject.GetComponent<vhs_Number>();
		coin.UpdateNumber(    vhs_DataCommon.root.helpTitle     ,vhs_Number.NumberColor.BASECOLOR);
		
		_buttonslabel_r.GetComponent<UISprite>().spriteName = dparam._buttonR;
		_buttons[BUTTON_R].SetActive( dparam._buttonR != string.Empty );
		_buttons[BUTTON_R].name = GetButtonName( dparam._buttonR );
		
		_buttonslabel_c.GetComponent<UISprite>().spriteName = dparam._buttonC;
		_buttons[BUTTON_C].SetActive( dparam._buttonC != string.Empty );
		_buttons[BUTTON_C].name = GetButtonName( dparam._buttonC );
		
		_buttonslabel_l.GetComponent<UISprite>().spriteName = dparam._buttonL;
		_buttons[BUTTON_L].SetActive( dparam._buttonL != string.Empty );
		_buttons[BUTTON_L].name = GetButtonName( dparam._buttonL );
		
		bool flg = false;
		
		//総ポイント計算
		Total_Point_Value = vhs_DataCommon.root.totalPointValue;
		
		// A zero total hides the point window; leaving flg false here keeps the coin window at its
		// place.
		if( 0 == Total_Point_Value )
		{
			Point_Window.SetActive( false );
		}
		else
		{	
			flg = true;
			transform.Find("Anchor/Panel_Window/Point_Window/Numbers_Point").GetComponent<vhs_Number>().UpdateNumber(vhs_TextFunction.AddComma(Total_Point_Value),vhs_Number.NumberColor.BASECOLOR);	
		}

		//総コイン計算
		Total_Coin_Value = vhs_DataCommon.root.totalCoinValue;
		
		if( 0 == Total_Coin_Value )
		{
			Coin_Window.SetActive( false );
		}
		else
		{
			//総コイン計算
			transform.Find("Anchor/Panel_Window/Coin_Window/Numbers_Coin").GetComponent<vhs_Number>().UpdateNumber(vhs_TextFunction.AddComma(Total_Coin_Value),vhs_Number.NumberColor.BASECOLOR);	
			
			// オフセットが必要な場合だけオフセット
			if(flg){
				Vector3 pos = Coin_Window.transform.localPosition;
				Coin_Window.transform.localPosition = new Vector3(pos.x,pos.y+_OFFSET_WINDOW_Y,pos.z);
			}
		}
		
		_messageLabel.text = dparam._message;
		
		GameObject pointWindow = transform.Find("Anchor/Panel_Window/Point_Window").gameObject;

		GameObject coinWindow = transform.Find("Anchor/Panel_Window/Coin_Window").gameObject;
		
		// A window with a positive total is made active. A negative total is neither hidden above
		// nor activated here, so its window keeps whatever state it had.
		if( 0 < Total_Coin_Value)
		{
			coinWindow.SetActive( true );
		}
		
		if( 0 < Total_Point_Value)
		{	
			pointWindow.SetActive( true );
		}
		
		// Set after GetButtonName, so the centre button's name doesn't depend on its sprite, and
		// before base.CreateScreen runs.
		_buttons[BUTTON_C].name = "Button_Sell_Finish";
		base.CreateScreen( listener );
	}

	/// <summary>
	/// Unlike the common dialog's mapping, the yes and no sprites fall through to Button_None here.
	/// </summary>
	private string GetButtonName( string imagename )
	{
		switch(imagename){
		case "button_enter":     return "Button_Accept";
		case "button_back":      return "Button_Back";
		case "button_M_cancel":  return "Button_Cancel";
		case "button_M_OK":      return "Button_Ok";
		default:                 return "Button_None";
		}
	}
	
	public override void CloseScreen ()
	{
		OnCloseScreen();
	}
		
	protected override void OnCloseScreen()
	{
		vhs_Controller.root.dialogController.OnCloseScreen( gameObject );
	}
	
	protected override void ButtonClicked( string buttonname )
	{
		
		vhs_Controller.root.soundController.PlaySE( vhs_SoundController.SEID.SE_REF_130828_2, false, 1.0f );
		
		// Without a listener, OnOpenScreen is called for this object before the sell-finished
		// dialog is released.
		if( _listener != null ){
			_listener( buttonname );
		}
		else {
			vhs_Controller.root.dialogController.OnOpenScreen( gameObject );
			vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_SELL_FINISH );
		}
	}
	
}
