/*
 * Builds the campaign top screen in two stages. CreateScreen hides every dynamic part and requests
 * the campaign enum data; OnNetworkResult then stores that data, picks normal or caution mode and
 * calls InitScreen to draw the character, menu buttons, banners and board labels. The menu buttons
 * fire further requests (building data, matching) through the same callback. _requestType tells
 * the callback which reply it is handling, so it must be set before each request. Caution mode is
 * chosen when the current character differs from the event's character; it leaves only the reward
 * list button usable and shows a caution text instead of the board.
 */
using UnityEngine;
using System;

/// <summary>
/// キャンペーン確認画面
/// </summary>
public class vhs_ScreenApCampaignTop : vhs_ScreenBase
{
	#region const

	// ボタンのオフセット(Y)
	private const float _BUTTON_OFFSET					= 90f;

	/// <summary>
	/// Indices into _LABEL_NAME_LIST and _goLabelList, so they must keep the same order as the name
	/// list.
	/// </summary>
	private const int _LABEL_TYPE_WIN_COUNT_TEXT		= 0;
	private const int _LABEL_TYPE_WIN_COUNT_NUM			= 1;
	private const int _LABEL_TYPE_PERFECT_WIN_COUNT_TEXT= 2;
	private const int _LABEL_TYPE_PERFECT_WIN_COUNT_NUM	= 3;
	private const int _LABEL_TYPE_EM_TEXT				= 4;
	private const int _LABEL_TYPE_EM_NUM				= 5;
	private const int _LABEL_TYPE_REWARD_NAME			= 6;
	private const int _LABEL_TYPE_REWARD_NUM			= 7;
	private const int _LABEL_TYPE_REWARD_CONDITION		= 8;
	private const int _LABEL_TYPE_CAUTION				= 9;
	private const int _LABEL_TYPE_MAX					= 10;

	/// <summary>
	/// Tells OnNetworkResult which request its shared callback is answering.
	/// </summary>
	private const int _REQUEST_TYPE_QUEST_ENUM			= 0;
	private const int _REQUEST_TYPE_ARBEIT_ENUM			= 1;
	private const int _REQUEST_TYPE_QUEST_MATCHING		= 2;

	// 画面モード
	private const int _SCREEN_TYPE_DEFALUT				= 0;
	/// <summary>
	/// Caution mode disables every menu button except the reward list, and replaces the board with
	/// the caution label.
	/// </summary>
	private const int _SCREEN_TYPE_CAUTION				= 1;

	#endregion

	#region editor

	public GameObject _prefabButton;

	#endregion

	#region private_member

	/// <summary>
	/// The order matches vhs_ApCampaignItemButton's type constants, because button i is initialised
	/// with type i. The names match the cases in ButtonClicked.
	/// </summary>
	private string[] _BUTTON_NAME_LIST =
	{
		"Button_Arbeit",
		"Button_Selection",
		"Button_Reward",
	};
	private string[] _LABEL_NAME_LIST =
	{
		"Label_WinCount_Text",
		"Label_WinCount_Num",
		"Label_PerfectWinCount_Text",
		"Label_PerfectWinCount_Num",
		"Label_Em_Text",
		"Label_Em_Num",
		"Label_Reward_Name",
		"Label_Reward_Num",
		"Label_Reward_Condition",
		"Label_Caution",
	};
	private GameObject[] _buttonItemList;

	/// <summary>
	/// バナー
	/// </summary>
	private GameObject _goBannerDetail;
	private GameObject _goBannerGacha;

	private GameObject[] _goLabelList;

	/// <summary>
	///  画像
	/// </summary>
	private GameObject _goStImage;
	private GameObject _goStImageShadow;
	private GameObject _goShadowQuestion;
	private GameObject _goBgCaution;

	/// <summary>
	/// リクエスト種別
	/// </summary>
	private int _requestType;
	/// <summary>
	/// スクリーンタイプ
	/// </summary>
	private int _screenType;

	/// <summary>
	/// Holds the campaign enum result once the first reply arrives. Every later step and button
	/// reads from it.
	/// </summary>
	private themebattle_quest_enum_result_t _enumData;

	#endregion

	#region public_method

