/*
 * Lets the player pick up to _maxselect materials for the base item already stored in
 * vhs_DataMerge.root, keeping the picks as an ordered list of unique IDs in _select. CreateScreen
 * reloads any earlier picks silently, UpdateItems redraws every icon from _select, and each tap
 * runs the checks and then UpdateSelect, which toggles the pick. Decide turns the IDs back into
 * EquipData in pick order and returns to the merge preview.
 */
using UnityEngine;

/// <summary>
/// 武器強化素材選択をするスクリーン処理
/// </summary>
public class vhs_ScreenMergeEquipMaterial : vhs_BaseEquip
{
	// 強化素材の最大選択数
	private const	int		_MAX_SELECT_NUM 				= 5;
	// Selectしたリスト
	private			System.Collections.Generic.List<string>	_select		= null;
	// 現在迄に選択可能な個数
	private	int		_maxselect;
	
	/// <summary>
	/// 生成時処理
	/// </summary>
	public override void CreateScreen()
	{
		// マスク制限
		_usemask = true;
		// 強化合成の素材は最大5つまで
		if(vhs_DataMerge.root._limitbreak)
		{
			// In limit-break mode the cap is the item's remaining limit breaks: for example,
			// limit_add_num 4 with limit_num 1 allows 3 materials.
			_maxselect = vhs_DataMerge.root._equipbase._data.limit_add_num - vhs_DataMerge.root._equipbase._param.limit_num;
		}
		else
		{
			_maxselect = _MAX_SELECT_NUM;
		}
		
		// 表示数設定
		_VIEW_NUM = 15;
		// ソートタイプ設定
		_sorttype = 2;
		
		// 初期化処理
		Initialize();
		
		// 選択リストを作成
		_select = new System.Collections.Generic.List<string>();
		// 選択済みの素材を反映
		for (int i = 0; i < vhs_DataMerge.root._equipmaterial.Count; ++i)
		{
			// 素材武器の特定
			UpdateSelect(vhs_DataMerge.root._equipmaterial[i]._param.costume_unique, false);
		}
		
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
	
	// 選択リスト中での順番を取得
	private int GetSelect(string uniqueid)
	{
		int num = _select.Count;
		for(int i = 0; i < num; ++i)
		{
			// The position returned counts from 1, so the second pick returns 2, and 0 means the
			// ID is not selected.
			if(_select[i] == uniqueid)
			{
				// 0は未選択を表すので1から数える
				return (i+1);
			}
		}
		return 0;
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
			
			string musumeunique = _equipdata[i]._param.musume_unique;
			string costumeunique = _equipdata[i]._param.costume_unique;
			string selectbaseunique = vhs_DataMerge.root._equipbase._param.costume_unique;
			
			// 装備しているキャラクターがいる
			if(musumeunique != string.Empty && musumeunique != null)
			{
				// The checks run in order: equipped items, the base itself, and in limit-break
				// mode items with a different ID are all drawn as unavailable before the selection
				// state is looked at.
				_icon[i].SetEquipOthers(_usemask);
			}
			// ベースと同一ユニークIDの場合
			else if(costumeunique == selectbaseunique)
			{
				// 未選択状態で表示したいのでNumのみ0を指定する
				_icon[i].SetSelectNumber(0);
			}
			// 限界突破時、ベースと異なるデータ番号(ID）の場合
			else if(vhs_DataMerge.root._limitbreak && vhs_DataMerge.root._equipbase._data.ID != _equipdata[i]._data.ID)
			{
				// 限界突破素材に合致しないものは0を渡して暗幕する
				_icon[i].SetSelectNumber(0);
			}
			else
			{
				// 装備されて無い事を伝える
				_icon[i].ReleaseEquip();
				
				int select = GetSelect(costumeunique);
				// 選択されている場合
				if(select != 0)
				{
					// 選択順を表示
					_icon[i].SetSelectNumber(select);
				}
				// 選択数が上限ならグレーアウト
				else if (_select.Count >= _maxselect)
				{
					// Once the cap is reached, every item not yet picked is drawn with select
					// number 0.
					_icon[i].SetSelectNumber(0);
				}
				// 上記条件を通過した全てを未選択表示する
				else
				{
					_icon[i].ReleaseSelectNumber();
				}
			}
			
			// スペシャルコスチューム判定
			bool special = vhs_DataPool.root.CheckSpecialEquipForFestival(_equipdata[i]._data.ID, 0);
			_icon[i].SetSpecial(special);
			
			// 武具の限界突破回数を受け取る
			_icon[i].SetLimit(_equipdata[i]._param.limit_num);
			
			// 最後に表示する数値のデータを作る
			int number = GetIconNumber(_equipdata[i]);
			
			// 画面に設定する → set icon number
			_icon[i].SetNumber(contentstype, number);
		}
	}
	
