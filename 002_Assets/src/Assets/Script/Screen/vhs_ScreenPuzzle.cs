/*
 * Runs one puzzle lesson on a 6×6 board. CreateScreen builds the pieces and resets the state, and
 * OnOpenScreen turns input on. Taps and drags go through ButtonClicked and ButtonPieceOver into
 * TracePiece, and tapping the last traced gem clears the chain in DeleteTrace. Each clear or item
 * use adds the cleared count per gem type to _del_param and to _point; UpdateStatus then pushes
 * these to the counters, the clear bar and the item panel. When the turns reach zero, FinishPuzzle
 * stops play and commits the counts; on success it stores the result data and opens the result
 * screen.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// スクリーン Puzzle（授業のパズル）.
/// 同じ色の宝石をタップでつなぎ、最後の宝石をもう一度タップで消す。消した数だけパラメータが上がる.
/// </summary>
public class vhs_ScreenPuzzle : vhs_ScreenBase
{
	private const int _PANEL_X = 6;
	private const int _PANEL_Y = 6;
	private const float _PIECE_SIZE = 90.0f;
	private const int _GEM_CATEGORY = 1;		// 通常の宝石
	private const int _PARAM_MAX = 5;
	private const int _PARAM_STRESS_ID = 1003;	// 1003はストレスID

	public const string _PIECE_NAME = "Piece_";

	public GameObject _prefabPiece;

	private vhs_ScreenPuzzleItem _puzzleItem;
	private vhs_ScreenPuzzleEvent _puzzleEvent;
	private vhs_ClearBar _clearBar;
	private vhs_Number _numTurn;
	private vhs_Number _numPoint;

	/// <summary>
	/// Gem types index _del_param as type - 1, so every type coming from the rate data has to lie
	/// in 1.._PARAM_MAX, or clearing it throws.
	/// </summary>
	private int[] _board = new int[_PANEL_X * _PANEL_Y];				// 宝石の種類(1-5 = パラメータ)
	private UISprite[] _pieces = new UISprite[_PANEL_X * _PANEL_Y];
	private List<int> _trace = new List<int>();						// つないでいる宝石
	private int[] _del_param = new int[_PARAM_MAX];					// 消した宝石の数
	private int _turn;													// 残りターン
	private int _point;
	private int _clearRank;
	private bool _isPlay;

	public override void CreateScreen()
	{
		staticdata.training data = vhs_DataTraining.root.data;
		vhs_DataTraining.root.ResetUseItemList();
		vhs_DataTraining.root.trace_pos.Clear();
		vhs_ScreenPuzzleEffect.InitializeEffect();

		_puzzleItem = GetComponent<vhs_ScreenPuzzleItem>();
		_puzzleItem.Initialize(OnUseItem);
		_puzzleItem.SetMaskGameObject(transform.Find("Camera/Anchor/Panel_ItemMask").gameObject);

		_puzzleEvent = GetComponent<vhs_ScreenPuzzleEvent>();
		_puzzleEvent.Initialize(OnPuzzleEvent);

		_clearBar = GetComponent<vhs_ClearBar>();
		_clearBar.Initialize(transform.Find("Camera/Anchor/Panel_ClearBar/Bar").gameObject, data.clear_num);

		transform.Find("Camera/Anchor/Panel_Label/Label_Name").GetComponent<UILabel>().text = data.name;
		_numTurn = transform.Find("Camera/Anchor/Panel_Numbers/Numbers_Turn").GetComponent<vhs_Number>();
		_numPoint = transform.Find("Camera/Anchor/Panel_Numbers/Numbers_Point").GetComponent<vhs_Number>();

		// 盤面を作る
		GameObject parent = transform.Find("Camera/Anchor/Panel_Puzzle").gameObject;
		for (int i = 0; i < _board.Length; i++)
		{
			GameObject piece = NGUITools.AddChild(parent, _prefabPiece);
			piece.name = _PIECE_NAME + i.ToString("D2");
			// Row 0 is at the top and the board is centred. Index 0 sits at (-225, 225) and index
			// 35 (column 5, row 5) at (225, -225). The D2 name, e.g. "Piece_07", lets
			// ButtonClicked parse the index back.
			piece.transform.localPosition = new Vector3((i % _PANEL_X - 2.5f) * _PIECE_SIZE, (2.5f - i / _PANEL_X) * _PIECE_SIZE, 0);
			_pieces[i] = piece.GetComponent<UISprite>();
			SetPiece(i, RandomGem());
		}

		_turn = data.turn_limit;
		_point = 0;
		_clearRank = 0;
		// A new array is allocated rather than the old one cleared, so an array already handed to
		// up_param or del_param by an earlier run keeps its counts.
		_del_param = new int[_PARAM_MAX];
		_trace.Clear();
		UpdateStatus();

		base.CreateScreen();
	}

	public override void OnOpenScreen()
	{
		// _isPlay is the only gate in TracePiece. It stays false until the screen opens and goes
		// false again in FinishPuzzle.
		_isPlay = true;
		base.OnOpenScreen();
	}

	public override void OnCloseScreen()
	{
		vhs_Controller.root.screenLineEffect.RefleshLine();
		vhs_ScreenPuzzleEffect.ReleaseEffect();
		_puzzleEvent.Release();
	}

	/// <summary>
	/// 出現率(gemChangeRate)に従って宝石を選ぶ.
	/// </summary>
	private int RandomGem()
	{
		staticdata.gemChangeRate rate = vhs_DataPool.root.GetSDGemChangeRateCategory(_GEM_CATEGORY);
		int total = 0;
		for (int i = 0; i < rate.change.Length; i++)
		{
			total += rate.change[i].num;
		}
		// Weighted pick. With weights 3 and 1 the total is 4: r = 0, 1 or 2 goes negative at the
		// first entry, and r = 3 only at the second. If every weight is zero, r never goes
		// negative and the fallback returns the first entry's type.
		int r = Random.Range(0, total);
		for (int i = 0; i < rate.change.Length; i++)
		{
			r -= rate.change[i].num;
			if (r < 0)
			{
				return rate.change[i].type;
			}
		}
		return rate.change[0].type;
	}

	private void SetPiece(int index, int type)
	{
		_board[index] = type;
		_pieces[index].spriteName = vhs_DataPool.root.GetSDGemDetail(_GEM_CATEGORY, type, 0).icon;
	}

	public void ButtonClicked(string btnname)
	{
		if (btnname.StartsWith(_PIECE_NAME))
		{
			// Item buttons are handled only during play with no chain in progress, so an item
			// can't change the board under a trace.
			TracePiece(int.Parse(btnname.Substring(_PIECE_NAME.Length)), true);
		}
		else if (btnname.StartsWith(vhs_ScreenPuzzleItem._ITEM_NAME) && _isPlay && _trace.Count == 0)
		{
			_puzzleItem.ClickButton(int.Parse(btnname.Substring(vhs_ScreenPuzzleItem._ITEM_NAME.Length)));
		}
	}

	/// <summary>
	/// なぞって宝石の上に来た.
	/// </summary>
	public void ButtonPieceOver(string btnname)
	{
		if (_trace.Count > 0 && btnname.StartsWith(_PIECE_NAME))
		{
			// Dragging can only extend a chain; the first gem has to be tapped.
			TracePiece(int.Parse(btnname.Substring(_PIECE_NAME.Length)), false);
		}
	}

	/// <summary>
	/// 宝石をつなぐ。つないだ最後の宝石をタップすると消す.
	/// </summary>
	private void TracePiece(int index, bool tap)
	{
		if (!_isPlay)
		{
			return;
		}
		Vector3 pos = _pieces[index].transform.localPosition;
		if (_trace.Count == 0)
		{
			_trace.Add(index);
			vhs_DataTraining.root.trace_pos.Add(new Vector2(pos.x, pos.y));
			vhs_Controller.root.screenLineEffect.StartLine(pos);
			return;
		}
		int last = _trace[_trace.Count - 1];
		// Touching the last gem again clears the chain only on a tap; hovering over it does
		// nothing. A chain of one gem, tapped twice, is cleared too.
		if (index == last)
		{
			if (tap)
			{
				DeleteTrace();
			}
			return;
		}
		int dx = System.Math.Abs(index % _PANEL_X - last % _PANEL_X);
		int dy = System.Math.Abs(index / _PANEL_X - last / _PANEL_X);
		// A cell is accepted only if it is new to the chain, has the same type and is one of the 8
		// neighbours of the last gem. With the last gem at 14 (column 2, row 2), 21 has dx 1 and
		// dy 1 and is accepted, while 16 has dx 2 and is rejected. Going back over an earlier gem
		// is ignored.
		if (_trace.Contains(index) || _board[index] != _board[last] || dx > 1 || dy > 1)
		{
			return;
		}
		_trace.Add(index);
		vhs_DataTraining.root.trace_pos.Add(new Vector2(pos.x, pos.y));
		vhs_Controller.root.screenLineEffect.ConnectionLine(pos);
		vhs_Controller.root.screenPuzzleEffectChainL.SetEffect(_trace.Count);
	}

	/// <summary>
	/// つないだ宝石を消して補充し、ターンを進める.
	/// </summary>
	private void DeleteTrace()
	{
		// TracePiece keeps a chain to one type, so the first gem gives the type for the whole
		// chain.
		int type = _board[_trace[0]];
		Vector3 last = _pieces[_trace[_trace.Count - 1]].transform.localPosition;
		for (int i = 0; i < _trace.Count; i++)
		{
			vhs_Controller.root.screenPuzzleEffectDelete.SetEffect(_pieces[_trace[i]].transform.localPosition);
			// Cleared gems are refilled in place with fresh random gems, which may have the same
			// type again.
			SetPiece(_trace[i], RandomGem());
		}
		// Example: clearing 4 gems of type 2 adds 4 to _del_param[1] and 4 to _point, and uses one
		// turn.
		_del_param[type - 1] += _trace.Count;
		_point += _trace.Count;
		vhs_Controller.root.screenEffect.UpdateParam(type - 1, _trace.Count, last);
		vhs_Controller.root.screenLineEffect.RefleshLine();
		vhs_Controller.root.soundController.PlaySE(21, false, 1.0f);
		_puzzleEvent.UpdateCombo(_trace.Count);
		_trace.Clear();
		vhs_DataTraining.root.trace_pos.Clear();

		_turn--;
		UpdateStatus();
		// Only chain clears use turns; OnUseItem does not.
		if (_turn <= 0)
		{
			FinishPuzzle();
		}
	}

	/// <summary>
	/// スキルを使った：そのパラメータの宝石を盤面からすべて消す（ターンは進まない）.
	/// </summary>
	private void OnUseItem(staticdata.item item)
	{
		for (int i = 0; i < _board.Length; i++)
		{
			// Each cell is checked once, so a replacement gem that happens to match the item's
			// category is not cleared again in the same use.
			if (_board[i] != item.puzzle_category)
			{
				continue;
			}
			vhs_Controller.root.screenPuzzleEffectBomb.SetEffect(_pieces[i].transform.localPosition);
			_del_param[item.puzzle_category - 1]++;
			_point++;
			SetPiece(i, RandomGem());
		}
		UpdateStatus();
	}

	private void UpdateStatus()
	{
		_numTurn.UpdateNumber(_turn.ToString(), vhs_Number.NumberColor.BASECOLOR);
		_numPoint.UpdateNumber(_point.ToString(), vhs_Number.NumberColor.BASECOLOR);
		// The rank returned here is kept so that FinishPuzzle can pass it to PlayResult.
		_clearRank = _clearBar.UpdatePoint(_point);
		_puzzleItem.UpdateGemCount(_del_param);
	}

	private void OnPuzzleEvent(string result)
	{
	}

	/// <summary>
	/// ターン終了：結果を送る.
	/// </summary>
	private void FinishPuzzle()
	{
		_isPlay = false;
		_puzzleEvent.PlayResult(_clearRank);

		puzzle_end_request_t param = new puzzle_end_request_t();
		param.del_param = _del_param;
		param.use_item = vhs_DataTraining.root.GetUseItems(vhs_DataTraining.root.use_item_list);
		// Not guarded against running twice; RetryCommit calls this again, which plays the result
		// again and sends the same counts.
		vhs_Controller.root.networkController.CommitLesson(vhs_DataTraining.root.data.ID, param, OnNetworkResult);
	}

	private void OnNetworkResult(string result)
	{
		// On an error, CheckNetworkError is given RetryCommit, which resets _networkerror and
		// commits again.
		if (CheckNetworkError(result, RetryCommit))
		{
			return;
		}
		staticdata.training data = vhs_DataTraining.root.data;
		vhs_DataTraining.root.effectInfo = DATAPOOL.root.puzzle_effect_info;
		vhs_DataTraining.root.up_param = _del_param;
		vhs_DataTraining.root.stress = 0;
		// A null change list leaves stress at 0. If several entries match the stress ID, the last
		// one wins.
		for (int i = 0; data.change != null && i < data.change.Length; i++)
		{
			if (data.change[i].param == _PARAM_STRESS_ID)
			{
				vhs_DataTraining.root.stress = data.change[i].num;
			}
		}
		vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_PUZZLE_RESULT);
	}

	private void RetryCommit(string buttonname)
	{
		_networkerror = false;
		FinishPuzzle();
	}
}
