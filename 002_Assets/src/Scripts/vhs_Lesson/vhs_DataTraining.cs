/*
 * Holds the state of one training puzzle session in a single shared instance: difficulty, rewards,
 * alignment gains, the four item slots, tutorial turn masks, used items and the start and effect
 * info. The constructor fills every item slot with an empty PuzzleItem, and each slot method
 * rebuilds all four slots, so a slot is never null. The Get helpers reshape parameter arrays and
 * item lists into the arrays that other code sends on or reads.
 */
using UnityEngine;

using System.Collections.Generic;

public class vhs_DataTraining
{
	public const	int	_PUZZLE_ITEM_MAX		= 4;	// アイテムの最大数
	public const	int _TURN_MAX				= 10;   // 最大ターン数
	public const	int	_ITEM_TYPE_PUZZLE		= 100;
    public int difficulty;			// ゲームの難易度

	public staticdata.training data;			// 対象項目

	public int[] up_param;				//アップ量

    public int up_dark;				//アライメント補正値 - 闇
    public int up_light;			//アライメント補正値 - 光
	public int category;				// トレーニングカテゴリ
	public int stress;					// 獲得ストレス

	public int favorite;				// 好感度

	public bool is_special;				// わがまま娘の行動

	public List<int> use_item_list;		// ゲーム内で使用したアイテムのIDリスト

	public List<int> use_item_index_list;		// ゲーム内で使用したアイテムの インデックスリスト

	// パズル用アイテム
	public class PuzzleItem
	{
		public staticdata.item	_data;
		public string			_uniqueid;
		/// <summary>
		/// An empty PuzzleItem, with null data and an empty id, marks an unused slot.
		/// </summary>
		public PuzzleItem(staticdata.item data = null,string uniqueid = "")
		{
			_data = data;
			_uniqueid = uniqueid;
		}
	}
	public PuzzleItem[]	puzzle_item;
	
	// パズルアイテムがセット済みか
	public bool select_item_flag;

	// チュートリアルのマスク情報(1ターン目マスク用)
	public bool tutorial_flag;
	public bool[] tutorial_mask_flag_1;

	// わがまま娘情報
	private staticdata.mysteryGemEvent _wagamama_event; // わがまま

	// 連鎖ボーナスの回数
	public int bonusCount;

	// ゲーム開始時に送られてくる情報
	public puzzle_start_info_t startInfo;
	// 終了時に送られてくるユーザー情報
	public puzzle_effect_info_t effectInfo;

	// トレースデータ
	public List<Vector2> trace_pos;

	public static readonly vhs_DataTraining root = new vhs_DataTraining();

	public vhs_DataTraining()
	{
		difficulty = 0;
		data = null;
		category = 0;
		favorite = 0;

		puzzle_item = new PuzzleItem[_PUZZLE_ITEM_MAX];
		for (int i = 0; i < _PUZZLE_ITEM_MAX; ++i)
		{
			puzzle_item[i] = new PuzzleItem();
		}
		tutorial_flag = false;
		tutorial_mask_flag_1 = new bool[_TURN_MAX];
		// Must follow the array allocation above, which it fills.
		SetTutroialMask(); //チュートリアルのマスクするターン数を初期化
		select_item_flag = false;
		wagamama_event = null;
		trace_pos = new List<Vector2>();
	}

	/**
	 * チュートリアルのマスク情報を初期化
	 */
	public void SetTutroialMask()
	{
		for(int i=0; i< _TURN_MAX; i++)
		{
            // Every turn starts masked.
            tutorial_mask_flag_1[i] = true;
		}
	}

