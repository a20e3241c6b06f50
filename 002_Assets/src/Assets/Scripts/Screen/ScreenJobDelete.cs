/*
 * Lets the player pick up to ten job entries that are not in the formation, numbering each pick in
 * the order it was chosen, and sells them through the network after a confirmation dialog.
 * Clicking an icon toggles its unique ID in _selectitem and redraws the list. Decide hands the
 * list to the sell dialog, and its Yes answer copies the list into an array for JobDataSale. The
 * reply is totalled by reward item ID into shared common data, and then the finish dialog opens
 * and this screen is set again.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// @cond
public class vhs_ScreenJobDelete : vhs_ScreenJobListBase {
	private const int		_MAX_selectitem_NUM = 10;
	private const string	_ScreenName = "JOB";
	/// <summary>
	/// Holds the selected unique IDs in pick order; an entry's position plus one is the number
	/// shown on its icon.
	/// </summary>
	private List<string>	_selectitem;
	private UIButton		_button_decide;
	private UIButton		_Button_All;

	private string[] _formation;

	private Int32 _CommunicationsItemCount;
	
	string[] _SaleJobData;
	int _sellprice;
	int _sellpoint;
	
	private static Dictionary<string, int> uk;
	private static Dictionary<string, int> ul;
	/// @endcond

	public vhs_ScreenJobDelete() {}
	
	public override void CreateScreen() {
		
		_usemask = false;
		_nowscreen = vhs_ScreenController.SCREEN_ID.SCREEN_JOBDELETE;
		_formation = vhs_DataPool.root.GetFormation();
		_BUTTON_VIEW_NUM = 15;
		InitializeJobList();
		
		_selectitem = new List<string>();
		
		for( int ii = 0; ii < _buttonnum; ii++ ) {
			_icon[ii].SetLongPress( true );
		}
		
		// Both buttons must be looked up before UpdateJobList, because it ends in
		// UpdateDecideButton, which sets them.
		_button_decide = transform.Find("Camera/Anchor_Bottom/Panel_Bottom/Button_Decide").GetComponent< UIButton >();
		_button_decide.isEnabled = false;
		
		_Button_All = transform.Find("Camera/Anchor_Bottom/Panel_Bottom/Button_All").gameObject.GetComponent< UIButton >();
		_Button_All.isEnabled = false;
		
		UpdateJobList();
		
		base.CreateScreen();
	}
	
	public override void UpdateJobList() {
		
		// With no buttons the method returns early, so the Decide and All buttons keep the
		// disabled state set in CreateScreen.
		if( _buttonnum == 0 ) {
			return;
		}
		
		SortData();
		
		vhs_IconImage.SORT sort = GetIconBg();
		
		for( int ii = 0; ii < _buttonnum; ii++ ) {
			
			//	ƒAƒCƒRƒ“‰æ‘œ‚ÌXV
			_icon[ii].SetImage( _jobdata[ii]._data.jobicon, 0 );
			// ‘I‘ðó‘Ô
			if( CheckFormationFromMusumeUnique( _jobdata[ii]._param.musume_unique ) ){
				// Formation members are marked as formed and never get a selection number.
				_icon[ii].SetFormed( _usemask );
			} else {
				int num = GetSelect( _jobdata[ii]._param.musume_unique );
				if( num != 0 ) {
					_icon[ii].SetSelectNumber( num );
				} else if( _selectitem.Count >= _MAX_selectitem_NUM ){
					_icon[ii].SetSelectNumber( 0 );
				} else {
					_icon[ii].ReleaseSelectNumber();
				}
			}
			//	“ÁŽêƒAƒCƒRƒ“‚É‚·‚é.
			bool isSpecialicon = vhs_DataPool.root.CheckSpecialJobForFestival( _jobdata[ii]._param.musume_unique, 0 );
			_icon[ii].SetSpecial( isSpecialicon );
			int iconnumid = GetIconNumber( _jobdata[ii] );
			_icon[ii].SetNumber( sort, iconnumid );
		}
		
		UpdateDecideButton();
	}
	
	private int GetSelect( string uniqueid ) {
		// Returns the 1-based pick order, or 0 if the ID is not picked. Removing an earlier pick
		// renumbers the later ones: with A, B, C picked, removing A shows B as 1 and C as 2.
		for( int jj = _selectitem.Count, ii = 0; ii < jj; ii++ ) {
			if( _selectitem[ii] == uniqueid ) {
				return ii + 1;
			}
		}
		return 0;
	}
	
	private void UpdateDecideButton() {
		if( _selectitem.Count > 0 ) {
			_button_decide.isEnabled = true;
			_Button_All.isEnabled = true;
		} else {
			_button_decide.isEnabled = false;
			_Button_All.isEnabled = false;
		}
	}
	
	private void UpdateSelect( string uniqueid ) {
		// A second click on a picked ID removes it. A new pick is refused with the error sound
		// once ten entries are picked.
		if( _selectitem.Contains( uniqueid ) ) {
			vhs_Controller.root.soundController.PlaySE( vhs_DataSe.SE_CANCEL, false, 1f );
			_selectitem.Remove( uniqueid );
		} else {
			if( _selectitem.Count >= _MAX_selectitem_NUM ) {
				vhs_Controller.root.soundController.PlaySE( vhs_DataSe.SE_ERROR, false, 1f );
				return;
			}
			vhs_Controller.root.soundController.PlaySE( vhs_DataSe.SE_OK, false, 1f );
			_selectitem.Add( uniqueid );
		}
	}
	
	public override void ButtonClicked( string btnname ) {
		
		switch( btnname ) {
		case "Button_Back":
			vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_JOBMENU );
			break;
		case "Button_Sort":
			base.ButtonClicked( btnname );	//•œ‹A
			break;
		case "Button_All":
			// This clears the whole selection. UpdateJobList then disables both buttons again.
			_selectitem = new List<string>();
			UpdateJobList();
			break;
		case "Button_Decide":
			
			vhs_DataDialogCommon.ReplaceTable[] replaceTable = { new vhs_DataDialogCommon.ReplaceTable( "$SELL_TEXT$", "JOB,0,0" )};
			vhs_DataDialogCommon.SetCommonParam( vhs_DataDialogCommon.COMMON_ID.DIALOG_SELL, replaceTable );
			// The list itself is stored in shared data, not a copy, so the sell dialog sees the
			// same selection.
			vhs_DataCommon.root._selectitem = _selectitem;
			vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_SELL, OnDeleteJob );
			
			break;
		default:
			// The icon index is the text after the _BUTTON_LABEL prefix. For example, the prefix
			// followed by "12" gives index 12.
			int num = int.Parse( btnname.Substring(_BUTTON_LABEL.Length) );
			if( CheckFormationFromMusumeUnique( _jobdata[num]._param.musume_unique ) ) {
				vhs_Controller.root.soundController.PlaySE( vhs_DataSe.SE_ERROR, false, 1f );
				return;
			}
			UpdateSelect( _jobdata[num]._param.musume_unique );
			UpdateJobList();
			break;
		}
	}

	public void OnDeleteJob( string buttonname ) {
		
		switch( buttonname ) {
		case "Button_No":
			vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_JOBDELETE );
			break;
		case "Button_Yes":
		//	‘IŠð‚µ‚½uniqueid‚©‚ç‚Ì”p–½‚ÌŽÀŽÀs
			_SaleJobData = new string[_selectitem.Count];
		
			for( int ii = 0; ii < _selectitem.Count; ii++ ){
				_SaleJobData[ii] = _selectitem[ii];
			
			}
		
			vhs_Controller.root.networkController.JobDataSale( _SaleJobData, onItemDataUpdate );
			break;
		}
	}
	
	private void onItemDataUpdate( string result ){
		Debug.Log( "onItemDataUpdate=" + result );
		// When CheckNetworkError reports an error, nothing below runs and the sell dialog stays as
		// it is.
		if( CheckNetworkError( result, null ) ) {
			return;
		}
		
			string sale = "卒業生と別れました";
			vhs_DataDialogCommon.ReplaceTable[] replaceTable = { new vhs_DataDialogCommon.ReplaceTable( "$HELP_TEXT$", sale )};
			vhs_DataDialogCommon.SetCommonParam( vhs_DataDialogCommon.COMMON_ID.DIALOG_HELP, replaceTable );			
			
			job_musume_sale_reward_t[] wSaleValue = DATAPOOL.root.job_musume_sale_result.reward;
			int wvalueCoin = 0;
			int wvaluePoint = 0;
			// Reward amounts are summed by item ID. Amounts for ID 999 go to totalCoinValue,
			// amounts for ID 997 go to totalPointValue, and other IDs are ignored.
			for( int ii = 0; ii < wSaleValue.Length; ii++){
				int wItemId = wSaleValue[ii].item_id;
				int wItemNum = wSaleValue[ii].num;
				if( wItemId == 999 ){
					wvalueCoin += wItemNum;
				}
				if( wItemId == 997 ){
					wvaluePoint += wItemNum;
				}
				
			}
			
			vhs_DataCommon.root.totalCoinValue = wvalueCoin;
			vhs_DataCommon.root.totalPointValue = wvaluePoint;
			
			// The sell dialog is released before the finish dialog opens, and then this screen is
			// set again.
			vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_SELL);		

			vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_SELL_FINISH, null );				
			vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_JOBDELETE );	
		
	}
	
}	

/// @endcond
