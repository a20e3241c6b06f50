/*
 * A singleton reached through root wraps Mobage SDK calls: platform documents, bank balance, an
 * offerwall ad, logout, push notifications, sharing, a LINE share link, store update, purchases,
 * custom event reports and the community UI. Many entry points return at once when
 * vhs_DataCommon.root.isLoginMobage is false. Calls that open SDK screens mute sound and set the
 * network mask, and their completion callbacks undo both. A purchase runs Payment, then
 * PAYMENT_2_CONFIRMDIALOG, then PAYMENT_3_USER_COMMITED, which branches on the current screen.
 * Fields hold the state these callbacks share: the logout listener, the purchase ID and listener,
 * the cached balance and a send-in-progress flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class vhs_Mobage
{
	////////////////////////////////////////////////////////////////////////////////
	// JKV Event
	////////////////////////////////////////////////////////////////////////////////

	public const int JKV_CUSTOMEVENT_1ST				= 0;	//初回起動
	public const int JKV_CUSTOMEVENT_2ND				= 1;	//二回目起動

	/// <summary>
	/// SendCustomEvent indexes this array directly with its event number, so entries must stay in
	/// the order of the constants above.
	/// </summary>
	public static string[] JKV_CUSTOMEVENT_LABEL = {
		"JKV_CUSTOM_EVENT_0",
		"JKV_CUSTOM_EVENT_1",
	};

	////////////////////////////////////////////////////////////////////////////////
	
	public static readonly vhs_Mobage root = new vhs_Mobage();
	
	private bool	_isLogin		= false;
	/// <summary>
	/// Cached balance, written only by a successful UpdateBalance and read by GetBalance; it is 0
	/// until then.
	/// </summary>
	private int		_balance		= 0;
	/// <summary>
	/// Holds the Logout caller's listener, because the platform's complete and cancel callbacks
	/// take no arguments.
	/// </summary>
	private System.Action<string>	_listener = null;
	
	/// <summary>
	/// Kept from Payment so that later purchase callbacks can look up the item and report back to
	/// the caller.
	/// </summary>
	private int		_shopID			= 0;
	private System.Action<string>	_paymentListener = null;

	//SendCustomEvent重送防止フラグ
	private bool	_sendingcustom	= false;
	
	//ネットワークのマスク用.
	public bool	_isNetworkMask	= false;
	
	//***********************************
	//ログイン完了時に呼ばれる。.
	public void LoginComplete()
	{
		_isLogin = true;
	}
	
	////////////////////////////////////////////////////////////////
	// Agreement
	public void OpenLegalDocument()
	{
		if(!vhs_DataCommon.root.isLoginMobage)
		{
			return;
		}
		
		// Mute and mask are set before the document opens and are cleared only in OnDocument, so
		// they stay on until that callback runs.
		vhs_Controller.root.soundController.SetSoundMute(true);
		
		_isNetworkMask = true;
		vhs_Controller.root.networkController.SetNetworkMask(true);

		// Each Open*Document method repeats this sequence and differs only in the index passed
		// here, 0 through 5.
		MobageJPService.openDocument(0, OnDocument);
	}
	
	public void OpenAgreementDocument() 
	{
		if(!vhs_DataCommon.root.isLoginMobage)
		{
			return;
		}
		
		vhs_Controller.root.soundController.SetSoundMute(true);
		
		_isNetworkMask = true;
		vhs_Controller.root.networkController.SetNetworkMask(true);

		MobageJPService.openDocument(1, OnDocument);
	} 
	
	public void OpenContactDocument() 
	{
		if(!vhs_DataCommon.root.isLoginMobage)
		{
			return;
		}
		
		vhs_Controller.root.soundController.SetSoundMute(true);
		
		_isNetworkMask = true;
		vhs_Controller.root.networkController.SetNetworkMask(true);

		MobageJPService.openDocument(2, OnDocument);
	}
	
	public void OpenTosLiteDocument() 
	{
		if(!vhs_DataCommon.root.isLoginMobage)
		{
			return;
		}
		
		vhs_Controller.root.soundController.SetSoundMute(true);
		
		_isNetworkMask = true;
		vhs_Controller.root.networkController.SetNetworkMask(true);

		MobageJPService.openDocument(3, OnDocument);
	}
	
	
	public void OpenAgreementLiteDocument() 
	{
		if(!vhs_DataCommon.root.isLoginMobage)
		{
			return;
		}

		vhs_Controller.root.soundController.SetSoundMute(true);
		
		_isNetworkMask = true;
		vhs_Controller.root.networkController.SetNetworkMask(true);

		MobageJPService.openDocument(4, OnDocument);
	}
	
	public void OpenSMSVerificationDocument() 
	{
		if(!vhs_DataCommon.root.isLoginMobage)
		{
			return;
		}

		vhs_Controller.root.soundController.SetSoundMute(true);
		
		_isNetworkMask = true;
		vhs_Controller.root.networkController.SetNetworkMask(true);

		MobageJPService.openDocument(5, OnDocument);
	}
	
	/// <summary>
	/// This is the shared close callback for all six document methods.
	/// </summary>
	public void OnDocument()
	{
		vhs_Controller.root.soundController.SetSoundMute(false);
		
		_isNetworkMask = false;
		vhs_Controller.root.networkController.SetNetworkMask(false);
	}

	////////////////////////////////////////////////////////////////
	// Bank
	public void OpenBankUI(System.Action<string> listener=null)
	{
		if(!vhs_DataCommon.root.isLoginMobage)
		{
			return;
		}

		// The listener is captured in the closure, so the balance request goes out after the bank
		// UI closes.
		MobageService.showBankUI(()=>{
			
			//バンクを通った際には必ずバランスを更新する
			UpdateBalance(listener);
		});
	}
	
	public void UpdateBalance(System.Action<string> listener = null)
	{
		// When not logged in, the listener gets an empty string and the cached balance is left
		// unchanged.
		if(!vhs_DataCommon.root.isLoginMobage)
		{
			if(listener != null)
			{
				listener(string.Empty);
			}
			return;
		}
		
		// On success the listener gets the new balance as text, for example 1500 becomes "1500".
		// On error it gets the error description and the cache is unchanged, so callers tell the
		// cases apart only by content.
		Mobage.Bank.Account.GetBalance( ( balance )=> {
			
			_balance = balance;
			
			if(listener != null)
			{
				listener(_balance.ToString());
			}
			
		}, ( error )=> {
			
			if(listener != null)
			{
				listener(error.description);
			}
		});
	}
	
	
	public int GetBalance()
	{
		return _balance;
	}
	
	////////////////////////////////////////////////////////////////
	// OfferWall
	public void showAdOfferwallC()
	{
		if(!vhs_DataCommon.root.isLoginMobage)
		{
			return;
		}

		//ネットワーク中にタップ禁止
		vhs_Controller.root.networkController.SetNetworkMask(true);
		
		Mobage.Ad.Offerwall offerwallC = new Mobage.Ad.Offerwall((Mobage.Ad.FrameId)2);

		// Loading and showing are separate: the ad is shown only when ReceiveAd fires after
		// LoadAd.
		offerwallC.ReceiveAd += ( object sender, System.EventArgs e) => 
		{
			offerwallC.Show();
		};
		
		offerwallC.FailedToReceiveAd += ( object sender, Mobage.Ad.Error e ) => 
		{
			Debug.Log("showAdOfferwallC Error: " + e.Code);

			offerwallC.Hide();

			vhs_Controller.root.networkController.SetNetworkMask(false);

			string title			= "Error";
			string message			= null;

			// Only ServerError gets its own message; every other code falls back to the generic
			// one.
			switch(e.Code)
			{
				case Mobage.Ad.ErrorCode.ServerError:
				message = "Network Error";
				break;
				default:
				message = "Unexpected Error";
				break;
			}
			
			showErrorDialog(title, message);
		};
		
		offerwallC.LeaveApplication += ( object sender, System.EventArgs e) => 
		{
		};
		
		offerwallC.PresentScreen += ( object sender, System.EventArgs e) => 
		{
		};
		
		offerwallC.DismissScreen += ( object sender, System.EventArgs e) => 
		{
			offerwallC.Hide();

			vhs_Controller.root.networkController.SetNetworkMask(false);
			
		};

		// All handlers are attached before LoadAd, so they are in place when its events arrive.
		offerwallC.LoadAd();
	}
	
	void showErrorDialog(string title, string message)
	{
	}

	////////////////////////////////////////////////////////////////////////////
	// Logout
	public void Logout(System.Action<string>	listener )
	{
		_listener = listener;
		
		if(!vhs_DataCommon.root.isLoginMobage)
		{
			// Without a login there is no platform dialog, and the logout is reported as complete
			// at once.
			if(null != _listener)
			{
				_listener("LOGOUT_COMPLETE");
			}
			return;
		}

		MobagePlatform.showLogoutDialog(onLogoutComplete,onLogoutCancel);
	}

	public void onLogoutComplete() 
	{
		if(null != _listener)
		{
			_listener("LOGOUT_COMPLETE");
		}
		
	}
	
	public void onLogoutCancel() 
	{
		if(null != _listener)
		{
			_listener("LOGOUT_CANCEL");
		}
	}
	
	////////////////////////////////////////////////////////////////////////////
	// Push Notification
	public void setRemoteNotificationsEnabled()
	{
		if(!vhs_DataCommon.root.isLoginMobage)
		{
			return;
		}

		MobageSocialRemoteNotification.setRemoteNotificationsEnabled(true, onRemoteNotificationsEnabledSuccess, onRemoteNotificationsEnabledError);
	}

	void onRemoteNotificationsEnabledSuccess()
	{
	}
	
	void onRemoteNotificationsEnabledError(MobageError error)
	{
	}
	
	////////////////////////////////////////////////////////////////////////////
	// ソーシャルコントリビューション
	public void OpenSNScontribution(string message , string title ="mobage", string pictureUrl="")
	{
		if(!vhs_DataCommon.root.isLoginMobage)
		{
			return;
		}

		//投稿
		MobageJPService.shareMessage(message,title,pictureUrl, onDismiss);
	}

	void onDismiss() 
	{
	}
	
	////////////////////////////////////////////////////////////////////////////
	// ライングッタping
	public void SendLineMessage(string msg)
	{
		string	str	= "http://line.me/R/msg/text/?" + WWW.EscapeURL(msg);
		Application.OpenURL(str);
	}
	
	////////////////////////////////////////////////////////////////////////////
	// アップデートモーダル
	public void UpdateAppli()
	{
		string	str	= vhs_Define.ANDROID_APPLI_PATH;
		Application.OpenURL(str);
	}
	
	////////////////////////////////////////////////////////////////////////////
	// Purchase
	public void Payment(int ID , System.Action<string> listener = null)
	{
		// Only the flag is set here; the network controller's mask is not touched until a later
		// callback clears it.
		_isNetworkMask = true;
		
		_shopID				= ID;
		_paymentListener	= listener;
		
		// The purchase/mobage/start request goes out first. continueTransaction then reads the
		// transaction string from DATAPOOL right after it.
		vhs_Mobage.purchase.start(_shopID);
		
	    MobageBankDebit.continueTransaction( DATAPOOL.root.purchase.mobage_transaction_str,			//トランザクションID
	                                        PAYMENT_2_CONFIRMDIALOG,		//購入手続きを進める(成功)
	                                        PAYMENT_2_TRANSACTION_ERROR,	//購入失敗
	                                        PAYMENT_2_TRANSACTION_CANCEL); 	//購入手続きをキャンセル
	}

	//************************************
	public void PAYMENT_2_CONFIRMDIALOG(MobageTransaction transaction) 
	{
	    // Opens the user's confirmation for this transaction: commit leads to
	    // PAYMENT_3_USER_COMMITED and cancel to PAYMENT_3_USER_CANCELED.
	    MobageBankDebit.openTransaction(transaction.id, PAYMENT_3_USER_COMMITED, PAYMENT_3_USER_CANCELED);
	}
	
	public void PAYMENT_2_TRANSACTION_ERROR(MobageError error) 
	{
		// This path only clears the mask; the payment listener is not called.
		_isNetworkMask = false;
		vhs_Controller.root.networkController.SetNetworkMask(false);
	}
	
	public void PAYMENT_2_TRANSACTION_CANCEL() 
	{
		_isNetworkMask = false;
		vhs_Controller.root.networkController.SetNetworkMask(false);
		
		if(_paymentListener != null)
		{
			// The caller learns of a cancel through the string "cancel".
			_paymentListener("cancel");
		}
	}
	
	//************************************
	public void PAYMENT_3_USER_COMMITED(MobageTransaction transaction) 
	{
		_isNetworkMask = false;
		vhs_Controller.root.networkController.SetNetworkMask(false);

		// The transaction string is sent for verification before the screen-dependent follow-up
		// runs.
		vhs_Mobage.purchase.verify(DATAPOOL.root.purchase.mobage_transaction_str);

		// On arbeit, puzzle and shop screens the completion dialog is shown, and on the gacha list
		// the gacha result runs. Any other screen reports "complete" straight to the listener.
		switch(vhs_Controller.root.screenController.GetCurrentScreen())
		{
		case vhs_ScreenController.SCREEN_ID.SCREEN_ARBEIT:
		case vhs_ScreenController.SCREEN_ID.SCREEN_PUZZLE:
		case vhs_ScreenController.SCREEN_ID.SCREEN_SHOP:
			SetDialogPaymentComplete();
			break;
		case vhs_ScreenController.SCREEN_ID.SCREEN_GACHALIST:
			GachaResultDecide();
			break;
		default:
			if(_paymentListener != null)
			{
				_paymentListener("complete");
			}
			break;
		}
	}

	void OnNetworkResultGacha(string result)
	{
		// Only "rc_normal" switches to the gacha event player; every other result is ignored.
		switch(result)
		{
		case "rc_normal":
			
			vhs_DataEventPlayer.root.type = vhs_ScreenEventPlayer.TYPE.GACHA;
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_EVENTPLAYER);
			break;
		}
	}

	
	public void PAYMENT_3_USER_CANCELED(MobageError error) 
	{
		// As on the error path, the mask is cleared and the payment listener is not called.
		_isNetworkMask = false;
		vhs_Controller.root.networkController.SetNetworkMask(false);
	}


	IEnumerator PAYMENT_FINALIZE() 
	{
		// Waits one frame and then sends the verify request.
		yield return 0;
		vhs_Mobage.purchase.verify(DATAPOOL.root.purchase.mobage_transaction_str);
	}

	void SetDialogPaymentComplete()
	{
		// Refreshes the balance, and the result string goes to vhs_ScreenShop.OnUpdateMobaCoin.
		root.UpdateBalance(vhs_ScreenShop.OnUpdateMobaCoin);



		// The shop entry is found by the ID that Payment stored.
		staticdata.shop	shop = vhs_DataPool.root.GetShopItemDataFromID(_shopID);

		// When the first item type is 2, the slot dialog also shows before and after counts from
		// vhs_DataShop; any other type shows only the goods name.
		if(shop.item_type[0] == 2)
		{
			vhs_DataDialogCommon.ReplaceTable[]	param = 
			{
				new vhs_DataDialogCommon.ReplaceTable( "$ITEM_NAME$" , shop.goods_name ),
				new vhs_DataDialogCommon.ReplaceTable( "$BEFORE_NUM$" , vhs_DataShop.root.before.ToString() ),
				new vhs_DataDialogCommon.ReplaceTable( "$AFTER_NUM$" , vhs_DataShop.root.after.ToString() )
			};
			vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.SHOP_SLOT_COMPLETE_BUY , param);
		}
		else
		{
			vhs_DataDialogCommon.ReplaceTable[]	param = 
			{
				new vhs_DataDialogCommon.ReplaceTable( "$ITEM_NAME$" , shop.goods_name )
			};
			vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.SHOP_ITEM_COMPLETE_BUY, param);
		}
		
		
		vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON, OnBuyComplete);
	}

	void OnBuyComplete(string btnname)
	{
		switch (btnname)
		{
			// Only Button_Ok is handled. The shop screen is set again, while arbeit and puzzle
			// report "finish_complete" to the payment listener.
			case "Button_Ok":
			vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);

			switch(vhs_Controller.root.screenController.GetCurrentScreen())
			{
				case vhs_ScreenController.SCREEN_ID.SCREEN_SHOP:
				vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_SHOP);
				break;
				case vhs_ScreenController.SCREEN_ID.SCREEN_ARBEIT:
				case vhs_ScreenController.SCREEN_ID.SCREEN_PUZZLE:
				if(_paymentListener != null)
				{
					_paymentListener("finish_complete");
				}
				break;
			}
			break;
		}
	}

	void GachaResultDecide()
	{
		//流石に残高は更新しないとだめだと思うのでここに記述する
		UpdateBalance(vhs_ScreenGachaList.UpdateBoard);
		
		vhs_DataEventPlayer.root.type = vhs_ScreenEventPlayer.TYPE.GACHA;
		vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_EVENTPLAYER);
	}
	
	////////////////////////////////////////////////////////////////////////////
	// JKV Event
	//送るイベント番号
	public void SendCustomEvent(int customnumber)
	{
		//送信中ならなにもしない
		if(_sendingcustom)
		{
			return;
		}
		
		//コールバックを受け取っているか
		int	eventState = vhs_LocalData.root.GetCustomEvent(customnumber);
		// Only a stored state of 1 is sent. Success stores 2, so the event is not sent again; an
		// error leaves it at 1, so a later call retries.
		switch(eventState)
		{
		case 1:
			//送る
			break;
		default:
			return;
		}
		
		// The flag is set before the request and cleared in both callbacks, so only one send is in
		// flight at a time.
		_sendingcustom = true;
		Mobage.Ad.EventReporter.SendCustomEvent( JKV_CUSTOMEVENT_LABEL[customnumber] ,() =>
	    {
			_sendingcustom = false;
			Debug.Log("SendCustomEvent( Success:"+JKV_CUSTOMEVENT_LABEL[customnumber] +" )");
			
			vhs_LocalData.root.SetCustomEvent(customnumber, 2);
	    },( error )=>
	    {
			_sendingcustom = false;
			Debug.LogError("SendCustomEvent( Error :"+error.Code+" )");
	    });
	}
	
	
	
	////////////////////////////////////////////////////////////////////////////
	// Community
	public void showCommunityButton()
	{
		// This uses the same mute and mask pattern as the documents, with no login check;
		// OnShowCommunity undoes both.
		vhs_Controller.root.soundController.SetSoundMute(true);
		
		_isNetworkMask = true;
		vhs_Controller.root.networkController.SetNetworkMask(true);

		MobageService.showCommunityUI(OnShowCommunity);
	}
	
	public void OnShowCommunity()
	{
		vhs_Controller.root.soundController.SetSoundMute(false);
		
		_isNetworkMask = false;
		vhs_Controller.root.networkController.SetNetworkMask(false);
	}
	
	////////////////////////////////////////////////////////
	internal class purchase : protocol.request_0
	{
	 	public static void start(int item_id)
		{
	        // Sends the item ID as a one-element array to the purchase/mobage/start endpoint.
	        invoke("purchase/mobage/start", new int[]{ item_id });
	    }

		public static void verify(string transaction_id)
		{
	        // Sends the transaction string as a one-element array to the purchase/mobage/verify
	        // endpoint.
	        invoke("purchase/mobage/verify", new string[]{ transaction_id });
	    }
	}
}
