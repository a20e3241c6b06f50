/*
 * Screen with no setup of its own beyond the base class; its Back button returns to the takeover
 * code screen.
 */
using UnityEngine;

/// <summary>
/// 画面　引継コード確認　
/// </summary>
public class vhs_ScreenCodeConfirm : vhs_ScreenBase
{
	//__________________________________________________________________________________________________
	//　メソッド
	//*

	//	初期化
	//
	//---------------------------------
	public override void CreateScreen()
	{
		base.CreateScreen();
	}
	//	ボタン　押されたとき
	//
	//---------------------------------
	private void ButtonClicked( string btnname )
	{
		// Button names other than Button_Back are ignored.
		switch ( btnname )
		{
		case "Button_Back":
			//　戻る
			vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_TAKEOVERCODE );
			break;
		}
	}
}
