/*
 * Confirmation dialog for drawing a gacha. On creation it reads the selected gacha from
 * vhs_DataGacha and collects every catalogue entry in the same list. From those it decides which
 * kind of cost the list uses and which entries back the single and the multi pull, then shows only
 * the matching buttons, icons and prices. Button presses check the player's coins, tickets or
 * gacha points and the equipment limit, then either start a paid purchase or request the result
 * from the server; a normal result hands over to the event player screen. The pull count, gacha
 * ID, event type and over-limit flag are static so the getters at the end can expose them after
 * this dialog closes.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Overrides CreateScreen and ButtonClicked from vhs_DialogBase. The instance fields are filled
/// once in CreateScreen (through UpdateItem and SetDataForButton) and then read by ButtonClicked.
/// </summary>
public class vhs_GachaCheck : vhs_DialogBase
{

	private const int _GACHA_LIMITED = 1;

	/// <summary>
	/// ガチャを回すのに必要な金額
	/// </summary>
	private const int _GACHA_USE_MONEY = 2000;
	/// <summary>
	/// ガチャを回すのに必要な金額
	/// </summary>
	private const int _GACHA_USE_TICKET = 2000;
	/// <summary>
	/// ガチャを回すのに必要な金額
	/// </summary>
	private const int _GACHA_USE_POINT = 1000;

	/// <summary>
	/// ガチャを回すのに必要なチケット
	/// </summary>
	private const int _COST_GACHA_TICKET = 1;
	/// <summary>
	/// ガチャを回すのに必要な金額
	/// </summary>
	private const int _COST_GACHA_MONEY = 300;
	/// <summary>
	/// ガチャを回すのに必要なポイント
	/// </summary>
	public const int _COST_GACHA_POINT = 300;

	/// <summary>
	/// ガチャチケットID
	/// </summary>
	private const int _ID_GACHA_TICKET = 500;

	/// <summary>
	/// 初期設定values名
	/// </summary>
	private const int _DEFAULT_INDEX = 9999;

	/// <summary>
	/// お金アイコン(iOS)
	/// </summary>
	private const string _ICON_MONEY_IOS = "icon_ios_coin_line";
	/// <summary>
	/// お金アイコン(Android)
	/// </summary>
	private const string _ICON_MONEY_ANDROID = "icon_moba_coin_line";
	/// <summary>
	/// ガチャポイントアイコン
	/// </summary>
	private const string _ICON_GACHA_POINT = "icon_gacha";

	/// <summary>
	/// ガチャ回数
	/// </summary>
	public static int _gacha_count;

	/// <summary>
	/// 引くガチャの取得用ID
	/// </summary>
	public static int _gacha_ID;

	/// <summary>
	/// 所持数オーバーカウントですか？
	/// </summary>
	public static bool _isOver = false;
	
	///*****************************************************///
	
	/// <summary>
	/// ガチャポイントUI
	/// </summary>
	private GameObject _GachaPoint = null;
	/// <summary>
	/// ガチャチケットUI
	/// </summary>
	private GameObject _GachaTicket = null;
	/// <summary>
	/// ガチャマネーUI
	/// </summary>
	private GameObject _GachaMoney = null;
	
	/// <summary>
	/// ポイントナンバー
	/// </summary>
	private vhs_Number _point = null;
	/// <summary>
	/// チケットナンバー
	/// </summary>
	private vhs_Number _ticket = null;
	/// <summary>
	/// 単発金額ナンバー
	/// </summary>
	private vhs_Number _price_one = null;
	/// <summary>
	/// 10連金額ナンバー
	/// </summary>
	private vhs_Number _price_ten = null;
	/// <summary>
	/// StepUpナンバー
	/// </summary>
	private vhs_Number _price_stepup = null;

	///*****************************************************///

	private staticdata.equip[] _equip_data;
	
	private List<GachaTableData> _GachaTableData_Equip_S;
	private List<GachaTableData> _GachaTableData_Equip_A;
	private List<GachaTableData> _GachaTableData_Equip_B;
	private List<GachaTableData> _GachaTableData_Equip_C;
	private List<GachaTableData> _GachaTableData_Equip_D;

	private string GachaOfferTableData = "var _GachaOfferTable = ";
	private string GachaOfferStert = "<!-- Contents ここから --><li class='Contents clearfix'><dl class='innerContents clearfix'>";
	
	private string GachaOfferTitle_S = "<dt class='title top clearfix'><img src='https://assets.example/webview/img/gacha_img_01.png' /><span>$Title_S$</span></dt><dd class='text'>";
	private string GachaOfferTitle_A = "</dd><dt class='title clearfix'><img src='https://assets.example/webview/img/gacha_img_02.png' /><span>$Title_A$</span></dt><dd class='text'>";
	private string GachaOfferTitle_B = "</dd><dt class='title clearfix'><img src='https://assets.example/webview/img/gacha_img_03.png' /><span>$Title_B$</span></dt><dd class='text'>";
	private string GachaOfferTitle_C = "</dd><dt class='title clearfix'><img src='https://assets.example/webview/img/gacha_img_04.png' /><span>$Title_C$</span></dt><dd class='text'>";
	private string GachaOfferTitle_D = "</dd><dt class='title clearfix'><img src='https://assets.example/webview/img/gacha_img_05.png' /><span>$Title_D$</span></dt><dd class='text'>";
	private string GachaOfferListItem = " <p>$Item$</p>";
	private string GachaOfferList_S = string.Empty;
	private string GachaOfferList_A = string.Empty;
	private string GachaOfferList_B = string.Empty;
	private string GachaOfferList_C = string.Empty;
	private string GachaOfferList_D = string.Empty;
	private string _GachaOfferComparatively_S = string.Empty;
	private string _GachaOfferComparatively_A = string.Empty;
	private string _GachaOfferComparatively_B = string.Empty;
	private string _GachaOfferComparatively_C = string.Empty;
	private string _GachaOfferComparatively_D = string.Empty;
	private string GachaOfferEnd = "</dd></dl></li><!-- Contents ここまで -->";

	private float TotalPermyriad;
	private float GachaOfferComparatively_S;
	private float GachaOfferComparatively_A;
	private float GachaOfferComparatively_B;
	private float GachaOfferComparatively_C;
	private float GachaOfferComparatively_D;
	
	private staticdata.equip GetEquipDataForId(int id)
	{
		for (int n = 0; n < _equip_data.Length; n++) {
			if (_equip_data[n].ID == id) {
				return _equip_data[n];
			}
		}
		
		return _equip_data[0];
	}
	
	/// <summary>
	/// ガチャイベントの種類
	/// </summary>
	public static vhs_GachaCheck._TYPE_EVENT _gacha_event;
	
	/// <summary>
	/// コストの種類を示すフラグ
	/// </summary>
	private vhs_GachaCheck._TYPE_COST _cost;
	
	/// <summary>
	/// 静的データ取得、生成
	/// </summary>
	private staticdata.gacha _gacha_data;
	/// <summary>
	/// Chosen by SetDataForButton from entries sharing _gacha_data.list. _gacha_data_one is the
	/// entry with exec_num 1 and backs Button_One; _gacha_data_plural is an entry with any other
	/// exec_num and backs Button_Ten. UpdateItem reads both for the shown prices, and ButtonClicked
	/// reads them for costs and IDs.
	/// </summary>
	private staticdata.gacha _gacha_data_one;
	private staticdata.gacha _gacha_data_plural;

	private static Dictionary<string, int> _cardCountTable1;
	private static Dictionary<string, int> _cardCountTable2;
	
	/// <summary>
	/// 画面の作成
	/// </summary>
	public override void CreateScreen (System.Action<string> listener = null)
	{
		//ガチャ静的データ取得
		_gacha_data = vhs_DataGacha.root.data;
		
		//お金テクスチャー変更
		SetMoneyTexture(_ICON_MONEY_ANDROID);
		
		//画像表示
		UITexture tex = transform.Find("Anchor/Panel_Image/Texture").GetComponent<UITexture>();
		// Formats graphic_id as three digits; for example graphic_id 7 gives
		// "button_gacha_banner_007".
		string tex_name = "button_gacha_banner_" + _gacha_data.graphic_id.ToString("D3");
		// GetTextureLoader returns a delegate, which is invoked at once with the banner name to
		// get the texture shown in the image panel.
		tex.mainTexture = VGDownloader.DownloadManager.GetTextureLoader()(tex_name, string.Empty);
		//オブジェクト
		_GachaPoint = transform.Find("Anchor/Panel_Image/GachaPoint").gameObject;
		// These references must be found before UpdateItem runs, because it dereferences them
		// straight away. If a child path is missing, Find returns null and the chained call
		// throws.
		_GachaTicket = transform.Find("Anchor/Panel_Image/GachaTicket").gameObject;
		_GachaMoney = transform.Find("Anchor/Panel_Image/Money").gameObject;
		//ナンバー
		_point = transform.Find("Anchor/Panel_Number/Numbers_Point").GetComponent<vhs_Number>();
		_ticket = transform.Find("Anchor/Panel_Number/Numbers_Ticket").GetComponent<vhs_Number>();
		_price_one = transform.Find("Anchor/Panel_Number/Numbers_Price_One").GetComponent<vhs_Number>();
		_price_ten = transform.Find("Anchor/Panel_Number/Numbers_Price_Ten").GetComponent<vhs_Number>();
		_price_stepup = transform.Find("Anchor/Panel_Number/Numbers_Price_StepUp").GetComponent<vhs_Number>();
		
		//情報アップデート
		UpdateItem();
		
		//運営からのお知らせ
		if(vhs_DataGacha.root.isFesInfo)
		{
			// The flag is cleared before the web view opens, so the notice is shown once per
			// raising of the flag and not on every later creation of this dialog.
			vhs_DataGacha.root.isFesInfo = false;
			vhs_DataWebView.root.JavaScript = string.Empty;
			// The web view settings travel through the shared vhs_DataWebView.root object, so they
			// are all written before SetDialog is called. The margins leave 80 units at the top
			// and bottom.
			vhs_DataWebView.root.Url = vhs_Define.GACHAEXPLANATION_PATH;
			vhs_DataWebView.root.MarginLeft = 0;
			vhs_DataWebView.root.MarginTop = 80;
			vhs_DataWebView.root.MarginRight = 0;
			vhs_DataWebView.root.MarginBottom = 80;
			// Both this path and Button_Comparatively open the web view under this ID. The
			// Web_View_Button_Back case releases the same ID to close it.
			vhs_DataWebView.root.DialogId = vhs_DialogController.DIALOG_ID.DIALOG_WEB_VIEW_MAINETENANCE_INFO;
			vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_WEB_VIEW_MAINETENANCE_INFO, null);
		}
		
		//派生先でリスナーをワンクッション
		base.CreateScreen(listener);
	}
	
	/// <summary>
	/// お金のテクスチャー変更
	/// </summary>
	/// <param name='tex_name'>
	/// Tex_name.
	/// </param>
	private void SetMoneyTexture(string tex_name)
	{
		// Both the single and the ten price icons get the same texture from the icon_coin resource
		// folder. The as cast yields null if the asset is missing or is not a Texture2D.
		UITexture texture = transform.Find("Anchor/Panel_Image/Money/Sprite_Price_One/icon_coin").GetComponent<UITexture>();
		texture.mainTexture = Resources.Load("icon_coin/" + tex_name) as Texture2D;
		texture = transform.Find("Anchor/Panel_Image/Money/Sprite_Price_Ten/icon_coin").GetComponent<UITexture>();
		texture.mainTexture = Resources.Load("icon_coin/" + tex_name) as Texture2D;
	}
	
	/// <summary>
	///ステップアップのテクスチャー変更
	/// </summary>
	/// <param name='tex_name'>
	/// Tex_name.
	/// </param>
	private void SetStepUpMoneyTexture(string tex_name)
	{
		// STEP_UP_MONEY loads from icon_coin and STEP_UP_POINT loads from icon_point. UpdateItem
		// calls this only inside the step-up case, where _cost is one of those two, so dir is
		// always set there.
		string dir = string.Empty;
		if (_cost == vhs_GachaCheck._TYPE_COST.STEP_UP_MONEY) {
			dir = "icon_coin/" + tex_name;
		}
		if (_cost == vhs_GachaCheck._TYPE_COST.STEP_UP_POINT) {
			dir = "icon_point/" + tex_name;
		}
		UITexture texture = transform.Find("Anchor/Panel_Image/Money/Sprite_GachaStepUp/icon_coin").GetComponent<UITexture>();
		texture.mainTexture = Resources.Load(dir) as Texture2D;
	}
	
	/// <summary>
	/// ボタンが押された時のメソッド
	/// </summary>
	protected override void ButtonClicked (string btnname)
	{
		// Button names not listed here do nothing. Button_ClosedBeta and Button_StepUpDetail are
		// listed but have empty cases.
		switch (btnname) {
		case "Button_Back":
			// Closes only this dialog. The screen underneath stays as it was.
			vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_GACHA_CHECK);
			vhs_ScreenController.SCREEN_ID back = vhs_Controller.root.screenController.GetLastScreen();
			break;
		case "Web_View_Button_Back":
			vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_WEB_VIEW_MAINETENANCE_INFO);
			break;
		case "Button_Law":
			vhs_Mobage.root.OpenLegalDocument();
			break;
		//ガチャの注目度を表示
		case "Button_Comparatively":
			vhs_DataWebView.root.JavaScript = string.Empty;
			// The current gacha's table value is appended as the gachatable query parameter, so
			// the info page matches this gacha.
			vhs_DataWebView.root.Url = vhs_Define.GACHAINFOMATION_PATH + "&gachatable=" + vhs_DataGacha.root.data.table;
			vhs_DataWebView.root.MarginLeft = 0;
			vhs_DataWebView.root.MarginTop = 80;
			vhs_DataWebView.root.MarginRight = 0;
			vhs_DataWebView.root.MarginBottom = 80;
			vhs_DataWebView.root.DialogId = vhs_DialogController.DIALOG_ID.DIALOG_WEB_VIEW_MAINETENANCE_INFO;
			vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_WEB_VIEW_MAINETENANCE_INFO, null);
			break;
		case "Button_ClosedBeta":
			break;
		//単発
		case "Button_One":
			// The count is set before the checks because the capacity test below adds it to the
			// held equipment. It stays set even when the draw is refused.
			_gacha_count = 1;
			// The entry's own fields pick the cost in a fixed priority. A price above zero means a
			// real-money purchase; otherwise a use_num above zero means tickets; otherwise gacha
			// points are used.
			if (_gacha_data_one.price > 0) {
				//コインが足りない？
				if (vhs_Mobage.root.GetBalance() < _gacha_data_one.price) {
					vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.REALMONEY_SHORTAGE_ANDROID, null);
					vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON, CheckBuyCoin);
				} else {
					//所持数オーバーカウント
					if(vhs_DataPool.root.GetEquipNum() + _gacha_count > vhs_DataPool.root.GetEquipNumLimit())
					{
						_isOver = true;
					}

					// Stored statically together with _gacha_count, so both stay readable through
					// GetGachaID and GetGachaCount after this handler returns. The payment result
					// is not handled here.
					_gacha_ID = _gacha_data_one.ID;

					//ガチャ結果を受け取る
					vhs_Controller.root.networkController.SetNetworkMask(true);
					// The network mask is raised first, then the purchase is started by the
					// entry's shop_id with no callback.
					vhs_Mobage.root.Payment(_gacha_data_one.shop_id, null);
				}
				
				// Returning here stops a money entry from also running the ticket or point
				// branches below.
				return;
			}
			
			//ガチャチケット
			if (_gacha_data_one.use_num > 0) {
				//所持数チェック
				if (vhs_DataPool.root.GetItemNumFromID(_ID_GACHA_TICKET) < _gacha_data_one.use_num) {
					// Held items of _ID_GACHA_TICKET are compared with the entry's use_num. If
					// there are too few, the ITEM_SHORTAGE dialog is shown and no request is sent.
					ShortageGacha("ガチャチケット");
				} else {
					//ギア換算、退避可能数はゼロが初期値
					if (_gacha_data_one.to_present == 0 && vhs_DataPool.root.GetEquipNum() + _gacha_count > vhs_DataPool.root.GetEquipNumLimit()) {
						// When to_present is 0 and the draw would exceed the equipment limit, the
						// full dialog is shown and the handler stops before any request.
						vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.GACHA_RESULT_FULL, null);
						vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON, null);
						return;
					}
					//所持数オーバーカウント
					if(vhs_DataPool.root.GetEquipNum() + _gacha_count > vhs_DataPool.root.GetEquipNumLimit())
					{
						// This is reached over the limit only when to_present is nonzero. The draw
						// then goes ahead with the flag raised for GetOverFlag.
						_isOver = true;
					}
					
					//ガチャ結果を受け取る
					vhs_Controller.root.networkController.GetGachaResult(_gacha_data_one.ID, OnNetworkResult);
				}
				
			//点
			} else {
				//所持数チェック
				if (vhs_DataPool.root.GetGachaPoint() < _gacha_data_one.gacha_point) {
					// Point pulls compare the held gacha points with the entry's gacha_point. If
					// there are too few, the point shortage dialog is shown.
					ShortageGachaPoint();
				} else {
					//ギア換算、退避可能数はゼロが初期値
					if (_gacha_data_one.to_present == 0 && vhs_DataPool.root.GetEquipNum() + _gacha_count > vhs_DataPool.root.GetEquipNumLimit()) {
						vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.GACHA_RESULT_FULL, null);
						vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON, null);
					} else {
						//所持数オーバーカウント
						if(vhs_DataPool.root.GetEquipNum() + _gacha_count > vhs_DataPool.root.GetEquipNumLimit())
						{
							_isOver = true;
						}
						
						//ガチャ結果を受け取る
						vhs_Controller.root.networkController.GetGachaResult(_gacha_data_one.ID, OnNetworkResult);
					}
				}
			}
			break;
		//10連
		case "Button_Ten":
			// The multi pull is fixed at 10 here, even though SetDataForButton picks the plural
			// entry from any exec_num other than 1.
			_gacha_count = 10;
			if (_gacha_data_plural.price > 0) {
				//コインが足りない？
				if (vhs_Mobage.root.GetBalance() < _gacha_data_plural.price) {
					vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.REALMONEY_SHORTAGE_ANDROID, null);
					vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON, CheckBuyCoin);
				} else {
					//所持数オーバーカウント
					if(vhs_DataPool.root.GetEquipNum() + _gacha_count > vhs_DataPool.root.GetEquipNumLimit())
					{
						_isOver = true;
					}
					
					_gacha_ID = _gacha_data_plural.ID;
					//ガチャ結果を受け取る
					vhs_Controller.root.networkController.SetNetworkMask(true);
					// Same purchase flow as the single pull, but using the plural entry's ID and
					// shop_id.
					vhs_Mobage.root.Payment(_gacha_data_plural.shop_id, null);
				}
				
				return;
			}
			
			//ガチャチケット
			if (_gacha_data_plural.use_num > 0) {
				//所持数チェック
				if (vhs_DataPool.root.GetItemNumFromID(_ID_GACHA_TICKET) < _gacha_data_plural.use_num) {
					ShortageGacha("ガチャチケット");
				} else {
					//ギア換算、退避可能数はゼロが初期値
					if (_gacha_data_plural.to_present == 0 && vhs_DataPool.root.GetEquipNum() + _gacha_count > vhs_DataPool.root.GetEquipNumLimit()) {
						vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.GACHA_RESULT_FULL, null);
						vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON, null);
						return;
					}
					//所持数オーバーカウント
					if(vhs_DataPool.root.GetEquipNum() + _gacha_count > vhs_DataPool.root.GetEquipNumLimit())
					{
						_isOver = true;
					}
					
					//ガチャ結果を受け取る
					vhs_Controller.root.networkController.GetGachaResult(_gacha_data_plural.ID, OnNetworkResult);
				}
			
			//点
			} else {
				//所持数チェック
				if (vhs_DataPool.root.GetGachaPoint() < _gacha_data_plural.gacha_point) {
					ShortageGachaPoint();
				} else {	
					//ギア換算、退避可能数はゼロが初期値
					if (_gacha_data_plural.to_present == 0 && vhs_DataPool.root.GetEquipNum() + _gacha_count > vhs_DataPool.root.GetEquipNumLimit()) {
						vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.GACHA_RESULT_FULL, null);
						vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON, null);
					} else {
						//所持数オーバーカウント
						if(vhs_DataPool.root.GetEquipNum() + _gacha_count > vhs_DataPool.root.GetEquipNumLimit())
						{
							_isOver = true;
						}
						
						//ガチャ結果を受け取る
						vhs_Controller.root.networkController.GetGachaResult(_gacha_data_plural.ID, OnNetworkResult);
					}
				}
			}
			break;
		case "Button_StepUp":
			// For step-up, the count comes from the entry's exec_num. There is no ticket branch,
			// and if both price and gacha_point are zero the press does nothing.
			_gacha_count = _gacha_data.exec_num;
			if (_gacha_data.price > 0) {
				//コインが足りない？
				if (vhs_Mobage.root.GetBalance() < _gacha_data.price) {
					vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.REALMONEY_SHORTAGE_ANDROID, null);
					vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON, CheckBuyCoin);
				} else {
					//所持数オーバーカウント
					if(vhs_DataPool.root.GetEquipNum() + _gacha_count > vhs_DataPool.root.GetEquipNumLimit())
					{
						_isOver = true;
					}
					
					// The step-up draw always uses _gacha_data itself, the gacha this dialog was
					// opened for, not an entry chosen by SetDataForButton.
					_gacha_ID = _gacha_data.ID;
					//ガチャ結果を受け取る
					vhs_Controller.root.networkController.SetNetworkMask(true);
					vhs_Mobage.root.Payment(_gacha_data.shop_id, null);
				}
			} else if (_gacha_data.gacha_point > 0) {
				//所持数チェック
				if (vhs_DataPool.root.GetGachaPoint() < _gacha_data.gacha_point) {
					ShortageGachaPoint();
				} else {	
					//ギア換算、退避可能数はゼロが初期値
					if (_gacha_data.to_present == 0 && vhs_DataPool.root.GetEquipNum() + _gacha_count > vhs_DataPool.root.GetEquipNumLimit()) {
						vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.GACHA_RESULT_FULL, null);
						vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON, null);
					} else {
						//所持数オーバーカウント
						if(vhs_DataPool.root.GetEquipNum() + _gacha_count > vhs_DataPool.root.GetEquipNumLimit())
						{
							_isOver = true;
						}
						
						//ガチャ結果を受け取る
						vhs_Controller.root.networkController.GetGachaResult(_gacha_data.ID, OnNetworkResult);
					}
				}
			}
			break;
		case "Button_StepUpDetail":
			break;
		}
	}
	
	/// <summary>
	/// 情報のアップデート
	/// </summary>
	private void UpdateItem()
	{
		//所持ポイント
		_point.UpdateNumber(vhs_TextFunction.AddComma(vhs_DataPool.root.GetGachaPoint()), vhs_Number.NumberColor.BASECOLOR);
		//チケット枚数
		_ticket.UpdateNumber(vhs_TextFunction.AddComma(vhs_DataPool.root.GetItemNumFromID(_ID_GACHA_TICKET)), vhs_Number.NumberColor.BASECOLOR);
		
		// All toggled parts are looked up by path on each call. Any missing path throws before
		// anything is hidden.
		GameObject one_ticket = transform.Find("Anchor/Panel_Image/GachaTicket/Sprite_Price_One").gameObject;
		GameObject ten_ticket = transform.Find("Anchor/Panel_Image/GachaTicket/Sprite_Price_Ten").gameObject;
		GameObject one_money = transform.Find("Anchor/Panel_Image/Money/Sprite_Price_One").gameObject;
		GameObject ten_money = transform.Find("Anchor/Panel_Image/Money/Sprite_Price_Ten").gameObject;
		GameObject step_money = transform.Find("Anchor/Panel_Image/Money/Sprite_GachaStepUp").gameObject;
	
		GameObject law = transform.Find("Anchor_Bottom/Button_Common/Button_Law").gameObject;
	
		GameObject one_button = transform.Find("Anchor/Button_Common/Button_One").gameObject;
		GameObject ten_button = transform.Find("Anchor/Button_Common/Button_Ten").gameObject;
		GameObject step_button = transform.Find("Anchor/Button_Common/Button_StepUp").gameObject;
		GameObject step_button_detail = transform.Find("Anchor/Button_Common/Button_StepUpDetail").gameObject;
	
		GameObject one_step = transform.Find("Anchor/Panel_Number/Numbers_One").gameObject;
		GameObject ten_step = transform.Find("Anchor/Panel_Number/Numbers_Ten").gameObject;
		
		GameObject step_consume = transform.Find("Anchor/Panel_Label/Label_StepUpConsume").gameObject;
		GameObject step_stepnum = transform.Find("Anchor/Panel_Label/Label_StepUpStepNum").gameObject;
		GameObject step_detail = transform.Find("Anchor/Panel_Label/Label_StepUpDetail").gameObject;
	
		GameObject step_window = transform.Find("Anchor/Panel_Window/Bg_StepUpDetail").gameObject;
		
		// Every part is hidden first so that only the case matching _cost turns parts back on.
		// After this, _gacha_event is reset to OTHER and _isOver to false, and SetDataForButton
		// then sets _cost and the single and multi entries that the switch relies on. With NONE,
		// everything stays hidden.
		one_ticket.SetActive(false);
		ten_ticket.SetActive(false);
		one_money.SetActive(false);
		ten_money.SetActive(false);
		step_money.SetActive(false);
	
		_GachaPoint.SetActive(false);
		_GachaTicket.SetActive(false);
		_GachaMoney.SetActive(false);
	
		_point.gameObject.SetActive(false);
		_ticket.gameObject.SetActive(false);
	
		one_button.SetActive(false);
		ten_button.SetActive(false);
		step_button.SetActive(false);
		step_button_detail.SetActive(false);
	
		one_step.SetActive(false);
		ten_step.SetActive(false);
	
		_price_one.gameObject.SetActive(false);
		_price_ten.gameObject.SetActive(false);
		_price_stepup.gameObject.SetActive(false);
	
		step_consume.SetActive(false);
		step_stepnum.SetActive(false);
		step_detail.SetActive(false);
	
		step_window.SetActive(false);

		//初期値入れる
		_gacha_event = vhs_GachaCheck._TYPE_EVENT.OTHER;
		//所持数オーバーカウント
		_isOver = false;
	
		//使えるデータを抽出する
		SetDataForButton();
	
		//コストの種類によって見た目を切り替える
		switch (_cost) {
		case vhs_GachaCheck._TYPE_COST.USE_POINT:
			_GachaPoint.SetActive(true);
			_point.gameObject.SetActive(true);
			_price_one.gameObject.SetActive(true);
			_price_ten.gameObject.SetActive(true);
			// Point lists show each entry's gacha_point as its price.
			_price_one.UpdateNumber(vhs_TextFunction.AddComma(_gacha_data_one.gacha_point), vhs_Number.NumberColor.BASECOLOR);
			_price_ten.UpdateNumber(vhs_TextFunction.AddComma(_gacha_data_plural.gacha_point), vhs_Number.NumberColor.BASECOLOR);
			one_step.SetActive(true);
			ten_step.SetActive(true);
			one_button.SetActive(true);
			ten_button.SetActive(true);
			// law is not in the reset list above, so it keeps its scene state; only the point and
			// ticket cases hide it.
			law.SetActive(false);
			// Button_ClosedBeta is hidden in every shown case except STEP_UP_POINT.
			transform.Find("Anchor_Top/Button_Common/Button_ClosedBeta").gameObject.SetActive(false);
			break;
		case vhs_GachaCheck._TYPE_COST.USE_TICKET:
			//チュートリアルで出ない場合の保険
			if (vhs_Controller.root.tutorialController.GetPhase() == vhs_TutorialController._TUTORIAL_PHASE._GACHA_GET_TICKET) {
				// During the ticket tutorial phase the event is marked USE_MONEY, even though the
				// cost shown is tickets.
				_gacha_event = vhs_GachaCheck._TYPE_EVENT.USE_MONEY;
			}
			_GachaTicket.SetActive(true);
			_ticket.gameObject.SetActive(true);
			one_ticket.SetActive(true);
			ten_ticket.SetActive(true);
			_price_one.gameObject.SetActive(true);
			_price_ten.gameObject.SetActive(true);
			_price_one.UpdateNumber(vhs_TextFunction.AddComma(_gacha_data_one.use_num), vhs_Number.NumberColor.BASECOLOR);
			_price_ten.UpdateNumber(vhs_TextFunction.AddComma(_gacha_data_plural.use_num), vhs_Number.NumberColor.BASECOLOR);
			one_step.SetActive(true);
			ten_step.SetActive(true);
			one_button.SetActive(true);
			ten_button.SetActive(true);
			law.SetActive(false);
			transform.Find("Anchor_Top/Button_Common/Button_ClosedBeta").gameObject.SetActive(false);
			break;
		case vhs_GachaCheck._TYPE_COST.USE_MONEY:
			//チュートリアルで課金を促すための生成の場合
			_gacha_event = vhs_GachaCheck._TYPE_EVENT.USE_MONEY;
			// Money lists always mark the event USE_MONEY, and GetGachaEvent reports it.
			_GachaMoney.SetActive(true);
			one_money.SetActive(true);
			ten_money.SetActive(true);
			_price_one.gameObject.SetActive(true);
			_price_ten.gameObject.SetActive(true);
			_price_one.UpdateNumber(vhs_TextFunction.AddComma(_gacha_data_one.price), vhs_Number.NumberColor.BASECOLOR);
			_price_ten.UpdateNumber(vhs_TextFunction.AddComma(_gacha_data_plural.price), vhs_Number.NumberColor.BASECOLOR);
			one_step.SetActive(true);
			ten_step.SetActive(true);
			one_button.SetActive(true);
			ten_button.SetActive(true);
			transform.Find("Anchor_Top/Button_Common/Button_ClosedBeta").gameObject.SetActive(false);
			break;
		case vhs_GachaCheck._TYPE_COST.USE_TICKET_OR_MONEY:
			//チュートリアルで課金を促すための生成の場合
			_gacha_event = vhs_GachaCheck._TYPE_EVENT.USE_MONEY;
			_GachaTicket.SetActive(true);
			_GachaMoney.SetActive(true);
			_ticket.gameObject.SetActive(true);
			_price_one.gameObject.SetActive(true);
			_price_ten.gameObject.SetActive(true);
			
			//1回パターン
			if (_gacha_data_one.use_num > 0) {
				// Each pull size is chosen on its own. For example, a ticket single entry with a
				// money multi entry shows a ticket icon with use_num for one and a coin icon with
				// price for ten.
				one_ticket.SetActive(true);
				_price_one.UpdateNumber(vhs_TextFunction.AddComma(_gacha_data_one.use_num), vhs_Number.NumberColor.BASECOLOR);
			} else {
				one_money.SetActive(true);
				_price_one.UpdateNumber(vhs_TextFunction.AddComma(_gacha_data_one.price), vhs_Number.NumberColor.BASECOLOR);
			}
			
			//10回パターン
			if (_gacha_data_plural.use_num > 0) {
				ten_ticket.SetActive(true);
				_price_ten.UpdateNumber(vhs_TextFunction.AddComma(_gacha_data_plural.use_num), vhs_Number.NumberColor.BASECOLOR);
			} else {
				ten_money.SetActive(true);
				_price_ten.UpdateNumber(vhs_TextFunction.AddComma(_gacha_data_plural.price), vhs_Number.NumberColor.BASECOLOR);
			}
			
			one_step.SetActive(true);
			ten_step.SetActive(true);
			one_button.SetActive(true);
			ten_button.SetActive(true);
			transform.Find("Anchor_Top/Button_Common/Button_ClosedBeta").gameObject.SetActive(false);
			break;
		case vhs_GachaCheck._TYPE_COST.STEP_UP_POINT:
		case vhs_GachaCheck._TYPE_COST.STEP_UP_MONEY:
			// The initial value is overwritten in both branches below, since _cost is always one
			// of the two step-up kinds here.
			int step_price = _gacha_data.gacha_point;
			if (_cost == vhs_GachaCheck._TYPE_COST.STEP_UP_MONEY) {
				_gacha_event = vhs_GachaCheck._TYPE_EVENT.USE_MONEY;
				step_price = _gacha_data.price;
				SetStepUpMoneyTexture(_ICON_MONEY_ANDROID);
			}
			if (_cost == vhs_GachaCheck._TYPE_COST.STEP_UP_POINT) {
				step_price = _gacha_data.gacha_point;
				SetStepUpMoneyTexture(_ICON_GACHA_POINT);
			}
			_GachaMoney.SetActive(true);
			step_money.SetActive(true);
			_price_stepup.gameObject.SetActive(true);
			_price_stepup.UpdateNumber(vhs_TextFunction.AddComma(step_price), vhs_Number.NumberColor.BASECOLOR);
		
			step_button.SetActive(true);
			step_button_detail.SetActive(true);
			step_consume.SetActive(true);
			step_stepnum.SetActive(true);
			step_detail.SetActive(true);
			UILabel textstepnum = step_stepnum.GetComponent<UILabel>();
			string strstepnum = textstepnum.text;
			// Replaces the $STEP_NUM$ placeholder with the step number, so step 3 gives "3". The
			// placeholder is consumed, so a second pass on the same label would change nothing.
			strstepnum = strstepnum.Replace("$STEP_NUM$", string.Empty + _gacha_data.step);
			textstepnum.text = strstepnum;
			// The detail label shows the gacha's own gacha_text.
			step_detail.GetComponent<UILabel>().text = _gacha_data.gacha_text;
			step_window.SetActive(true);
			
			//課金の場合はバナーを非表示
			if (_cost == vhs_GachaCheck._TYPE_COST.STEP_UP_MONEY) {
				// Only the money step-up hides Button_ClosedBeta; the point step-up leaves it
				// visible.
				transform.Find("Anchor_Top/Button_Common/Button_ClosedBeta").gameObject.SetActive(false);
			}
			break;
		// NONE arrives here, so every part stays hidden and no draw button is shown.
		default:
		break;
		}
	}
	
	
	/// <summary>
	/// ネットワークからの帰りの結果
	/// </summary>
	/// <param name='result'>
	/// Result.
	/// </param>
	private void OnNetworkResult (string result)
	{
		// Only the exact result "rc_normal" continues. Any other result returns without feedback
		// from this method.
		if (result != "rc_normal") {
			return;
		}
		// The event player type is written to the shared vhs_DataEventPlayer before the screen
		// change to SCREEN_EVENTPLAYER.
		vhs_DataEventPlayer.root.type = vhs_ScreenEventPlayer.TYPE.GACHA;
		vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_EVENTPLAYER);
	}
	
	/// <summary>
	/// 足りない物の表示
	/// </summary>
	/// <param name='item_name'>
	/// Item_name.
	/// </param>
	private void ShortageGacha (string item_name)
	{
		// The ITEM_SHORTAGE message has its $ITEM_NAME$ placeholder replaced by item_name.
		vhs_DataDialogCommon.ReplaceTable rep = new vhs_DataDialogCommon.ReplaceTable("$ITEM_NAME$", item_name);
		vhs_DataDialogCommon.ReplaceTable[] reps = new vhs_DataDialogCommon.ReplaceTable[] { 
			rep
		};
		
		vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.ITEM_SHORTAGE, reps);
		vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON, null);
	}

	/// <summary>
	/// 足りないポイントの表示
	/// </summary>
	private void ShortageGachaPoint ()
	{
		// The point shortage message needs no replacements, so null is passed.
		vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.GACHA_POINT_SHORTAGE, null);
		vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON, null);
	}
	
	private void SetDataForButton ()
	{
		//ガチャを選別して単発と10連に分ける
		staticdata.gacha[] _gacha_datas = DATAPOOL.root.sd_gacha;
		// Collects every entry sharing _gacha_data.list. The second loop below sorts these into
		// the single and multi entries.
		List<staticdata.gacha> _gachas = new List<staticdata.gacha>();
		int list = _gacha_data.list;
	    
		//ボタンのフラグ設定に使う
		_cost = vhs_GachaCheck._TYPE_COST.NONE;
		// _cost is built from the entries in order. A nonzero gacha_point sets USE_POINT;
		// otherwise a nonzero use_num sets USE_TICKET; otherwise the entry sets USE_MONEY. Tickets
		// after money, or money after tickets, combine into USE_TICKET_OR_MONEY. For example,
		// [money, ticket] ends as USE_TICKET_OR_MONEY, while [ticket, point] ends as USE_POINT,
		// because a later entry's kind can replace an earlier one.
		for (int n = 0; n < _gacha_datas.Length; n++) {
			if (list == _gacha_datas[n].list) {
				_gachas.Add(_gacha_datas[n]);
				
				//コストの種類取得
				if (_gacha_datas[n].gacha_point != 0) {
					//すでにTAKE POINTのので他のパターンは除去
					if (_cost == vhs_GachaCheck._TYPE_COST.USE_POINT) {
						// The entry was already added before the continue, so skipping only leaves
						// _cost unchanged.
						continue;
					}
					_cost = vhs_GachaCheck._TYPE_COST.USE_POINT;
				} else if (_gacha_datas[n].use_num != 0) {
					//すでにTAKE MONEY_OR_TICKETのので他のパターンは除去
					if (_cost == vhs_GachaCheck._TYPE_COST.USE_TICKET_OR_MONEY) {
						// USE_TICKET_OR_MONEY is kept against later ticket or money entries; only
						// a point entry can replace it.
						continue;
					}
					
					if (_cost == vhs_GachaCheck._TYPE_COST.USE_MONEY) {
						_cost = vhs_GachaCheck._TYPE_COST.USE_TICKET_OR_MONEY;
					} else {
						_cost = vhs_GachaCheck._TYPE_COST.USE_TICKET;
					}
				} else {
					//すでにTAKE MONEY_OR_TICKETのので他のパターンは除去
					if (_cost == vhs_GachaCheck._TYPE_COST.USE_TICKET_OR_MONEY) {
						continue;
					}
					
					if (_cost == vhs_GachaCheck._TYPE_COST.USE_TICKET) {
						_cost = vhs_GachaCheck._TYPE_COST.USE_TICKET_OR_MONEY;
					} else {
						_cost = vhs_GachaCheck._TYPE_COST.USE_MONEY;
					}
				}
			}
		}
		

		//ステップアップの場合は特別処理
		if (_gacha_data.type == 5) {
			// A gacha of type 5 is step-up: point lists become STEP_UP_POINT, and any other
			// result, including NONE, becomes STEP_UP_MONEY.
			if (_cost == vhs_GachaCheck._TYPE_COST.USE_POINT) {
				_cost = vhs_GachaCheck._TYPE_COST.STEP_UP_POINT;
			} else {
				_cost = vhs_GachaCheck._TYPE_COST.STEP_UP_MONEY;
			}
		}
		
		// _DEFAULT_INDEX marks that no entry the player can afford has been recorded yet for that
		// pull size.
		int one_id = _DEFAULT_INDEX;
		int ten_id = _DEFAULT_INDEX;
		
		//単発用データ、10連用データそれぞれの配列に格納する
		for (int n = 0; n < _gachas.Count; n++) {
			//MONEY_OR_TICKETの場合は特別処理
			if (_cost == vhs_GachaCheck._TYPE_COST.USE_TICKET_OR_MONEY) {
				// Affordability checks the held count of the entry's own use_id against its
				// use_num. An affordable entry always takes the slot, and a later affordable entry
				// overwrites an earlier one.
				if (vhs_DataPool.root.GetItemNumFromID(_gachas[n].use_id) >= _gachas[n].use_num) {
					if (_gachas[n].exec_num == 1) {
						_gacha_data_one = _gachas[n];
						one_id = n;
					} else {
						_gacha_data_plural = _gachas[n];
						ten_id = n;
					}
				} else {
					if (_gachas[n].exec_num == 1) {
						// An unaffordable entry fills the slot only while no affordable one has
						// been recorded. For example, an unaffordable ticket single followed by an
						// affordable money single leaves the money entry selected.
						if (one_id == _DEFAULT_INDEX) {
							_gacha_data_one = _gachas[n];
						}
					} else {
						if (ten_id == _DEFAULT_INDEX) {
							_gacha_data_plural = _gachas[n];
						}
					}
				}
				continue;
			}
			
			//回数で単発か10連か判定
			if (_gachas[n].exec_num == 1) {
				// For the other cost kinds, the last entry of each pull size in list order wins.
				_gacha_data_one = _gachas[n];
			} else {
				_gacha_data_plural = _gachas[n];
			}
		}

		//デバッグ用
		Debug.Log ("///////////////////////////_gacha_data_one.ID :" + _gacha_data_one.ID.ToString());
		Debug.Log ("//////////////////////////_gacha_data_plural.ID :" + _gacha_data_plural.ID.ToString());
	}

	/// <summary>
	/// 通貨不足ダイアログの処理
	/// </summary>
	/// <param name='btnname'>
	/// Btnname.
	/// </param>
	private void CheckBuyCoin (string btnname)
	{
		// Callback for the coin shortage dialog. Either button closes the common dialog.
		switch (btnname) {
		case "Button_Ok":
                vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);
                // Opens the coin shop with vhs_ScreenGachaList.UpdateBoard as its callback.
                vhs_Mobage.root.OpenBankUI(vhs_ScreenGachaList.UpdateBoard);
			break;
		case "Button_Cancel":
                vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);
			break;
		}
	}



	/// <summary>
	/// Pairs an item name with a rate in permyriad, where 250 stands for 2.5%.
	/// </summary>
	public class GachaTableData {
		
		public int _permyriad;
		public string _item_name;
		
		public GachaTableData(int permyriad, string name) {
			this._permyriad =( permyriad) ;
			this._item_name = name;
		}
	}

	/// <summary>
	/// コストの種類
	/// </summary>
	public enum _TYPE_COST : int {
		/// <summary>
		/// NONE means no entry in the list set a cost. UpdateItem then shows no draw buttons.
		/// </summary>
		NONE = 0,
		USE_POINT = 1,
		USE_TICKET = 2,
		USE_MONEY = 3,
		/// <summary>
		/// Set when both ticket and money entries exist in one list. Each pull size then picks
		/// ticket or money by what the player can afford.
		/// </summary>
		USE_TICKET_OR_MONEY = 4,
		/// <summary>
		/// Step-up kinds come only from gacha type 5 in SetDataForButton.
		/// </summary>
		STEP_UP_POINT = 5,
		STEP_UP_MONEY = 6,
	}

	/// <summary>
	/// ガチャイベントの種類
	/// </summary>
	public enum _TYPE_EVENT : int {
		/// <summary>
		/// USE_MONEY is set for money and mixed lists, for money step-up and for the ticket
		/// tutorial phase. OTHER is the reset value from UpdateItem.
		/// </summary>
		USE_MONEY = 0,
		OTHER = 1,
	}

	//===========================================

	/// <summary>
	/// ガチャイベントの種類を渡す
	/// </summary>
	public static vhs_GachaCheck._TYPE_EVENT GetGachaEvent ()
	{
		// Static, so it reports the value from the last UpdateItem even after this dialog has been
		// released.
		return _gacha_event;
	}
	
	/// <summary>
	/// ガチャ数を渡す
	/// </summary>
	public static int GetGachaCount ()
	{
		// Holds the count from the last draw button pressed: 1, 10 or the step-up exec_num.
		return _gacha_count;
	}
	
	/// <summary>
	/// ガチャ数をセットする
	/// </summary>
	public static void SetGachaCount (int count)
	{
		// Lets other code overwrite the count. The next draw button press replaces it again.
		_gacha_count = count;
	}
	
	/// <summary>
	/// ガチャIDを渡す
	/// </summary>
	public static int GetGachaID ()
	{
		// Set only on the paid purchase paths, so ticket and point draws leave the previous value
		// in place.
		return _gacha_ID;
	}
	
	/// <summary>
	/// オーバーフラグを返す
	/// </summary>
	public static bool GetOverFlag ()
	{
		// Cleared only in UpdateItem, so once a press raises it, it stays true until the dialog
		// runs UpdateItem again.
		return _isOver;
	}

}