	/// <summary>
	/// スクリーン生成(Dirty対応)
	/// </summary>
	public override void CreateScreen()
	{
		// Every dynamic part stays hidden until the enum reply arrives and InitScreen fills it in.
		_goBannerDetail = transform.Find("Camera/Anchor/Panel_Banner/Button_Detail").gameObject;
		_goBannerGacha = transform.Find("Camera/Anchor/Panel_Banner/Button_Gacha").gameObject;
		_goBannerDetail.SetActive(false);
		_goBannerGacha.SetActive(false);

		_goLabelList	= new GameObject[_LABEL_TYPE_MAX];
		for( int i=0; i<_goLabelList.Length; i++)
		{
			_goLabelList[i] = transform.Find("Camera/Anchor/Panel_Label/" + _LABEL_NAME_LIST[i]).gameObject;
			_goLabelList[i].SetActive(false);
		}

		_goBgCaution = transform.Find("Camera/Anchor/Panel_Window/Background_Caution").gameObject;
		_goBgCaution.SetActive(false);

		_goStImage = transform.Find("Camera/Anchor/Panel_Image/St_Job").gameObject;
		_goStImageShadow = transform.Find("Camera/Anchor/Panel_Image/St_Job_Shadow").gameObject;
		_goShadowQuestion = transform.Find("Camera/Anchor/Panel_Image/Sprite_Question").gameObject;
		_goStImage.SetActive(false);
		_goStImageShadow.SetActive(false);
		_goShadowQuestion.SetActive(false);

		_screenType =  _SCREEN_TYPE_DEFALUT;
		_requestType = _REQUEST_TYPE_QUEST_ENUM;
		// base.CreateScreen is deferred to OnNetworkResult, which runs it after success and also
		// after an error.
		vhs_Controller.root.networkController.GetApCampaignEnum( OnNetworkResult);
	}

	#endregion

	#region private_method

	/// <summary>
	/// 初期化
	/// </summary>
	private void InitScreen()
	{
		// Any visible value other than 1 shows the shadowed image with a question sprite instead
		// of the normal image.
		bool isShadowCharacter = false;
		// まだストーリが進んでいないために非表示
		if( _enumData.event_jobst.visible != 1)
		{
			isShadowCharacter = true;
		}

		SetCharacterImage( _enumData.event_jobst.jobst , isShadowCharacter);

		/* ボタン */
		GameObject parent   	= transform.Find("Camera/Anchor/Panel_Menu").gameObject;
		// Three prefab instances are stacked 90 units apart: index 2 lands at y = -180.
		_buttonItemList		= new GameObject[_BUTTON_NAME_LIST.Length];
		for(int i=0; i<_BUTTON_NAME_LIST.Length; i++){
			_buttonItemList[i] = NGUITools.AddChild(parent, _prefabButton);
			NGUITools.SetLayer(_buttonItemList[i], parent.layer);
			_buttonItemList[i].transform.localPosition = new Vector3(0f, -_BUTTON_OFFSET*i, 0f);
			_buttonItemList[i].name = _BUTTON_NAME_LIST[i];
			// Type i selects background i, so this list's order decides each button's look.
			_buttonItemList[i].GetComponent<vhs_ApCampaignItemButton>().Initialization(i);

			if( _screenType == _SCREEN_TYPE_CAUTION)
			{
				// 「報酬一覧」ボタン以外は押せなくする
				if( i == vhs_ApCampaignItemButton._BUTTON_TYPE_REWARD)
				{
					// In caution mode, the reward list button is the only one left enabled.
					continue;
				}

				_buttonItemList[i].GetComponent<UIButton>().isEnabled = false;
			}
		}

		/* バナーの用意 */
		UpdateBanner();

		/*  掲示板を用意する(上部) */
		UpdateBoard();
	}

	/// <summary>
	/// Hides all three image objects, then shows either the normal or the shadow texture, plus the
	/// question sprite when shadowed.
	/// </summary>
	private void SetCharacterImage(int id , bool isShadow = false)
	{
		_goStImage.SetActive(false);
		_goStImageShadow.SetActive(false);
		_goShadowQuestion.SetActive(false);

		GameObject setObj = _goStImage;
		if( isShadow)
		{
			setObj = _goStImageShadow;
		}

		UITexture st_texture	= setObj.GetComponent<UITexture>();
		// The texture key is "st_" plus the ID, so ID 12 loads "st_12".
		st_texture.mainTexture	= (Texture)VGDownloader.DownloadManager.GetTextureLoader()("st_" + id ,"");
		setObj.SetActive(true);

		if( isShadow)
		{
			_goShadowQuestion.SetActive(true);
		}
	}

