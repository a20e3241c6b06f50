using LitJson;

/// <summary>
/// training_changeテーブルのためのデータコンテナクラスです
/// データも保持できますが、どちらかというとこっちはスタティックデータの取得時に使用することを想定しています
/// </summary>
namespace staticdata
{
	///<summary>
	///訓練スタティックデータの効果詳細
	///</summary>
	public class training_change:IDataPool{
		///<summary>
		///訓練効果[値]
		///</summary>
		public int num;
		///<summary>
		///訓練効果[パラメータ]
		///</summary>
		public int param;
	}
}
