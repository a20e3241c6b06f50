/*
 * Prepares the battle result dialog by turning the outcome stored in vhs_DataBattle.root into
 * fields inherited from vhs_DialogResultBase, then hands off to base.CreateScreen. These fields
 * are the effect list, parameter changes, money, visible item IDs, title, message and board types,
 * and ability icon. Pressing Ok either shows a common dialog listing campaign rewards, after which
 * OnGetApReward returns to the map, or returns to the map directly. Both paths release the main
 * menu lock.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// ダイアログ：育成大会の結果
/// </summary>
public class vhs_DialogBattleResult : vhs_DialogResultBase
{
	#region Private Valiable
	//	エフェクトリストの配列【デフォルト】
	private int[] _EFFECT_LIST = new int[] { 0,
											 20,
											 1,
											 5,
											 10,
											 12,
											 13,
											 16,
											 99 };

	private staticdata.growthTheme	_data; // 成長大会データ
	#endregion

	#region Callback from SceneCotroller
	//	SceneControllerから呼ばれる
	//	関数名：Createダイアログ
	//	　戻り：Void
	//	　引数：Void
	public override void CreateScreen(Action<string> listener = null)
	{
		//	エフェクトリストをセット【_EFFECT_LIST】
		_effectList = _EFFECT_LIST;

		//	成長大会データ取得【エンジン通信で情報を取得済み】
		_data = vhs_DataBattle.root.themeData;

		//	対決結果【ステータス増加】
		if(_data.change != null)
		{
			for( int i=0; i<_data.change.Length; ++i )
			{
				// change.param is 1-based and becomes a 0-based index into _param_list. On a loss
				// (result 0) the gain is zeroed, so param 2 with num 15 sets _param_list[1] to 15
				// on a win and to 0 on a loss.
				int stock_param = _data.change[i].param-1;
				int stock_num   = _data.change[i].num;
				if(vhs_DataBattle.root.battleResult.result == 0)// LOSE LOSE LOSE
					{
					stock_num   = 0;
				}
				_param_list[stock_param] = stock_num;
			}
		}

		//	今回の対戦結果【お金／増加アイテム】
		reward_t[]	rewards= vhs_DataBattle.root.battleResult.reward;
		int		frame	= 0;	//	フレーム 
		int		now		= 0;	//	リストで表示している現在参照しているインデックス
		List<int>	item_ids = new List<int>();
		int		index	= 0;

		for( int i=0; i<rewards.Length; ++i )
		{
			int		id  = rewards[i].item_id;
			int		num = rewards[i].num;

			//	お金【例外】
			if(id == 999){
				// ID 999 is shown as money rather than as an item.
				_money = num;
				continue;
			}
			//非表示アイテムは飛ばす
			staticdata.item data = vhs_DataPool.root.GetSDItemID(id);
			// Items with no static data, or with visible_flag other than 1, are left out of the
			// displayed list.
			if( data == null ){
				continue;
			}
			if( data.visible_flag != 1 ){ // 非表示
				continue;
			}

			// アイテムの場合のみカウント
			item_ids.Add(rewards[i].item_id);
		}

		_item_id_list = new int[item_ids.Count];
		for( int i=0; i<_item_id_list.Length; ++i )
		{
			_item_id_list[i] = item_ids[i];
		}

		//	說明文 左上
		_title = _data.theme_name;

		//	吹き出しの文章【デフォルト】
		_typeMessage = _TYPE_MESSAGE_BATTLE_LOSE; // LOSE

		//	表彰ボード【デフォルト】
		_typeResultBoard = _TYPE_RESULT_SELECTION_LOSE; // ペーパー：負けた


		//	成功した！勝った時のみイメージが変わる
		if(vhs_DataBattle.root.battleResult.result == 1)// WIN WIN WIN WIN
		{
			_typeMessage     = _TYPE_MESSAGE_BATTLE_WIN; // WIN
			_typeResultBoard = _TYPE_RESULT_SELECTION_WIN; // ペーパー：勝った
		}

		//	引分けの勝ち
		if(vhs_DataBattle.root.battleResult.result == 2)// DRAW DRAW DRAW DRAW
		{
			_typeMessage     = _TYPE_MESSAGE_BATTLE_PERFECT_WIN; // DRAW ﾚﾂﾄｴｽｶﾚｰｼｮﾝ！
			_typeResultBoard = _TYPE_RESULT_SELECTION_PERFECT_WIN; // ペーパー：勝った（レツテスカレーション）
		}

		//	Powerに表示される画像
		staticdata.battleability battleAbility = vhs_DataBattle.root.abilitydata;
		// The ability icon is only set when the prepare dialog found an ability with a nonzero
		// moneyrate.
		if( battleAbility != null ){
			_abilityIconName = battleAbility.abilityicon;
		}

		//	親クラス呼び出し
		base.CreateScreen(null);
	}

	//	ボタンが押された時の共通コールバック関数
	protected override void ButtonClicked(string btnname)
	{
		switch(btnname)
		{
			//	【ボタン】クローズ
		case "Button_Ok":
			//	報酬獲得コメント
			if( vhs_DataBattle.root.apreward != null &&
				0 <  vhs_DataBattle.root.apreward.Length )
			{
				string				comment = String.Empty;
				for( int i=0; i<vhs_DataBattle.root.apreward.Length; ++i )
				{
					staticdata.item itemData = vhs_DataPool.root.GetItemDataFromId( vhs_DataBattle.root.apreward[i].reward_id );
					if( itemData == null ){
						continue;
					}
					comment += itemData.item_name + vhs_DataDialogCommon.STRING_NUM_TIMES_J + vhs_DataBattle.root.apreward[i].reward_num + "\n";
				}
				vhs_DataDialogCommon.ReplaceTable[]	replace =
				new vhs_DataDialogCommon.ReplaceTable[]{
					new vhs_DataDialogCommon.ReplaceTable("$REWARD_LIST$", comment),
				};
				vhs_DataDialogCommon.SetCommonParam( vhs_DataDialogCommon.COMMON_ID.GET_AP_CAMPAIGN_REWARD, replace );
				vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON, OnGetApReward );
				break;
			}

			//	強制、Map画面へ戻る
			vhs_Controller.root.mainStatus.ReleaseMainMenuDisabled();
			vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_BATTLE_RESULT);
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_MAP);
			break;

		case "Button_Skip":		//	【ボタン】スキップ（この場合、全くクリックに反応しなくなる事を注意）
			_isSkip = true;
			break;
		}
	}
	#endregion

	/// <summary>
	/// Runs when the campaign reward dialog closes. It closes that dialog, then takes the same
	/// map-return path as Ok.
	/// </summary>
	private void OnGetApReward( string result )
	{
		vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_COMMON );
		//	強制、Map画面へ戻る
		vhs_Controller.root.mainStatus.ReleaseMainMenuDisabled();
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_BATTLE_RESULT);
		vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_MAP);
	}
}