	/// <summary>
	/// バナー画像の更新
	/// </summary>
	private void UpdateBanner()
	{
		UITexture banner	= _goBannerDetail.transform.Find("Texture").GetComponent<UITexture>();
		// Both banner textures are loaded by the IDs held in the campaign record, and both banners
		// are then shown.
		banner.mainTexture	= (Texture)VGDownloader.DownloadManager.GetTextureLoader()(_enumData.apcampaign_found.gra_id ,"");
		_goBannerDetail.SetActive(true);

		banner	= _goBannerGacha.transform.Find("Texture").GetComponent<UITexture>();
		banner.mainTexture	= (Texture)VGDownloader.DownloadManager.GetTextureLoader()(_enumData.apcampaign_found.gacha_banner ,"");
		_goBannerGacha.SetActive(true);
	}

	/// <summary>
	/// 掲示板の更新
	/// </summary>
	private void UpdateBoard()
	{
		// All labels are hidden first, so each mode shows only what it turns back on.
		for( int i=0; i<_goLabelList.Length; i++)
		{
			_goLabelList[i].SetActive(false);
		}

		// 注意モードの場合は特別な表示をする
		if( _screenType == _SCREEN_TYPE_CAUTION)
		{
			// Caution mode shows only the caution background and label, and skips the reward and
			// count logic.
			_goBgCaution.SetActive(true);
			_goLabelList[_LABEL_TYPE_CAUTION].SetActive(true);
			return;
		}

		// itemData can be null. In that case the reward name and condition labels keep their
		// current text, and the reward number label is blanked.
		staticdata.item itemData	= 
			vhs_DataPool.root.GetItemDataFromId( _enumData.next_apreward.reward_id);
		for( int i=0; i<_goLabelList.Length; i++)
		{
			UILabel label;
			string str		= string.Empty;
			bool isSpriteActive = true;

			// Each label's current text is used as its template. The three plain text labels fall
			// through the switch and keep their own wording.
			label			= _goLabelList[i].GetComponent<UILabel>();
			str				= label.text;

			switch( i)
			{
				// 勝利数の表示
				case _LABEL_TYPE_WIN_COUNT_NUM:
					str		= str.Replace( "$WIN_NUM$", "" + _enumData.record.win_cnt);
					break;
				// パーフェクト勝利数の表示
				case _LABEL_TYPE_PERFECT_WIN_COUNT_NUM:
					str		= str.Replace( "$WIN_NUM$", "" + _enumData.record.perfect_win_cnt);
					break;

				// 所持数の表示
				case _LABEL_TYPE_EM_NUM:
					// The whole template is replaced by the held count of the item with ID 994.
					int emCount = vhs_DataPool.root.GetItemNumFromID(994);
					str		= "" + emCount;
					break;

				// 報酬名
				case _LABEL_TYPE_REWARD_NAME:
					if( itemData != null)
					{
						str		= itemData.item_name;
					}
					break;
				// 報酬数
				case _LABEL_TYPE_REWARD_NUM:
					if( itemData != null)
					{
						str		= str.Replace( "$ITEM_NUM$", ""+_enumData.next_apreward.reward_num);
					}
					else
					{
						str		= string.Empty;
					}

					break;
				// 次の報酬
				case _LABEL_TYPE_REWARD_CONDITION:
					if( itemData != null)
					{
						string condition	= string.Empty;
						// Shows what is still needed: a theme_win of 10 with 7 wins gives 3. A
						// part already reached is left out, and if both are reached the label
						// becomes empty.
						int win_num			= _enumData.next_apreward.theme_win - _enumData.record.win_cnt;
						int perfect_num		= _enumData.next_apreward.theme_perfect - _enumData.record.perfect_win_cnt;
						
						if(0 < win_num)
						{
							condition += transform.Find("Camera/Anchor/Panel_Label/Label_Reward_Condition_Text_Win").gameObject.GetComponent<UILabel>().text;
							condition = condition.Replace( "$WIN_NUM$", "" + win_num);
						}
						
						if(0 < perfect_num)
						{
							if(0 < win_num)
							{
								// Win and perfect requirements go on separate lines, where the
								// reward list screen joins them with " & ".
								condition += "\n";
							}
							
							condition += transform.Find("Camera/Anchor/Panel_Label/Label_Reward_Condition_Text_Perfect").gameObject.GetComponent<UILabel>().text;
							// The win line has already been filled, so this Replace only fills the
							// perfect line's $WIN_NUM$.
							condition = condition.Replace( "$WIN_NUM$", "" + perfect_num);
						}
						str			= condition;
					}
					break;
				// 注意文言
				case _LABEL_TYPE_CAUTION:
					// In normal mode the caution label is written back but stays hidden.
					isSpriteActive = false;
					break;
			}

			label.text		= str;
			_goLabelList[i].SetActive(isSpriteActive);
		}
	}

