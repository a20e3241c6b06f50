/*
 * One shared instance, root, holds the current conversation. SetAdventureData converts the server
 * rows and totals their param and item values. The object also keeps the choice list, the chosen
 * label, and the talk event IDs that the map screen stores for its buttons.
 */
using System.Collections.Generic;

/// <summary>
/// アドベンチャー（会話イベント）データ
/// </summary>
public class vhs_DataAdventure
{
	public static readonly vhs_DataAdventure root = new vhs_DataAdventure();

	private const int PARAM_NUM = 5;
	private const int SELECT_NONE = -1;

	// 再生する会話スクリプト
	public vhs_AdventureData[] _data = null;

	// 選択肢ダイアログに渡す選択肢
	public vhs_AdventureData.Select _select = null;

	// 会話で変化したパラメータ(param_1～param_5)と獲得アイテム
	public int[] _resultparam = new int[PARAM_NUM];
	public int[] _resultitemid = null;

	// マップで待っている会話イベントID（0:なし）
	public int _musumeAdventureID = 0;		// 都イベント
	public int _mapAdventureID = 0;			// 学校イベント
	public int _jobDiagnoseID = 0;			// 診断イベント

	private int _selectlabel = SELECT_NONE;

	/// <summary>
	/// サーバーから受け取った会話スクリプトをセットする
	/// </summary>
	public void SetAdventureData( adventuredata_t[] data )
	{
		// Everything is reset before the null check, so null input leaves no script, zeroed params
		// and no items.
		_data = null;
		_select = null;
		_resultparam = new int[PARAM_NUM];
		_resultitemid = null;
		if( data == null ){
			return;
		}
		List<int> items = new List<int>();
		_data = new vhs_AdventureData[data.Length];
		for( int i = 0; i < data.Length; i++ ){
			// A null row leaves a null slot at the same index, so _data always has the input's
			// length.
			if( data[i] == null ){
				continue;
			}
			_data[i] = new vhs_AdventureData( data[i] );
			if( data[i].values == null ){
				continue;
			}
			foreach( var entry in data[i].values ){
				if( entry.Key == "item_id" ){
					items.Add( entry.Value );
					continue;
				}
				for( int p = 0; p < PARAM_NUM; p++ ){
					// Keys "param_1" to "param_5" add into indexes 0 to 4 across all rows; for
					// example, param_2 values 3 and -1 give _resultparam[1] = 2. Other keys are
					// ignored, and item_id values are kept in order with duplicates.
					if( entry.Key == "param_" + (p + 1) ){
						_resultparam[p] += entry.Value;
					}
				}
			}
		}
		_resultitemid = items.ToArray();
	}

	/// <summary>
	/// 会話テキストの置き換え（$musume:娘の名前 $user:プレイヤーの名前）
	/// </summary>
	public string ReplaceText( string text )
	{
		if( text == null ){
			return string.Empty;
		}
		// $musume is replaced before $user.
		text = text.Replace( "$musume", vhs_DataPool.root.GetMusumeName() );
		text = text.Replace( "$user", vhs_DataPool.root.GetUserName() );
		return text;
	}

	public void InitSelect()
	{
		_selectlabel = SELECT_NONE;
	}

	public void SetSelect( int label )
	{
		_selectlabel = label;
	}

	// 選んだ選択肢のラベル（選んでいなければ -1）
	public int GetSelect()
	{
		return _selectlabel;
	}
}