	/// <summary>
	/// This call toggles a pick: a selected ID is removed, a new ID is added only while under the
	/// cap, and a new ID at the cap is left out. When usese is false no sound plays, as when
	/// earlier picks are reloaded in CreateScreen.
	/// </summary>
	private void UpdateSelect(string uniqueid, bool usese)
	{
		// すでに選択してたら解除する
		if(_select.Contains(uniqueid))
		{
			if(usese)
			{
				vhs_Controller.root.soundController.PlaySE(vhs_DataSe.SE_CANCEL);
			}
			_select.Remove(uniqueid);
		} 
		else if(_select.Count >= _maxselect)
		{
			if(usese)
			{
				// effect NG
				vhs_Controller.root.soundController.PlaySE(vhs_DataSe.SE_ERROR);
			}
		}
		// していなかったらリストに追加して選択を表示させる
		else
		{
			if(usese)
			{
				// effect OK
				vhs_Controller.root.soundController.PlaySE(vhs_DataSe.SE_OK);
			}
			_select.Add(uniqueid);
		}
	}

	/// <summary>
	/// 装備データをユニークIDだけで取得する
	/// </summary>
	private EquipData GetEquipData(string costume_unique)
	{
		// Only the first _buttonnum entries are searched, and null is returned when no entry has
		// this unique ID.
		for(int i = 0; i < _buttonnum; ++i)
		{
			if(_equipdata[i]._param.costume_unique == costume_unique)
			{
				return _equipdata[i];
			}
		}
		return null;
	}
	
	/// <summary>
	/// ボタン押下時の処理
	/// </summary>
	public override void ButtonClicked(string btnname)
	{
		switch(btnname)
		{
		case "Button_Back":
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_MERGE_EQUIP);
			break;
		case "Button_Sort":
			base.ButtonClicked(btnname);
			break;
		case "Button_Decide":
			// The material list is rebuilt from scratch in pick order, so a removed pick does not
			// carry over from an earlier visit.
			vhs_DataMerge.root._equipmaterial = new System.Collections.Generic.List<EquipData>();
			int n = _select.Count;
			for(int i = 0; i < n; ++i)
			{
				 vhs_DataMerge.root._equipmaterial.Add(GetEquipData(_select[i])); // 強化はこの結果を持ってあのページに戻るので、他ページの処理を踏むことは無い。(合成前に確認ダイアログを出すし)
			}
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_MERGE_EQUIP);
			break;
		case "Button_All":
			// This button empties every pick and redraws the list.
			_select = new System.Collections.Generic.List<string>();
			UpdateItems();
			break;
		default:
			// An equipped item, the base item itself, and in limit-break mode an item with a
			// different data ID each play the error sound and change nothing; UpdateSelect handles
			// the cap.
			int num = int.Parse(btnname.Substring(_ITEM_LABEL.Length));

			// キャラクターに装備されているものを選択してしまったら禁止音
			if(_equipdata[num]._param.musume_unique != string.Empty && _equipdata[num]._param.musume_unique != null)
			{
				// effect NG
				vhs_Controller.root.soundController.PlaySE(vhs_DataSe.SE_ERROR);
				break;
			}
			
			// ベースと同じ武器を素材武器に選んではいけない
			if(_equipdata[num]._param.costume_unique == vhs_DataMerge.root._equipbase._param.costume_unique)
			{
				// effect NG
				vhs_Controller.root.soundController.PlaySE(vhs_DataSe.SE_ERROR);
				break;
			}
			
			// 限界突破のケースの場合はデータが異なるものが選択された時に選択できない旨を伝える
			if(vhs_DataMerge.root._limitbreak && vhs_DataMerge.root._equipbase._data.ID != _equipdata[num]._data.ID)
			{
				// effect NG
				vhs_Controller.root.soundController.PlaySE(vhs_DataSe.SE_ERROR);
				break;
			}
			
			// 選択はここでする
			UpdateSelect(_equipdata[num]._param.costume_unique, true);
			// The list is redrawn after each tap so the pick numbers and the greyed-out state at
			// the cap stay current.
			UpdateItems();
			break;
		}
	}
}