	/// <summary>
	/// ボタンが押された時のコールバック
	/// </summary>
	/// <param name="btnname">押されたボタンの名前</param>
	private void ButtonClicked(string btnname)
	{
		// Back always goes to the map, not to the last screen.
		switch (btnname) 
		{
		/* マップに戻る */
		case "Button_Back":
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_MAP);
			break;
		/* 詳細表示 */
		case "Button_Detail":
			// Button_Detail is matched but does nothing.
			break;
		/* ガチャ詳細へ */
		case "Button_Gacha":
			// The gacha list reads lastGachaID, so it is set before the screen changes.
			vhs_DataGacha.root.lastGachaID = _enumData.apcampaign_found.gacha_link;
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_GACHALIST);
			break;
		/* バイト詳細 */
		case "Button_Arbeit":
			// The request type is set before the call, so the shared callback routes the building
			// reply to the job detail branch.
			_requestType = _REQUEST_TYPE_ARBEIT_ENUM;
			vhs_Controller.root.networkController.GetBuildingData( _enumData.apcampaign_found.building_id, OnNetworkResult);
			break;
		/* 勝負の回に向かう */
		case "Button_Selection":
			_requestType = _REQUEST_TYPE_QUEST_MATCHING;
			vhs_Controller.root.networkController.MatchingApCampaign(OnNetworkResult);
			break;
		/* 報酬一覧 */
		case "Button_Reward":
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_AP_CAMPAIGN_REWARD);
			break;
		}
	}

	/// <summary>
	/// ネットワーク結果時のコールバック
	/// </summary>
	/// <param name="result"></param>
	private void OnNetworkResult(string result)
	{
		// On an error, CheckNetworkError is passed ReturnToMap; base setup still runs and no other
		// handling follows.
		if( CheckNetworkError(result, ReturnToMap))
		{
			base.CreateScreen();
			return;
		}

		switch( _requestType)
		{
			// 活動報情報取得通信後の処理
			case _REQUEST_TYPE_QUEST_ENUM:
				_enumData = DATAPOOL.root.themebattle_quest_enum_result;
				int characterId = vhs_DataPool.root.GetMusumeBaseID();
				// A current character that differs from the event's character switches the screen
				// to caution mode before it is built.
				if( characterId != _enumData.event_jobst.character_id)
				{
					_screenType = _SCREEN_TYPE_CAUTION;
				}

				// InitScreen needs _enumData and _screenType, so it runs only after both are set
				// here.
				InitScreen();
				base.CreateScreen();
				break;

			// バイトの募集情報取得(バイトの詳細時)
			case _REQUEST_TYPE_ARBEIT_ENUM:
				staticdata.parttimejob [] parttimeJobData = DATAPOOL.root.parttimejob_enum_result.parttimejob_found;
				// An empty or missing job list ends the handling with no dialog and no message.
				if( parttimeJobData == null || parttimeJobData.Length == 0)
				{
					// 何もしない
					return;
				}
				
				// Only the first job entry is passed on to the job detail dialog, together with
				// the campaign's building ID.
				vhs_DataArbeit.root.data					= parttimeJobData[0];
				vhs_DataArbeit.root.buildingid				= _enumData.apcampaign_found.building_id;
				vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_ARBEIT_DETAIL);
				break;

			case _REQUEST_TYPE_QUEST_MATCHING:
				// The matching reply's NPC and theme data are stored for the battle prepare dialog
				// that opens next.
				vhs_DataBattle.root.npcData			= DATAPOOL.root.matchingquest_result.npc_data;
				vhs_DataBattle.root.themeData		= DATAPOOL.root.matchingquest_result.growthTheme_found;
				vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_BATTLE_PREPARE);
				break;
		}
	}

	#endregion
}
