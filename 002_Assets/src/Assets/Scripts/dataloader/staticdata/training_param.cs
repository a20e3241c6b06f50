using LitJson;

/// <summary>
/// training_paramテーブルのためのデータコンテナクラスです
/// データも保持できますが、どちらかというとこっちはスタティックデータの取得時に使用することを想定しています
/// </summary>
namespace staticdata
{
	///<summary>
	///訓練スタティックデータの条件情報
	///</summary>
	public class training_param:IDataPool{
		///<summary>
		///上限
		///</summary>
		public int limit;
		///<summary>
		///必要値
		///</summary>
		public int need;
		///<summary>
		///パラメータNo
		///</summary>
		public int num;
	}
}