	//========================================
	// パズル用アイテム関連
	//========================================
	/**
	 * パズルのアイテムを初期化
	 */
	public void ResetPuzzleItem()
	{
		for (int i = 0; i < _PUZZLE_ITEM_MAX; ++i)
		{
			puzzle_item[i] = new PuzzleItem();
		}
	}
	/**
	 * ランダムでパズルアイテムをセット
	 */
	public void SetRandomPuzzleItem()
	{
		List<PuzzleItem> puzzleItems = vhs_DataPool.root.GetPuzzleItem();
		System.Random rnd = new System.Random();
        int n = puzzleItems.Count;
        // Fisher-Yates shuffle on the pool's list, so the four taken below are a random pick.
        while (n > 1)
        {
            n--;
            int k = rnd.Next(n + 1);
            PuzzleItem value = puzzleItems[k];
            puzzleItems[k] = puzzleItems[n];
            puzzleItems[n] = value;
        }
		for (int i = 0; i < _PUZZLE_ITEM_MAX; ++i)
		{
			// Fewer than four pool items leave the last slots empty.
			if(puzzleItems.Count > i)
			{
				puzzle_item[i] = puzzleItems[i];
			}else{
				puzzle_item[i] = new PuzzleItem();
			}
		}
	}
	/**
	 * チュートリアル用にID順でパズルアイテムをセット
	 */
	public void SetTutorialPuzzleItem()
	{
		List<PuzzleItem> puzzleItems = vhs_DataPool.root.GetPuzzleItem();
		// The comparator sorts by ascending item ID.
		puzzleItems.Sort((PuzzleItem a, PuzzleItem b) => {return a._data.ID - b._data.ID;});
		for (int i = 0; i < _PUZZLE_ITEM_MAX; ++i)
		{
			if(puzzleItems.Count > i)
			{
				puzzle_item[i] = puzzleItems[i];
			}else{
				puzzle_item[i] = new PuzzleItem();
			}
		}
	}
	/**
	 * ユーザーに持たせているアイテム情報から、ゲーム内で利用するアイテム情報を作成
	 */
	public void ResumePuzzleItem(int[] itemids)
	{
		for (int i = 0; i < _PUZZLE_ITEM_MAX; ++i)
		{
			puzzle_item[i] = new PuzzleItem();
			// A non-null itemids needs at least four entries, and 0 means an empty slot.
			if(itemids != null && itemids[i] != 0)
			{
				staticdata.item _puzzle_data = vhs_DataPool.root.GetItemDataFromId(itemids[i]);
				if (_puzzle_data != null)
				{
					puzzle_item[i]._data = _puzzle_data;
					// The unique id is the slot index in two digits: slot 1 gives "01".
					puzzle_item[i]._uniqueid = i.ToString("D2");
				}
			}
		}
	}

	/**
	 * 宝石効果を取得
	 */
	public int[] GetClearGems(int[] del_param)
	{
		// Moves entry 5 to the front and shifts the rest up: {a,b,c,d,e,f} gives {f,a,b,c,d,e}.
		// del_param must have exactly six entries.
		int[] param = new int[6];
		param[0] = del_param[5];
		for (int i = 1; i < del_param.Length; ++i)
		{
			param[i] = del_param[i-1];
		}
		return param;
	}

	/**
	 * クリア宝石の効果へ成形する
	 */
	public int[] GetParamEffects(int[] del_param)
	{
		// Slot 0 stays 0, slots 1 to 5 take the first five gains and slot 6 takes favorite:
		// {5,4,3,2,1} gives {0,5,4,3,2,1,favorite}.
		int[] param = new int[7];
		for (int i = 0; i < 5; ++i)
		{
			param[i+1] = del_param[i];
		}
		param[6] = favorite;
		return param;
	}

    /**
	 * ゲーム内で使用したアイテムID配列を取得
	 */
	public int[] GetUseItems(List<int> use_item_list)
	{
		int len = use_item_list.Count;
		if (len == 0)
		{
			// An empty list yields null here, while GetUseItemIndexList yields an empty array.
			return null;
		}
		int[] use_items = new int[len];
		for(int i=0;i<len;++i)
		{
			use_items[i] = use_item_list[i];
		}
		return use_items;
	}

    /**
	 * get_use_itemlist初期化
	 */
	public void ResetUseItemList ()
	{
		// Both lists stay null until this runs, as the constructor does not create them.
		use_item_list = new List<int>();
		use_item_index_list = new List<int>();
	}

	/**
	 * ゲーム内で使用したアイテムのインデックス配列を取得
	 */
	public int[] GetUseItemIndexList()
	{
		int len = use_item_index_list.Count;
		if (len == 0)
		{
			return new int[0];
		}
		int[] use_items = new int[len];
		for(int i=0;i<len;++i)
		{
			use_items[i] = use_item_index_list[i];
		}
		return use_items;
	}

	/**
	 * 娘わがままイベントの宝石
	 */
    public staticdata.mysteryGemEvent wagamama_event {
        get { return _wagamama_event;}
        set {
            // The setter acts as a plain assignment.
            _wagamama_event = null;
            _wagamama_event = value;
        }
    }
}
