/*
 * Checks that the current AP covers a cost and, when it doesn't, opens the AP shortage dialog with
 * no listener. The handlers form a dialog chain. When the shop dialog closes, the AP shortage
 * common dialog reopens with OnApShortage attached. Its OK button either uses an AP item or, if
 * the player holds none, shows an item-shortage prompt. That prompt's OK opens the shop on the AP
 * category. The single shared instance keeps the AP value from before the item use, so OnUseItem
 * can work out how much was recovered.
 */
using UnityEngine;

public class vhs_DialogCheckAp
{
	public static readonly vhs_DialogCheckAp root = new vhs_DialogCheckAp();
	private const int ITEM_AP_DEFAULT = 2;
	private const int SHOP_AP_ID = 1;
	
	private int _lastap;
	
	/// <summary>
	/// Returns true when current AP is at least useap; otherwise it opens the shortage dialog and
	/// returns false, so the caller must not go on with the action.
	/// </summary>
	public bool CheckAP( int useap )
	{
		if( vhs_DataPool.root.GetApNow() < useap ){
			vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_AP_SHORTAGE, null );
			return false;
		}
		return true;
	}
	
	private void OnApShortage( string buttonname )
	{
		vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON );
		
		switch(buttonname){
		case "Button_Ok":
			if( vhs_DataPool.root.GetItemNumFromID( ITEM_AP_DEFAULT ) <= 0 ){
				vhs_DataDialogCommon.SetCommonParam( vhs_DataDialogCommon.COMMON_ID.AP_ITEM_SHORTAGE, null );
				vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON, OnItemShortage );
			}
			else {
				// AP is stored and auto update is stopped before the item call, so the difference
				// in OnUseItem reflects only the item's effect.
				_lastap = vhs_DataPool.root.GetApNow();
				vhs_Controller.root.mainStatus.StopAutoUpdate();
				vhs_Controller.root.networkController.UseItem( ITEM_AP_DEFAULT, OnUseItem );
			}
			break;
		}
	}
	
	private void OnItemShortage( string buttonname )
	{
		vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON );
		
		switch(buttonname){
		case "Button_Ok":
			vhs_DataShop.root.dialogshopcategory = SHOP_AP_ID;
			vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_SHOP, OnDialogShopClosed );
			break;
		}
	}
	
	private void OnDialogShopClosed( string buttonname )
	{
		vhs_DataDialogCommon.SetCommonParam( vhs_DataDialogCommon.COMMON_ID.AP_SHORTAGE, null );
		vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON, OnApShortage );
	}

	private void OnUseItem( string result )
	{
		if( result != "rc_normal" ){
			Debug.Log( "vhs_DialogCheckAp.OnUseItem( result:"+result+" )" );
		}
		
		// Recovered AP is the rise since _lastap, clamped at 0; for example, 5 before and 35 after
		// gives 30. This runs even when the result is not "rc_normal".
		int createdap = vhs_DataPool.root.GetApNow() - _lastap;
		if( createdap < 0 ){
			createdap = 0;
		}
		vhs_Controller.root.mainStatus.UpdateAp( createdap );
		vhs_Controller.root.mainStatus.StartAutoUpdate( 2f );
		vhs_LocalNotification.SendLocalNotificationApRecovery();
		vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON );
	}
}
