/*
 * Builds the festival battle top menu from server results, or turns players below the joining rank
 * back to the map with a dialog. CreateScreen checks the rank and requests the festival list.
 * OnNetworkResult stores the list, requests the web view data and may redirect to a festival open
 * or result screen. Otherwise it runs InitScreen and then the Set methods to fill numbers, banners
 * and buttons. Those methods share the interval flag and the current and next festival fields set
 * beforehand, and InitScreen must run first because it sets _data. ButtonClicked routes each
 * button name to another screen or to a web view dialog.
 */
using System;
using UnityEngine;
using LitJson;

public class
vhs_ScreenBattleOfficialTop : vhs_ScreenTweenActionBase
{
	// 祭り参加ランク.
	public const int _FES_JOIN_RANK = 2;
	// オフセットキャラクターポジション Y .
	private const float	_OFFSET_CHARACTER_POSITON_Y = 50.0f;
	// オフセット ガチャバナー Y.
	private const float _OFFSET_GACHA_BANNER_Y = 80.0f;
	// MAX. //
	private const int _PARAM_MAX	= 5;

	// ステート. //
	private const int _STATE_SCREEN_NONE	= 0;
	/// <summary>
	/// CreateScreen sets this state before the network request so that OnNetworkResult runs its
	/// first-load branch.
	/// </summary>
	private const int _STATE_SCREEN_CREATE	= 1;
	private const int _STATE_SCREEN_BATTLE	= 2;

	/// <summary>
	/// Set by InitScreen and copied into the shared battle data, where Button_Battle later reads
	/// its ID as the match tid.
	/// </summary>
	private staticdata.eventtheme	_data;		// 現在のお祭りデータ.
	/// <summary>
	/// Filled only during an interval when next info exists; when non-null, SetMainBanner and
	/// SetGachaBanner use it instead of _data.
	/// </summary>
	private staticdata.eventtheme	_nextData;	// 次のお祭りデータ.
	private staticdata.eventthemeslot	_slotdata;	// スロットデータ.
	private int						_day;			// 経過日数.
	private int	_stateScreen;		// ステート.
	/// <summary>
	/// Assigned only in the interval branch of OnNetworkResult; SetBattleButton formats its begin
	/// time as the next festival date.
	/// </summary>
	private next_info_t				_nextInfo;		// 次のお祭り.
	/// <summary>
	/// True when event_status is 0; the setup methods then hide the battle and helper controls and
	/// show the closed banner, last-rank and next-date elements.
	/// </summary>
	private	bool					_isInterval;	// お祭りインターバル中フラグ.
	/// <summary>
	/// Set only when SetGachaBanner shows the banner; otherwise it keeps its previous value, 0 at
	/// first, and Button_Banner_Gacha passes it on either way.
	/// </summary>
	private int						_gachaId;		// 現在のお祭りに関連するガチャID.
	private int                              gacha_id ;
	/// <summary>
	/// Gacha master array loaded in CreateScreen and searched linearly by GetGachaDataFromID.
	/// </summary>
	private staticdata.gacha[]		_sddata			= null;
	/// <summary>
	/// Slot rows from the theme battle info result, one table row each in the web view script.
	/// </summary>
	private staticdata.eventthemeslot[] _eventThemeSlot_found;  // お祭り情報.

	// スロットテーブルフォーマット.
	private string SlotTableData =  "var _SlotTableData = ";
	/// <summary>
	/// Row template with five placeholders, $IMAGE_0$ to $IMAGE_4$, each replaced by a panel image
	/// file name built from one compare value.
	/// </summary>
	private string SlotTableRowData = "<div class='table_body'> " +
		"<span><img src='https://assets.example/webview/img/" +
		"$IMAGE_0$' /></span><span><img src='https://assets.example/webview/img/" +
		"$IMAGE_1$' /></span><span><img src='https://assets.example/webview/img/" +
		"$IMAGE_2$' /></span><span><img src='https://assets.example/webview/img/" +
		"$IMAGE_3$' /></span><span><img src='https://assets.example/webview/img/" +
		"$IMAGE_4$' /></span> </div>";

	/// <summary>
	/// JavaScript prefix declaring the Info object; OnWebViewInfoResult appends the field
	/// assignments and the slot table variable before handing the whole string to the web view.
	/// </summary>
	private string Battle_Info = "var Info = {};";

	/// <summary>
	/// Creates the screen.
	/// </summary>
	public override void CreateScreen()
	{
		// Loaded before the rank check, so it is set even when the player is turned away.
		_sddata = DATAPOOL.root.sd_gacha;
		// 共通.
		// メインステータス.
		vhs_Controller.root.mainStatus.SetMainMenuSelected(vhs_MainStatus.MENU.BATTLE);
		
		// ランクチェック.
		Debug.Log("DATAPOOL.root.userdata.rank:" + (DATAPOOL.root.userdata != null ? DATAPOOL.root.userdata.rank.ToString() : "null"));
		// Missing user data counts as too low a rank; with _FES_JOIN_RANK at 2, ranks 0 and 1 are
		// blocked.
		if(DATAPOOL.root.userdata == null || DATAPOOL.root.userdata.rank < _FES_JOIN_RANK)
		{
			// The base creation still runs so the screen completes, but the object is hidden while
			// the dialog takes over.
			base.CreateScreen();
			gameObject.SetActive(false);
			// 交流戦ランク 2. //
			int		rank		= _FES_JOIN_RANK;
			// Stays empty when item ID 1 has no master entry, so the dialog then shows an empty
			// item name.
			string	item_name	= string.Empty;
			staticdata.item	item;
			item	= vhs_DataPool.root.GetSDItemID(1);
			if(item != null)
			{
				item_name	= item.item_name;
			}
			
			// 置換データリスト //
			vhs_DataDialogCommon.ReplaceTable[] table	= new vhs_DataDialogCommon.ReplaceTable[2] {
				new vhs_DataDialogCommon.ReplaceTable("$GRADUATE_NUM$",	rank.ToString()),
				new vhs_DataDialogCommon.ReplaceTable("$ITEM_NAME$",	item_name)
			};
			
			// The dialog text gets its $GRADUATE_NUM$ and $ITEM_NAME$ placeholders replaced by the
			// required rank and the item name.
			vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.FES_NO_JOIN, table);
			// Any button on this dialog calls OnFesNoJoin, which leaves for the map.
			vhs_Controller.root.dialogController.SetDialog (vhs_DialogController.DIALOG_ID.DIALOG_COMMON, OnFesNoJoin);
			return;
		}

		// Must be set before the request, since the callback switches on this state.
		_stateScreen = _STATE_SCREEN_CREATE;
		// ネットワーク処理.
		vhs_Controller.root.networkController.GetFestivalEnum(OnNetworkResult);
	}

	/// <summary>
	/// On フェスに参加出来ない時のStart暗転.
	/// </summary>
	/// <param name='buttonname'>
	/// Buttonname.
	/// </param>
	private void	OnFesNoJoin(string buttonname)
	{
		// The dialog is released before the screen change so it does not stay over the map.
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);
		vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_MAP);
	}

	/// <summary>
	/// Raises the WebView info result event.
	/// </summary>
	/// <param name='result'>
	/// Result.
	/// </param>
	private void OnWebViewInfoResult(string result)
	{
		// Serves both as the GetWebViewThemeBattle callback and as a direct call from
		// Button_Banner_Main; the result argument is not read, only the info result in the data
		// pool.
		_eventThemeSlot_found = DATAPOOL.root.themebattle_event_info_result.eventThemeSlot_found;
		// スロットテーブルデータ.
		SlotTableData +="\"";
		// Every row is appended inside one pair of double quotes, so the script assigns all rows
		// as one string literal.
		for(int i = 0; i < _eventThemeSlot_found.Length; i++)
		{
			string tempSlotTableRowData = SlotTableRowData;
			// Only as many placeholders as compare_param has entries are replaced; any placeholder
			// beyond that count stays in the row unchanged.
			for(int j = 0; j < _eventThemeSlot_found[i].compare_param.Length; j++)
			{
				string altText = "panel_0";
				int tempValue = _eventThemeSlot_found[i].compare_param[j];
				// A value of -1 maps to image 6, so -1 gives panel_06.png and 3 gives
				// panel_03.png.
				if(tempValue == -1)
				{
					tempValue = 6;
				}
				altText = altText + tempValue + ".png";
				
				string AltTmpKey = "$IMAGE_" + j + "$";
				tempSlotTableRowData = tempSlotTableRowData.Replace(AltTmpKey,altText);
			}
			
			SlotTableData += tempSlotTableRowData;
		}
		
		// Closes the string literal and ends the slot table statement.
		SlotTableData +="\"";
		SlotTableData +=";";
		
		
		// 日期データ例 2014-02-17 16:00:10
		string tempBegin = ConvertToDaysString(DATAPOOL.root.themebattle_event_info_result.eventTheme_found.begin,"MM/dd(ddd)HH:mm");
		// Both times are Unix seconds, shown as month/day(weekday)hour:minute through
		// ConvertToDaysString.
		string tempEnd =ConvertToDaysString(DATAPOOL.root.themebattle_event_info_result.eventTheme_found.end,"MM/dd(ddd)HH:mm");
		
		// The begin text ends with a tilde so the two fields read as a period.
		Battle_Info += "Info['begin'] = '" + tempBegin + " ~ ';";
		Battle_Info += "Info['end'] = '" + tempEnd + "';";
		Battle_Info += "Info['title'] = '" + DATAPOOL.root.themebattle_event_info_result.eventTheme_found.theme_name + "';";
		Battle_Info += "Info['text'] = '" + DATAPOOL.root.themebattle_event_info_result.eventTheme_found.text + "';";
		
		
		// The slot table statement is appended last, after the Info fields.
		Battle_Info += SlotTableData;
		// The web view receives this assembled script together with whichever page URL the caller
		// sets.
		vhs_DataWebView.root.JavaScript = Battle_Info;
	}

	/// <summary>
	/// Converts to days.
	/// </summary>
	/// <returns>
	/// The to days.
	/// </returns>
	/// <param name='targetTime'>
	/// Target time.
	/// </param>
	/// <param name='type'>
	/// Type.
	/// </param>
	string ConvertToDaysString(long targetTime,string type)
	{

		// Japanese culture with the Japanese calendar gives Japanese weekday names for ddd; the
		// seconds are added to the Unix epoch in UTC and then converted to device local time
		// before formatting.
		System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("ja-JP", false);
		ci.DateTimeFormat.Calendar = new System.Globalization.JapaneseCalendar();
		return new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc).AddSeconds( targetTime ).ToLocalTime().ToString(type, ci);
		
	}

	/// <summary>
	/// Raises the open screen event.
	/// </summary>
	public override void OnOpenScreen()
	{
		// After a network error the base opening transition is skipped and the controller is told
		// the opening is finished.
		if(_networkerror == true)
		{
			vhs_Controller.root.screenController.FinishOpenScreen();
			return;
		}
		
		base.OnOpenScreen();
	}

	/// <summary>
	/// Notify click event.
	/// </summary>
	/// <param name='btnname'>
	/// Btnname.
	/// </param>
	public void ButtonClicked(string btnname)
	{
		// Button names match the clicked objects' names; an unknown name does nothing.
		switch(btnname)
		{
		// 戻る.
		case "Button_Back":
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_MAP);
			break;
			
			// 交流戦ボタン.
		case "Button_Battle":
			// The battle always uses the formation at index 0.
			vhs_DataFormation.FormationParam formation	= vhs_DataPool.root.GetFormationFromIndex(0);
			int[] param		= new int[_PARAM_MAX];
			// Copies exactly _PARAM_MAX values, five, from the formation's parameter array.
			for(int i = 0; i < _PARAM_MAX; i++)
			{
				param[i]	= formation._musumesparam[i];
			}
			// The job array itself is stored in the shared battle data for the formation screen.
			staticdata.job[] jobs	= formation._musumesjob;
			vhs_DataBattleOfficial.root.musumesjob	= jobs;
			int jobCount	= jobs.Length;
			int[] images	= new int[jobCount];
			for(int i = 0; i < jobCount; i++)
			{
				// An empty slot has a null job and gets icon 0.
				if(jobs[i] == null)
				{
					images[i]	= 0;
				}
				else
				{
					images[i]	= jobs[i].jobicon;
				}
			}
			// The tid comes from the festival data that InitScreen stored in the shared battle
			// data.
			vhs_DataBattleOfficial.root.matchingResult.tid		= vhs_DataBattleOfficial.root.data.ID;
			vhs_DataBattleOfficial.root.matchingResult.param	= param;
			vhs_DataBattleOfficial.root.matchingResult.image	= images;
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_BATTLE_OFFICIAL_FORMATION);
			break;
			
			// フェス入りボタン.
		case "Button_Banner_Main":
			// Rebuilds the Info script from the info result, then opens the festival details page
			// in the web view dialog.
			OnWebViewInfoResult("Button_Banner_Main");
			vhs_DataWebView.root.Url = vhs_Define.FIESTADETAILS_PATH;
			//固定値修正.
			vhs_DataWebView.root.MarginLeft = 0;
			// Top and bottom margins of 80 keep the web view inside the screen's header and footer
			// area.
			vhs_DataWebView.root.MarginTop = 80;
			vhs_DataWebView.root.MarginRight =0;
			vhs_DataWebView.root.MarginBottom = 80;
			vhs_DataWebView.root.DialogId = vhs_DialogController.DIALOG_ID.DIALOG_WEB_VIEW_MAINETENANCE_INFO;
			vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_WEB_VIEW_MAINETENANCE_INFO,null);
			break;
			
			// お祭りガイド.
		case "Button_Guide":
			//clear webvew contents//
			vhs_DataWebView.root.JavaScript = "var Info = {};";
			// The guide page opens with only an empty Info object, so festival data from a
			// previous details view is not passed to it.
			vhs_DataWebView.root.Url = vhs_Define.FIESTAINFOMATION_PATH;
			//固定値修正.
			vhs_DataWebView.root.MarginLeft = 0;
			vhs_DataWebView.root.MarginTop = 80;
			vhs_DataWebView.root.MarginRight =0;
			vhs_DataWebView.root.MarginBottom = 80;
			vhs_DataWebView.root.DialogId = vhs_DialogController.DIALOG_ID.DIALOG_WEB_VIEW_MAINETENANCE_INFO;
			vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_WEB_VIEW_MAINETENANCE_INFO,null);
			break;
			
			// ランキング.
		case "Button_Ranking":
			// Opens the ranking screen; SetRankingInfo disables this button during an interval
			// when the player is unranked.
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_BATTLE_OFFICIAL_RANKING);
			break;
			
			// 祭り応援ヘルパー.
		case "Button_Help":
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_BATTLE_OFFICIAL_CHEER_TOP);
			break;
			
			// 景品確認.
		case "Button_Reward":
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_BATTLE_OFFICIAL_REWARD);
			break;
			
			// お祭り限定ガチャ.
		case "Button_Banner_Gacha":
			// Flags the gacha list as opened from festival info and preselects the festival gacha
			// ID.
			vhs_DataGacha.root.isFesInfo	= true;
			vhs_DataGacha.root.lastGachaID	= _gachaId;					// 最後に選択されたガチャID.
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_GACHALIST);
			break;
		}
	}

	/// <summary>
	/// Linear search of the loaded gacha master by ID; returns the first match or null when none
	/// matches.
	/// </summary>
	private staticdata.gacha GetGachaDataFromID(int	ID)
	{
		Debug.Log("ID = " + ID);
		Debug.Log("_sddata.Length = " + _sddata.Length);
		
		for(int i = 0; i < _sddata.Length; i++)
		{
			Debug.Log("_sddata[i].ID = " + _sddata[i].ID);
			
			if(ID == _sddata[i].ID)
			{
				return _sddata[i];
			}
		}
		return null;
	}

	/// <summary>
	/// 祭りメインバナー設定.
	/// </summary>
	private void SetMainBanner()
	{
		// テクスチャ.
		string texname	= _data.gra_id;
		
		// The next festival's graphic takes precedence for the main banner during an interval.
		if(_nextData != null)
		{
			texname	= _nextData.gra_id;
		}

		// メイン. //
		transform.Find("Camera/Anchor/Panel_Banner/Button_Banner_Main/Banner_Main").gameObject.GetComponent<UITexture>().mainTexture = VGDownloader.DownloadManager.GetTextureLoader()(texname, string.Empty);
		
		// インターバルが入っていたら. //
		if(_isInterval == true)
		{
			// During an interval the closed banner and cover are shown, with the current
			// festival's graphic on the closed banner.
			transform.Find("Camera/Anchor/Panel_Banner/Banner_Closed").gameObject.SetActive(true);
			transform.Find("Camera/Anchor/Panel_Banner/Texture_ClosedCover").gameObject.SetActive(true);
			transform.Find("Camera/Anchor/Panel_Banner/Banner_Closed").gameObject.GetComponent<UITexture>().mainTexture = VGDownloader.DownloadManager.GetTextureLoader()(_data.gra_id, string.Empty);
		}
	}

	/// <summary>
	/// ランキング情報の設定.
	/// </summary>
	private void SetRankingInfo()
	{
		// Win points and rank come from the stored festival list result.
		int winpoint	= vhs_DataBattleOfficial.root.eventEnumResult.win_point;
		int rank		= vhs_DataBattleOfficial.root.eventEnumResult.rank;
		string uid		= vhs_DataPool.root.GetUID();
		string winpoint_text	= winpoint.ToString();
		string rank_text		= rank.ToString();
		
		// A rank of 0 means unranked and is shown as a dash.
		if(rank == 0)
		{
			rank_text	= "-";	// ランク外は0で送られてくる.
		}
		
		transform.Find("Camera/Anchor/Panel_Numbers/Numbers_Rank").gameObject.GetComponent<vhs_Number>().UpdateNumber(rank_text, vhs_Number.NumberColor.BASECOLOR);
		transform.Find("Camera/Anchor/Panel_Numbers/Numbers_WinPoint").gameObject.GetComponent<vhs_Number>().UpdateNumber(winpoint_text, vhs_Number.NumberColor.BASECOLOR);
		
		// インターバルが入っていたら. //
		if(_isInterval == true)
		{
			// During an interval the rank label switches to the last-rank caption, and an unranked
			// player cannot open the ranking.
			transform.Find("Camera/Anchor/Panel_Window/Sprite_NowRank").gameObject.SetActive(false);
			transform.Find("Camera/Anchor/Panel_Window/Sprite_LastRank").gameObject.SetActive(true);
			if(rank == 0)
			{
				transform.Find("Camera/Anchor/Common_Button/Button_Ranking").gameObject.GetComponent<UIButton>().isEnabled = false;
			}
		}
	}

	/// <summary>
	/// お祭り応援ヘルパー数の設定.
	/// </summary>
	private void SetHelperNum()
	{
		// インターバルが入っていたら. //
		if(_isInterval == true)
		{
			// During an interval the helper button and plate are hidden and no helper count is
			// written.
			transform.Find("Camera/Anchor/Panel_Banner/Banner_Closed").gameObject.SetActive(true);
			transform.Find("Camera/Anchor/Panel_Banner/Texture_ClosedCover").gameObject.SetActive(true);
			transform.Find("Camera/Anchor/Common_Button/Button_Help").gameObject.SetActive(false);
			transform.Find("Camera/Anchor/Panel_Window/Sprite_PlateSupporter").gameObject.SetActive(false);
			return;
		}

		// Cheer count from the stored festival list result.
		int num	= vhs_DataBattleOfficial.root.eventEnumResult.cheer_num;
		
		transform.Find("Camera/Anchor/Panel_Numbers/Numbers_HelperNum").gameObject.GetComponent<vhs_Number>().UpdateNumber(num.ToString(), vhs_Number.NumberColor.BASECOLOR);
	}

	/// <summary>
	/// 校舎レベルの設定.
	/// </summary>
	private void SetSchoolLevel()
	{
		// Shows the school level and sets the experience bar from the exp thresholds of this level
		// and the next.
		int level	= vhs_DataPool.root.GetSchoolLevel();
		
		transform.Find("Camera/Anchor/Panel_Numbers/Numbers_SchoolLevel").gameObject.GetComponent<vhs_Number>().UpdateNumber(level.ToString(), vhs_Number.NumberColor.BASECOLOR);
		
		// 校舎EXP.
		int currentExp	= vhs_DataPool.root.GetSchoolExp();

		int expMin		= vhs_DataPool.root.GetSchoolExpFromLevel(level);
		
		int nextLevel	= level + 1;
		int expMax		= vhs_DataPool.root.GetSchoolExpFromLevel(nextLevel);

		bool maxlevel	= false;
		// A zero threshold for the next level is treated as max level, which shows a full bar.
		if(expMax == 0)
		{
			maxlevel	= true;
		}

		// エクスペリエンスバーの値.
		float sliderValue;
		if(maxlevel == true)
		{
			sliderValue	= 1.0f;
		}
		else
		{
			// Progress within the level, for example current 150, level start 100, next 200 gives
			// 0.5.
			sliderValue	= (float)(currentExp - expMin) / (float)(expMax - expMin);
		}
		
		transform.Find("Camera/Anchor/Panel_ExpBar/Bar_SchoolLevel").gameObject.GetComponent<UISlider>().sliderValue = sliderValue;
	}

	/// <summary>
	/// 交流戦ボタンの設定.
	/// </summary>
	private void SetBattleButton()
	{
		// インターバルで入っていないなら. //
		if(_isInterval == false)
		{
			// Outside an interval the battle button stays as it is and the next-date labels stay
			// hidden.
			return;
		}

		// During an interval the battle button is replaced by the next-time caption and labels.
		transform.Find("Camera/Anchor/Panel_Button/Button_Battle").gameObject.SetActive(false);

		transform.Find("Camera/Anchor/Panel_Window/Sprite_NextTime").gameObject.SetActive(true);
		transform.Find("Camera/Anchor/Panel_Label/Label_NextText1").gameObject.SetActive(true);
		transform.Find("Camera/Anchor/Panel_Label/Label_NextText2").gameObject.SetActive(true);
		GameObject label	= transform.Find("Camera/Anchor/Panel_Label/Label_NextDate").gameObject;

		// Without next info the captions stay visible but the date label keeps its text and stays
		// hidden.
		if(_nextInfo == null)
		{
			return;
		}

		DateTime origin	= new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		DateTime begin	= origin.AddSeconds(_nextInfo.begin);
		
		// 日付.
		string dayOfWeek	= label.GetComponent<UILabel>().text;
		// The label's initial text is used as a table of weekday characters indexed by DayOfWeek,
		// where Sunday is 0, so a Wednesday start picks the character at index 3.
		dayOfWeek			= dayOfWeek.Substring((int)begin.ToLocalTime().DayOfWeek, 1);

		// 書式.
		string text			= begin.ToLocalTime().ToString("M/d (" + dayOfWeek + ") H:mm");

		// Overwrites the weekday table with the formatted date, such as 3/5 with the weekday
		// character and 14:00.
		label.GetComponent<UILabel>().text	= text;
		label.SetActive(true);
	}

	/// <summary>
	/// 応援ヘルパーのチケット枚数.
	/// </summary>
	private void SetCheerTicketNum()
	{
		// Shows how many of item ID 501 the player holds.
		int num	= vhs_DataPool.root.GetItemNumFromID(501);
		transform.Find("Camera/Anchor/Panel_Numbers/Numbers_CheerTicket").gameObject.GetComponent<vhs_Number>().UpdateNumber(num.ToString(), vhs_Number.NumberColor.BASECOLOR);
	}

	/// <summary>
	/// このお祭りに関連するガチャバナーの設定.
	/// </summary>
	private void SetGachaBanner()
	{
		// Uses the next festival during an interval when it exists, otherwise the current one.
		staticdata.eventtheme	festivalData	= _data;
		
		if(_nextData != null)
		{
			festivalData = _nextData;
		}
		
		// 期間チェック.
		if(vhs_DataPool.root.CheckTime(festivalData.begin, festivalData.end) == false)
		{
			// Outside the festival's period the gacha banner stays hidden and _gachaId is not
			// changed.
			return;
		}
		
		// マスタデータ取得.
		staticdata.gacha gachaData	= vhs_DataPool.root.GetGachaDataFromID(festivalData.gacha_link);
		
		// No banner is shown when the linked gacha has no master entry.
		if(gachaData == null)
		{
			return;
		}
		
		GameObject banner	= transform.Find("Camera/Anchor/Panel_Banner/Button_Banner_Gacha").gameObject;
		
		banner.SetActive(true);
		banner.transform.Find("Banner_Gacha").GetComponent<UITexture>().mainTexture = VGDownloader.DownloadManager.GetTextureLoader()(festivalData.gacha_banner, string.Empty);
		
		// Stored for the gacha button, which passes it to the gacha list.
		_gachaId	= festivalData.gacha_link;
	}

	/// <summary>
	/// 初期設定.
	/// </summary>
	private void InitScreen()
	{
		// Copies the festival list result into fields and into the shared battle data that other
		// battle screens read.
		_data			= vhs_DataBattleOfficial.root.eventEnumResult.eventTheme_found;
		_day			= vhs_DataBattleOfficial.root.eventEnumResult.event_day_number;
		_slotdata       = vhs_DataBattleOfficial.root.eventEnumResult.sd_battle_slot;
		
		vhs_DataBattleOfficial.root.data		= _data;
		vhs_DataBattleOfficial.root.slotdata    = _slotdata;
		vhs_DataBattleOfficial.root.day			= _day;
		// The next info is stored as it stands, so outside an interval it is whatever was last
		// assigned, null at first.
		vhs_DataBattleOfficial.root.nextInfo	= _nextInfo;

		int ID					= _data.ID;
		
		// キャラクター設定.
		string 		textureName					= "st_3100032";
		// Without a leader, the default standing texture is used at the object's original
		// position.
		GameObject 		characterTextureObject		= transform.Find("Camera/Anchor/Panel_Character/Texture_St").gameObject;

		UITexture		uiTexture	= characterTextureObject.GetComponent<UITexture>();

		// With a leader, the standing image number comes from the leader's job and the texture is
		// raised by 90 units.
		musume_t musume			= vhs_DataPool.root.GetLeader();
		
		if(musume != null)
		{
			int stImageNo				= vhs_DataPool.root.GetJobFromID(musume.job_id).jobst;
			textureName			= "st_" + stImageNo;
			
			// オフセット.
			Vector3	lp	= characterTextureObject.transform.localPosition;
			characterTextureObject.transform.localPosition = new Vector3(lp.x, lp.y + 90.0f, lp.z);
		}
		
		uiTexture.mainTexture = VGDownloader.DownloadManager.GetTextureLoader()(textureName, "character_image");
		
		// メインステータス.
		vhs_Controller.root.mainStatus.SetMainMenuSelected(vhs_MainStatus.MENU.BATTLE);
	}

	/// <summary>
	/// Raises the network result event.
	/// </summary>
	/// <param name='result'>
	/// Result.
	/// </param>
	private void OnNetworkResult(string result)
	{
		// エラー処理.
		if(CheckNetworkError(result, ReturnToMap))
		{
			// On a network error ReturnToMap handles the exit, while the base creation still runs
			// so the screen completes.
			base.CreateScreen();
			return;
		}
		
		// Only the create state does any work here.
		switch(_stateScreen)
		{
		// 最初のネットワーク処理.
		case _STATE_SCREEN_CREATE:
			
			// The web view request is sent first; its callback fills the web view script
			// separately from the setup below.
			vhs_Controller.root.networkController.GetWebViewThemeBattle(OnWebViewInfoResult);
			
			// データセット. //
			vhs_DataBattleOfficial.root.eventEnumResult	= DATAPOOL.root.themebattle_event_enum_result;
			
			playback_t prevPlayback	= vhs_DataBattleOfficial.root.eventEnumResult.previous_playback;
			playback_t	playback	= vhs_DataBattleOfficial.root.eventEnumResult.playback;
			
			// インターバル中は演出しない.
			_isInterval	= false;
			// Status 0 means an interval and 1 means the battle period is running; outside an
			// interval the next data is left untouched.
			if(vhs_DataBattleOfficial.root.eventEnumResult.event_status == 0)
			{
				// 0: インターバル.
				// 1: 交流戦期間中.
				_isInterval	= true;
				// Next info and next data are cleared before reloading, so a missing next festival
				// leaves both null.
				_nextInfo = null;
				_nextInfo	= vhs_DataBattleOfficial.root.eventEnumResult.next_info;
				
				// マスタデータ取得.
				_nextData	= null;
				if(_nextInfo != null)
				{
					_nextData	= vhs_DataPool.root.GetFestivalDataFromID(_nextInfo.ID);
				}
			}
			
			// お祭り終了演出.
			if(prevPlayback != null)
			{
				// A previous festival with an ID whose end playback is not yet marked sends the
				// player to the result screen and skips all setup.
				if(prevPlayback.end_playback == 0 && prevPlayback.ID != 0)
				{
					vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_FESTIVAL_RESULT);
					break;
				}
			}
			
			// お祭りインターバル中の終了演出.
			if(_isInterval == true)
			{
				// During an interval the current playback is checked for an unshown end in the
				// same way.
				if(playback.end_playback == 0 && playback.ID != 0)
				{
					vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_FESTIVAL_RESULT);
					break;
				}
			}
			
			// チュートリアルで、触れたかフラグOn.
			if(vhs_Controller.root.tutorialController.GetPhase() == 26 && vhs_DataBattleOfficial.root.tutorialopening)
			{
				// While the tutorial opening flag is set at this phase, forcing the ID to 1 lets
				// the open check below fire when begin_playback is 0; clearing the flag makes this
				// happen once.
				playback.ID	= 1;
				vhs_DataBattleOfficial.root.tutorialopening = false;
			}
			
			// お祭り開始演出.
			if(playback.begin_playback == 0 && playback.ID != 0)
			{
				// A festival whose begin playback is not yet marked shows the opening screen
				// instead of this menu.
				vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_FESTIVAL_OPEN);
				break;
			}
			
			// 画面初期化.
			InitScreen();
			
			// ランキング情報.
			SetRankingInfo();
			
			// お祭り応援ヘルパー数.
			SetHelperNum();
			
			// 校舎レベル.
			SetSchoolLevel();
			
			// 交流戦ボタン.
			SetBattleButton();
			
			// 応援ヘルパーのチケット.
			SetCheerTicketNum();
			
			// お祭りメインバナー.
			SetMainBanner();
			
			// このお祭りに関するガチャバナー.
			SetGachaBanner();
			
			// The base creation runs only after all setup methods have filled the screen.
			base.CreateScreen();
			break;
			
		case _STATE_SCREEN_BATTLE:
			break;
		}
	}
}
