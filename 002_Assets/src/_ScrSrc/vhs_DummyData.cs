/*
 * Builds fixed sample tables in one static instance. Slot 0 of the playground and item arrays
 * holds a default record. Slots from 1 upward are filled by the helper methods, which read names
 * and costs at position id minus one.
 */
using UnityEngine;
using staticdata;

public class vhs_dummy_data
{
	////////////////////////////////////
	private const int _DUMMY_PART_MAX = 4;

	public parttimejob[]	parttimejob			= new parttimejob[_DUMMY_PART_MAX];

	////////////////////////////////////
	private const int _DUMMY_PLAY_MAX = 3;

	public playground[]	playground = new playground[_DUMMY_PLAY_MAX];
	
	////////////////////////////////////
	private const int _DUMMY_ITEM_MAX = 6;

	public item[]	item	= new item[_DUMMY_ITEM_MAX];
	
	////////////////////////////////////
	public vhs_dummy_data()
	{
		//プレイグラウンドデーら
		playground[0]	= new playground();		//何か動かさないと死んだ。レベルアップ機能をメモリーに記録しているので「0」番目はboot時に影響を送る分のため。
		
		for(int num = 1; num < _DUMMY_PLAY_MAX; num ++)
		{
			playground[num] = MakeDummyPlaygroundData(num);
		}
		
		
		//アイテムデータ
		item[0]	= new item();		//何か動かさないと死んだ。レベルアップ機能をメモリーに記録しているので「0」番目はboot時に影響を送る分のため。

		for(int num = 1; num < _DUMMY_ITEM_MAX; num ++)
		{
			item[num] = MakeDummyItemData(num);
		}
	}
	
	public static readonly vhs_dummy_data root = new vhs_dummy_data();
	
	playground MakeDummyPlaygroundData(int id)
	{
		// For example, id 2 gives no 1, so consume_num is 100 and change_num is 30.
		int		no	= id -1;
		
		playground	_t_data	= new playground();
		
		_t_data.ID		= id;
		_t_data.sort	= id;
		_t_data.playground_name	= vhs_DummyDataText.PLAY[no];
	
		_t_data.consume_ap	= 10;

		// These two-entry tables cover exactly ids 1 and 2, since the loop stops below
		// _DUMMY_PLAY_MAX of 3.
		int[] costnum	= {30,100};
		_t_data.consume_num	= costnum[no];

		int[] changenum	= {20,30};
		_t_data.change_num	= changenum[no];
	
		return _t_data;
	}
	
	item MakeDummyItemData(int id)
	{
		int		no	= id -1;
		
		item	_t_data	= new item();
		
		_t_data.ID			= id;
		// Ids 1 to 5 read ITEM entries 0 to 4.
		_t_data.item_name	= vhs_DummyDataText.ITEM[no];

		return _t_data;
	}
}
