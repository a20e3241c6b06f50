using LitJson;

/// <summary>
/// trainingテーブルのためのデータコンテナクラスです
/// データも保持できますが、どちらかというとこっちはスタティックデータの取得時に使用することを想定しています
/// </summary>
namespace staticdata
{
	///<summary>
	///訓練スタティックデータ
	///</summary>
	public class training:IDataPool{
		///<summary>
		///訓練有効時間[開始]
		///</summary>
		public long begin;
		///<summary>
		///訓練カテゴリ
		///</summary>
		public int category;
		///<summary>
		///効果詳細
		///</summary>
		public training_change[] change;
		///<summary>
		///訓練キャラクタ
		///</summary>
		public int character;
		///<summary>
		///取得必要クリア回数
		///</summary>
		public int[] clear_num;
		///<summary>
		///訓練時消費AP
		///</summary>
		public int consume_ap;
		///<summary>
		///訓練時消費アイテムID
		///</summary>
		public int consume_item;
		///<summary>
		///訓練時消費アイテム数
		///</summary>
		public int consume_num;
		///<summary>
		///訓練有効日時
		///</summary>
		public int dayweek;
		///<summary>
		///訓練難易度
		///</summary>
		public int difficulty;
		///<summary>
		///訓練有効時間[終了]
		///</summary>
		public long end;
		///<summary>
		///訓練ギミックID
		///</summary>
		public int gimmick_id;
		///<summary>
		///訓練ID
		///</summary>
		public int ID;
		///<summary>
		///ミステリーイベントを管理するマスタテーブルのID
		///</summary>
		public int mysteryevent_id;
		///<summary>
		///訓練名
		///</summary>
		public string name;
		///<summary>
		///訓練開始に係る条件情報
		///</summary>
		public training_param[] param;
		///<summary>
		///訓練用並び順
		///</summary>
		public int sort;
		///<summary>
		///訓練開始時画面
		///</summary>
		public int startpanel;
		///<summary>
		///訓練時ターン制限
		///</summary>
		public int turn_limit;
		///<summary>
		///特訓解放ID
		///</summary>
		public int unlock_id;
	}
}
