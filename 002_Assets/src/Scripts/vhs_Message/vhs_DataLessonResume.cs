public class DataLessonResume
{
	public int _nowCount;			// レッスンの現在ターン
	public int _next_drop_category;		// カテゴリ
	public int[] _del_param_num;	// パラメータ
	public int _favorite;			// 好感度
	public int[] _use_item_index_list; // 使用中のアイテム
	public int[] _gem_list;			// 光ブロック配置
	public int _musume_wagamama_turn;	// わがままの残りターン
	public string _musume_unique;		// わがまま娘のユニークID
	public int _avatar_motion;		// 娘が喜んでいるフラグ
	public int _check_sum;			// 途中復帰用に作ったCheck()の値
	public int _gem_index_count;	// 衝突した場合生成する宝石の数
	public int _addCount;	// ターン数追加の可否
}
