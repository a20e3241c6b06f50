/*
 * Places clear-goal markers along a puzzle progress bar and tracks how many goals the score has
 * reached. Initialize must run first: it stores the ascending threshold list, whose last entry is
 * the score of a full bar, and puts a marker for each earlier threshold. UpdatePoint then counts
 * the thresholds met, only ever raises the stored stage, and turns the bar sprite red on the first
 * advance.
 */
using UnityEngine;

/**
 * パズルのクリア目標バー
 */
public class vhs_ClearBar : MonoBehaviour
{

	public GameObject _clear_prefab_a;
	public GameObject _clear_prefab_b;

    private const float _BAR_LENGTH = 300f;//バーの長さ
    private GameObject _parent;
	private int[] _clear_num_list;
	private int _clear_state_now;

	/**
	 * 初期化
	 */
	public void Initialize(GameObject parent, int[] clear_num )
	{	
		_clear_num_list = clear_num;
		_parent = parent;
		_clear_state_now = 0;

		// バーにパズル目標地点を設置する
		int clear_count = _clear_num_list.Length;
		float total_point = _clear_num_list[clear_count-1];
		// Only two marker prefabs exist, so clear_num may hold at most three entries.
		GameObject[] clear_objects = { _clear_prefab_a , _clear_prefab_b };
		for (int i = 0; i < clear_count-1; i++)
		{
			GameObject clear = NGUITools.AddChild(_parent,clear_objects[i]);
			// Float division maps the threshold onto the 300-unit bar: with {100, 200, 400},
			// markers sit at x = 75 and 150.
			float pos_x = _clear_num_list[i] / total_point * _BAR_LENGTH;
			clear.transform.localPosition = new Vector3(pos_x,6,-5);
			clear.transform.localScale = new Vector3(30,44,0);
		}
	}

	/**
	 * パズル結果を元に、クリア地点を進める
	 */
	public int UpdatePoint(int now_point)
	{
		int clear_count = _clear_num_list.Length;
		int target = 0;

		for(int i=0; i<clear_count; i++)
		{
			if(_clear_num_list[i] <= now_point)
			{
				// Thresholds are ascending, so target ends as the count met: 250 against {100,
				// 200, 400} gives 2.
				target = i+1;
			}
		}
		
		// A lower score never lowers the stage.
		if(_clear_state_now < target)
		{
			if(_clear_state_now == 0)
			{
                UISprite sprite = _parent.transform.Find("Foreground").GetComponent<UISprite>();
                sprite.spriteName = "bar_puzzle_red";
			}
			_clear_state_now = target;
		}

		return _clear_state_now;
	}
}
