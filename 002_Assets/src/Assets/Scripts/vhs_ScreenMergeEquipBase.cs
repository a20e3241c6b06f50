/*
 * Lists the owned equipment and lets the player pick the base item for a merge or a limit break,
 * according to the shared vhs_DataMerge.root._limitbreak flag. Items that cannot be used in the
 * current mode are drawn with select number 0 and ignore taps. Picking a valid item copies it into
 * the shared base and result slots, starts an empty material list and opens the merge preview
 * screen.
 */
using UnityEngine;

/// <summary>
/// 武器強化のベースを選択するスクリーン処理
/// </summary>		
public class vhs_ScreenMergeEquipBase : vhs_BaseEquip
{
	/// <summary>
	/// 生成時処理
	/// </summary>
	public override void CreateScreen()
	{
		// ソートタイプ設定
		_sorttype = 2;
		
		// 選択情報をクリア
		vhs_DataCharacter.root._musume = null;
		vhs_DataCharacter.root._musumejob = null;
		// 初期化処理
		Initialize();
		
		// ロングプレス機能ON
		for(int i = 0; i < _buttonnum; ++i)
		{
			// Long press is turned on for every listed icon.
			_icon[i].SetLongPress(true);
		}

		// リスト更新
		UpdateItems();
			
		base.CreateScreen();
	}
	
	/// <summary>
	/// リストアイテムを更新
	/// </summary>
	public override void UpdateItems()
	{
		if(_buttonnum == 0)
		{
			return;
		}
		
		// 最初にソートをやっとけ
		SortData();
		// アイコン背景の参照を確保しておく
		vhs_IconImage.SORT contentstype = GetIconBg();
		
		// 武器の情報を設定する
		for(int i = 0; i < _buttonnum; ++i)
		{
			// アイコン画像を設定
			_icon[i].SetImage(_equipdata[i]._data.itemicon);
			// 限界突破できない装備ならばnumに0を入れる
			if(CheckLimit(i))
			{
				// In limit-break mode, an item that has already used all of its limit breaks is
				// drawn with select number 0.
				_icon[i].SetSelectNumber(0);
			} 
			// 装備しているキャラクターがいる
			else if(_equipdata[i]._param.musume_unique != null && _equipdata[i]._param.musume_unique != string.Empty)
			{
				// 装備中を表示
				_icon[i].SetEquipOthers(false);
			}
			else
			{
				// 装備されて無い事を伝える
				_icon[i].ReleaseEquip();
				// 選択されて無い事を伝える
				_icon[i].ReleaseCursor();
			}
			
			// 最大レベルの武器かどうか
			if(CheckLevelMax(i))
			{
				// This check runs after the equip-state branch, so a maxed item is drawn with
				// select number 0 even when it is equipped.
				_icon[i].SetSelectNumber(0);
			}
			
			// スペシャルコスチューム判定
			bool special = vhs_DataPool.root.CheckSpecialEquipForFestival(_equipdata[i]._data.ID, 0);
			_icon[i].SetSpecial(special);
			
			// 限界突破システムのフレーム表現をする
			_icon[i].SetLimit(_equipdata[i]._param.limit_num);
			
			// 最後に表示する数値のデータを作る
			int number = GetIconNumber(_equipdata[i]);
			
			// 画面に設定する → set icon number
			_icon[i].SetNumber(contentstype, number);
		}
	}
	
	// 限界突破時、既に限界突破回数の上限に達しているか
	private bool CheckLimit(int index)
	{
		// 限界突破でなければ判定しない
		if(vhs_DataMerge.root._limitbreak == false)
		{
			return false;
		}
			
		// Example: limit_num 2 with limit_add_num 2 returns true, while limit_num 1 returns false.
		if(_equipdata[index]._param.limit_num >= _equipdata[index]._data.limit_add_num)
		{
			return true;
		}
		
		return false;
	}
	
	// 現在の限界突破数での最大レベルに達しているか
	private bool CheckLevelMax(int index)
	{
		// 限界突破時は判定しない
		if(vhs_DataMerge.root._limitbreak == true)
		{
			return false;
		}
		
		// 最大レベル = maxlv - limit_add_lv × limit_add_num + limit_add_lv × limit_num
		int maxlv = _equipdata[index]._data.maxlv; // 最高到達レベル
		int limitbreaklv = _equipdata[index]._data.limit_add_lv; // 限界突破毎に増加するレベル
		int limitbreaknum = _equipdata[index]._param.limit_num;//限界突破素材を使用した回数
		int limitbreakaddnum = _equipdata[index]._data.limit_add_num; //限界突破できる回数
		// Example: maxlv 80, limit_add_lv 5 and limit_add_num 4 give a base cap of 60; with
		// limit_num 1 the current cap is 65, so an item at level 65 or higher cannot be a normal
		// merge base.
		int maxlvbase = maxlv - (limitbreaklv * limitbreakaddnum); // 限界突破前の最大レベル
		int maxlvlimitbreak = maxlvbase + (limitbreaknum * limitbreaklv);
		
		if(_equipdata[index]._param.level >= maxlvlimitbreak)
		{
			return true;
		}
		
		return false;
	}
	
	// ボタン処理
	public override void ButtonClicked(string btnname)
	{
		switch(btnname)
		{
		case "Button_Back":
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_CHARACTERTOP);
			break;
		case "Button_Sort":
			base.ButtonClicked(btnname);
			break;
		default:
			// The list index is the part of the button name after _ITEM_LABEL, and it is used to
			// index _equipdata directly.
			int num = int.Parse(btnname.Substring(_ITEM_LABEL.Length));
			
			// 限界突破できない装備は選択不可
			if(CheckLimit(num) == true)
			{
				break;
			}
			
			// 最大レベルの武器は選択不可
			if(CheckLevelMax(num) == true)
			{
				break;
			}
			// データを取る
			vhs_DataMerge.root._equipbase = (EquipData)_equipdata[num].Clone();
			// 新規リストを作る
			vhs_DataMerge.root._equipmaterial = new System.Collections.Generic.List<EquipData> ();
			// 結果用にも複製しておく
			vhs_DataMerge.root._equipresult = (EquipData)_equipdata[num].Clone();
			// 強化画面へ
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_MERGE_EQUIP);
			break;
		}
	}
}
