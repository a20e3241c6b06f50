/*
 * Shows an event's group ranking as a scrollable list of player plates. It supports two views: the
 * top 20, and a window of up to 20 rows around the player. CreateScreen requests the ranking, but
 * base.CreateScreen runs only in OnNetworkResult, after the reply arrives. OnNetworkResult stores
 * the ranking array and captures the panel's base position and clip range, then opens the player
 * view. UpdateRanking picks a slice through GetTopRanking or GetMineRanking (each sets
 * _startIndex), swaps the view toggle buttons, rebuilds the plates and scrolls. A friend invite
 * goes through a confirm dialog, a network request, a completion dialog, and then a reload of this
 * screen.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Battle official ranking.
/// お祭りランキング
/// </summary>
public class vhs_ScreenBattleOfficialRanking : vhs_ScreenBase
{
	/// <summary>
	/// Cloned once per displayed row. Each clone must carry a vhs_RankingPlayerPlate, which
	/// UpdateItems reads.
	/// </summary>
	public GameObject	_prefabButton;

	/// <summary>
	/// ボタン配列
	/// </summary>
	private GameObject[]	_button;		

	/// <summary>
	/// ランキングinfo配列.
	/// </summary>
	private group_ranking_info_t[]	_rankingInfoList;

	/// <summary>
	/// 表示ランキングリスト
	/// </summary>
	private List<group_ranking_info_t>	_dispRankingList;

	const string _ITEM_LABEL	= "Item_";					// アイテムラベル
	const string _ICON_LABEL	= "Icon_";					// アイコンラベル
	const string _ITEM_PASS		= "Camera/Anchor/Panel_Menu";			// 配置する親のパス
	const string _SCROLL_PASS	= "Camera/Anchor/Button_Common/Scroll Bar";	// スクロールのパス
	
	/// <summary>
	/// ランキング初期化用値.
	/// </summary>
	private const	int		_RANKING_TYPE_TOP		= 0;		// ランキングタイプ：TOP
	/// <summary>
	/// These two values are the case labels in UpdateRanking. The screen starts in the player mode.
	/// </summary>
	private const	int		_RANKING_TYPE_PLAYER	= 1;		// ランキングタイプ：自分
	
	
	/// <summary>
	/// 表示されるランキング最大表示数
	/// </summary>
	private const	int		_RANKING_MAX			= 20;	// ランキング最大数.

	/// <summary>
	/// 自分のランキング上位キープ数
	/// </summary>
	private const	int		_RANKING_HIGHER_NUM		= 10;	// 自分のランキング上位キープ数.
	/// <summary>
	/// 自分のランキング下位きーぷ数
	/// </summary>
	private const	int		_RANKING_LOWER_NUM		= 9;	// 自分のランキング下位きーぷ数.
	
	

	/// <summary>
	/// 'The button offset.ボタンのオフセット値.
	/// </summary>
	private const	float	_BUTTON_OFFSET = 164;


	private staticdata.eventtheme	_data;						// 温泉データ.


	private GameObject	_parent;

	/// <summary>
	/// Index in the full ranking of the first displayed row, used to turn row positions into rank
	/// numbers.
	/// </summary>
	private int						_startIndex;				// ランキング開始インデックス 
	/// <summary>
	/// Row of the pressed invite button, kept so OnEntry can read it after the confirm dialog
	/// returns.
	/// </summary>
	private int						_selectindex;
	private string					_friendname;				// 選択したフレンド名
	private int						_rankingType;
	/// <summary>
	/// Captured once after the data arrives, so every scroll offset is applied from the same base
	/// instead of piling up.
	/// </summary>
	private Vector3					_baseLocalPosition;			// ベース座標位置
	private Vector4					_baseClipRange;				// ベースクリッピング

	/// <summary>
	/// Only one of the pair is visible: whichever switches to the view not currently shown.
	/// </summary>
	private GameObject				_goTopButton;				// Top20ボタン
	private GameObject				_goMineButton;				// みんなボタン

	/// <summary>
	/// Creates the screen.
	/// </summary>
	public override void CreateScreen()
	{
		_data		=	vhs_DataBattleOfficial.root.data;
	
		//ボタンを退避	
		_goTopButton		= transform.Find( "Camera/Anchor/Button_Common/Button_Top20").gameObject;
		_goMineButton		= transform.Find( "Camera/Anchor/Button_Common/Button_Mine").gameObject;
		//デフォルトはTOPなのでオフに。
		_goMineButton.SetActive(false);

		//イベントIDを渡す
		int themeEventId = _data.ID;

		// The result callback finishes screen creation, whether the request succeeded or failed.
		vhs_Controller.root.networkController.GetRankingList(themeEventId, OnNetworkResult);	
	}
	
	/// <summary>
	/// Raises the open screen event.
	/// </summary>
	public override void OnOpenScreen()
	{
		// After a failed ranking request, the open transition is finished at once and the base
		// open behavior is skipped.
		if ( _networkerror == true )
		{
			vhs_Controller.root.screenController.FinishOpenScreen();
			return;
		}

		base.OnOpenScreen();
	}

	/// <summary>
	/// Updates the items.
	/// アイテムを表示させる.
	/// </summary>
	private void UpdateItems()
	{
		// プレイヤーUIDの取得.
		string	plyUID	=	vhs_DataPool.root.GetUID();
		
		// アイテムの更新
		for( int i = 0; i < _button.Length; ++i )
		{
			// UpdateButton sizes _button from _dispRankingList, so the two have the same length
			// here.
			group_ranking_info_t	info	= _dispRankingList[i];

			vhs_RankingPlayerPlate	rank	= _button[i].GetComponent<vhs_RankingPlayerPlate>();

			
			rank.initialization();

			// Type 0 marks the player's own row; every other row gets 1.
			int type = 1;

			if ( plyUID == info.uid )
			{
				type = 0;
			}
			rank.SetPlayerType(type);

			rank.SetPlayerName(info.name);
			// The rank is the position in the full list. With _startIndex 15, row 0 shows rank 16.
			rank.SetRankIcon(_startIndex + i + 1);
			rank.SetWinPoint(info.win_point);
			rank.SetJobIcon(info.leader_job_id);
			rank.SetFriendStatus(info.friend_status, i);
		}		
	}

	/// <summary>
	/// Buttons the clicked.
	/// </summary>
	/// <param name="btnname">Btnname.</param>
	public void ButtonClicked(string btnname)
	{
		switch(btnname)
		{
		case "Button_Back":
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_BATTLE_OFFICIAL_TOP);
			break;
		case "Button_Reward":
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_BATTLE_OFFICIAL_REWARD);
			break;
			   
			//Top20ボタン
		case "Button_Top20":
			_rankingType = _RANKING_TYPE_TOP;
			UpdateRanking(_rankingType);
			break;

		case "Button_Mine":
			//自分ボタン
			_rankingType = _RANKING_TYPE_PLAYER;
			UpdateRanking(_rankingType);
			break;

		// Any name not matched above is treated as an invite button. The text after
		// "Button_FriendInvite_" is parsed as the row, so "Button_FriendInvite_3" gives 3. A name
		// of any other form makes Substring or int.Parse throw.
		default:
			//フレンド申請ボタン
			//パース
			_selectindex = int.Parse(btnname.Substring("Button_FriendInvite_".Length));
			
			_friendname = _dispRankingList[_selectindex].name;

			vhs_DataDialogCommon.ReplaceTable[]	param = new vhs_DataDialogCommon.ReplaceTable[1] 
			{
				new vhs_DataDialogCommon.ReplaceTable("$FRIEND_NAME$", _friendname)
			};
			

			vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.FRIEND_CHECK_ENTRY, param);

			// OnEntry receives the name of the dialog button pressed.
			vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON, OnEntry);

			break;
		}
	}
	/// <summary>
	/// Called when on entry.
	/// </summary>
	/// <param name="btnname">Btnname.</param>
	public void OnEntry(string btnname)
	{
		switch(btnname)
		{
		// Uses the row saved when the invite was pressed. The dialog is left open here, and the
		// result handler opens the next common dialog.
		case "Button_Ok":
			// フレンド申請ボタン
			vhs_Controller.root.networkController.RequestFriend(_dispRankingList[_selectindex].uid, OnNetworkResultEntry);
			break;
		case "Button_Cancel":			
			vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);
			break;
		}
	}
	
	/// <summary>
	/// Raises the network result entry event.
	/// </summary>
	/// <param name="result">Result.</param>
	private void OnNetworkResultEntry(string result)
	{
		// On a network error it returns without showing the completion dialog.
		if ( CheckNetworkError(result) ) return;
		
		vhs_DataDialogCommon.ReplaceTable[]	param = new vhs_DataDialogCommon.ReplaceTable[1] 
		{
			new vhs_DataDialogCommon.ReplaceTable("$FRIEND_NAME$", _friendname)
		};
		
		vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.FRIEND_COMPLETE_ENTRY, param);
		
		vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON, CompleteEntry);
	}
	
	/// <summary>
	/// Completes the entry.
	/// </summary>
	/// <param name="btnname">Btnname.</param>
	private void CompleteEntry(string btnname)
	{
		switch(btnname)
		{
		case "Button_Ok":
			vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_BATTLE_OFFICIAL_RANKING);
			
			break;
		}
	}

	/// <summary>
	/// Updates the ranking.
	/// ランキングリストを更新する.
	/// </summary>
	private void UpdateRanking(int type)
	{
		// An unrecognised type leaves this list empty and uid empty. The old plates are then
		// destroyed and the panel returns to its base position.
		List<group_ranking_info_t>	list	= new List<group_ranking_info_t>();

		string uid = string.Empty;

		switch(type)
		{
		case _RANKING_TYPE_TOP:
			// TOP20ボタン
			list = GetTopRanking();
			if ( 0 < list.Count )
			{
				// In the top view the scroll target is the first row, which gives offset 0.
				uid = list[0].uid;
			}	
			_goTopButton.SetActive(false);
			_goMineButton.SetActive(true);
			break;
		case _RANKING_TYPE_PLAYER:
			// みんな（自分）ボタン
			string plyUID = vhs_DataPool.root.GetUID();
			list = GetMineRanking(plyUID);

			if ( 0 < list.Count )
			{
				int index = -1;
				for ( int i = 0; i < list.Count; ++i)
				{
					if ( list[i].uid == plyUID )
					{
						index = i;
						break;
					}
				}

				// ユーザーが見つからない or 最後の場合
				if ( list.Count == (index+1) )
				{
					// When the player is the last row, the target moves up one extra row, so the
					// player stays in view near the bottom.
					index--;
				}

				// The target is one row above the player. In a 20-row list, player row 5 gives 4
				// and player row 19 gives 17. Player row 0 gives -1, and a player not found gives
				// -2; both are clamped to 0 below.
				index--;

				if ( index < 0 ) index = 0;

				uid = list[index].uid;			
			}
			_goTopButton.SetActive(true);
			_goMineButton.SetActive(false);
			break;
		}

		// Must be set before UpdateButton, which builds the plates from it.
		_dispRankingList = list;

		// ボタン更新.
		UpdateButton();	

		// ユーザーまでスクロール
		ScrollUserPosition(uid);	
	}
	
	/// <summary>
	/// Gets the top ranking.
	/// TOPランキング取得.
	/// </summary>
	/// <returns>The top ranking.</returns>
	private List<group_ranking_info_t> GetTopRanking()
	{
		List<group_ranking_info_t>	list	= new List<group_ranking_info_t>();
		
		// ここから、表示するユーザーを絞る必要あり
		for (int i = 0; i < _rankingInfoList.Length; i++)
		{
			group_ranking_info_t info = _rankingInfoList[i];
			list.Add(info);

			// Checked after adding, so exactly 20 rows are taken when the array has that many, or
			// all rows when it has fewer.
			if ( _RANKING_MAX <= (i+1) )
			{
				break;
			}
		}

		_startIndex = 0;

		return list;
	}
	
	/// <summary>
	/// Gets the mine ranking.
	/// マインランキング取得.
	/// </summary>
	/// <returns>The mine ranking.</returns>
	/// <param name="uid">Uid.</param>
	private List<group_ranking_info_t> GetMineRanking(string uid)
	{
		List<group_ranking_info_t>	list	= new List<group_ranking_info_t>();

		// ランキング数
		int rankingCount = _rankingInfoList.Length;

		// 自分のランキングを探す
		int	rankingIndex	= -1;
		for (int i = 0; i < rankingCount; i++)
		{
			if ( _rankingInfoList[i].uid == uid )
			{
				rankingIndex	= i;
				break;
			}
		}
		// If the player is absent from the ranking, an empty list leads UpdateButton to clear the
		// plates and show none.
		if ( rankingIndex == -1 )
		{
			return list;
		}
		
		// 開始を判定
		int	start	= 0;							// 開始インデックス
		// The aim is 10 rows above the player. With rankingIndex 3, start is 0; with rankingIndex
		// 25, start is 15, and the player is the 11th row shown.
		if ( ((rankingIndex + 1) < _RANKING_HIGHER_NUM) )
		{
			start	= 0;		
		}
		else
		{
			start	= rankingIndex - _RANKING_HIGHER_NUM;
			start	= ( start < 0 ) ? 0 : start;			// マイナスならば0に
		}
		
		// 終わりを判定
		int	size	= rankingCount - ( rankingIndex + 1 );
		// With fewer than 9 rows below the player, start moves back by the shortfall. With 30
		// entries and rankingIndex 27, size is 2 and start is 27-10-7=10, so rows 10 to 29 fill
		// all 20 slots.
		if ( size < _RANKING_LOWER_NUM )
		{
			start	= rankingIndex - _RANKING_HIGHER_NUM - ( _RANKING_LOWER_NUM - size );
			start	= ( start < 0 ) ? 0 : start;			// マイナスならば0に
		}
		
		// 必要なリストを取得.
		int		max	= 0;
		// Copies up to 20 rows from start, stopping early at the end of the array.
		for( int i = start; i < _rankingInfoList.Length; ++i )
		{
			group_ranking_info_t info = _rankingInfoList[i];

			// 人数オーバーチェック
			if ( _RANKING_MAX <= max )
			{
				break;
			}			
			
			list.Add(info);
			
			max++;
		}
		
		_startIndex	= start;

		return list;
	}
	
	
	
	/// <summary>
	/// Scrolls the user position.
	/// 指定したユーザーのいる座標までスクロールさせる.
	/// </summary>
	/// <param name="uid">Uid.</param>
	private void ScrollUserPosition(string uid)
	{
		int index = -1;
		for ( int i = 0; i < _dispRankingList.Count; ++i)
		{
			if ( _dispRankingList[i].uid == uid )
			{
				index = i;
				break;
			}
		}

		float	tmp	= 0.0f;
		if ( index != -1 )
		{
			tmp	= _BUTTON_OFFSET * index;
		}
		
		// The panel moves up 164 per row, and the clip centre moves down by the same amount, so
		// the visible window stays put while the rows slide. Target row 2 gives tmp 328; an
		// unknown uid gives the base position.
		_parent.transform.localPosition = new Vector3( _baseLocalPosition.x, _baseLocalPosition.y + tmp, _baseLocalPosition.z );
		_parent.GetComponent<UIPanel>().clipRange	= new Vector4( _baseClipRange.x, _baseClipRange.y - tmp, _baseClipRange.z, _baseClipRange.w);
	}	

	/// <summary>
	/// Updates the button.
	/// ボタンの状態を初期化する
	/// </summary>
	private void UpdateButton()
	{
		// ボタン破棄.
		if ( _button != null )
		{
			// Old plates are destroyed before rebuilding. Unity's Destroy takes effect at the end
			// of the frame.
			for ( int i = 0; i < _button.Length; ++i )
			{
				Destroy( _button[i] );
			}
		}

		// ボタンがない場合はスルー
		if ( _dispRankingList.Count == 0 )
		{
			// With no rows, no new plates are created and _button keeps its previous array.
			return;
		}

		_button	= new GameObject[_dispRankingList.Count];

		// ボタン生成
		for( int i = 0; i < _button.Length; ++i )
		{
			_button[i]						= NGUITools.AddChild( _parent, _prefabButton );
			// Rows stack downward 164 apart, matching the scroll step, so row 3 sits at y -492.
			_button[i].transform.localPosition	= new Vector3( 0, 0 - _BUTTON_OFFSET * i, 0 );
			// Names are the item label plus a two-digit index, such as Item_07.
			_button[i].name					= _ITEM_LABEL + i.ToString("D2");
		}

		// 更新.
		UpdateItems();
	}
	//////////////////////////////////////////////////////////////////////////////////


	/// <summary>
	/// Raises the network result event.
	/// </summary>
	/// <param name="result">API 処理結果</param>	
	private void OnNetworkResult(string result)
	{
		// On error the base setup still runs before returning to the previous screen.
		if ( CheckNetworkError(result) )
		{
			base.CreateScreen();
			vhs_Controller.root.screenController.SetScreen(vhs_Controller.root.screenController.GetLastScreen());
			return;
		}

		// データ読み込み
		_rankingInfoList = DATAPOOL.root.themebattle_event_ranking_result.group_ranking_info;

		// The base position and clip range are taken here, before any scroll is applied.
		_parent = transform.Find( _ITEM_PASS ).gameObject;

		_baseLocalPosition	= _parent.transform.localPosition;
		_baseClipRange		= _parent.GetComponent<UIPanel>().clipRange;
		
		// 表示させるランキングの表示（初期化）
		_rankingType = _RANKING_TYPE_PLAYER;

		// The first view shown is the one centred on the player.
		UpdateRanking(_rankingType);

		base.CreateScreen();
	}

}
